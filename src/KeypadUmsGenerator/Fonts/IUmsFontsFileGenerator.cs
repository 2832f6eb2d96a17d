namespace JaldeMex.Automation.SoMachineBasic.KeypadUmsGenerator.Fonts
{
    /// <summary>
    /// Generator of the UMS user fonts file: a glyph for each character the display application
    /// needs. Implementations also implement <see cref="IUmsFileGenerator"/>, which generates the
    /// file.
    /// </summary>
    public interface IUmsFontsFileGenerator
    {
        /// <summary>
        /// Sets the input of the next generations. The characters are copied, so later changes
        /// to the array are not seen.
        /// </summary>
        /// <param name="requiredCharacters">
        /// The characters to provide, in any order, duplicates allowed; never null.
        /// </param>
        /// <param name="labelVersion">
        /// Version of the display label format (0xDD01xxxx), written in the UMAS frame of the file;
        /// another value makes the generation fail.
        /// </param>
        /// <param name="rejectControlCharacters">
        /// Not used: a control character (which has no glyph, such as a line feed) is left out of
        /// the file.
        /// </param>
        void Initialize(char[] requiredCharacters, uint labelVersion, bool rejectControlCharacters);
    }
}
