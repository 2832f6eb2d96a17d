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
        /// Not used: a mnemonic with no text (null or empty) in one of the activated languages is
        /// written with an empty text.
        /// </param>
        void Initialize(IUserLabelConfiguration configuration, uint labelVersion, bool requireAllTranslations);
    }
}
