using JaldeMex.Automation.SoMachineBasic.Display.UserLabelsInterfaces;

namespace JaldeMex.Automation.SoMachineBasic.KeypadUmsGenerator.Labels
{
    /// <summary>
    /// Generator of the UMS user labels file: the text of every mnemonic in each activated
    /// language.
    /// </summary>
    public interface IUmsLabelsFileGenerator : IUmsFileGenerator
    {
        /// <summary>
        /// Sets the input of the next generations. The configuration is read when Generate is
        /// called, so later changes to it are taken into account.
        /// </summary>
        /// <param name="configuration">The user labels configuration, never null.</param>
        /// <param name="labelVersion">
        /// Version of the display label format (0xDD01xxxx), written in the UMAS frame of the file;
        /// another value makes the generation fail.
        /// </param>
        /// <param name="requireAllTranslations">
        /// true to make the generation fail when a mnemonic has no text (null or empty) in one of
        /// the activated languages; false to write an empty text for it.
        /// </param>
        /// <exception cref="System.ArgumentNullException">configuration is null.</exception>
        void Initialize(IUserLabelConfiguration configuration, uint labelVersion, bool requireAllTranslations);
    }
}
