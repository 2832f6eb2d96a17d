using JaldeMex.Automation.SoMachineBasic.KeypadUmsGenerator.Fonts;
using JaldeMex.Automation.SoMachineBasic.KeypadUmsGenerator.Labels;

namespace JaldeMex.Automation.SoMachineBasic.KeypadUmsGenerator
{
    /// <summary>
    /// Entry point that hands out the UMS file generators of the keypad display.
    /// </summary>
    public sealed class KeypadUmsFileManager
    {
        private static readonly KeypadUmsFileManager _instance = new KeypadUmsFileManager();

        private KeypadUmsFileManager()
        {
        }

        /// <summary>
        /// Gets the single instance.
        /// </summary>
        public static KeypadUmsFileManager Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Creates a new, uninitialized generator of the user labels file.
        /// </summary>
        /// <returns>A new generator on each call.</returns>
        public IUmsLabelsFileGenerator CreateLabelsUmsFileGenerator()
        {
            return new UmsLabelsFileGenerator();
        }

        /// <summary>
        /// Creates a new, uninitialized generator of the user fonts file. The returned object
        /// also implements <see cref="IUmsFileGenerator"/>, which generates the file.
        /// </summary>
        /// <returns>A new generator on each call.</returns>
        public IUmsFontsFileGenerator CreateFontsUmsFileGenerator()
        {
            return new UmsFontsFileGenerator();
        }
    }
}
