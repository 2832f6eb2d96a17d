namespace JaldeMex.Automation.SoMachineBasic.KeypadUmsGenerator
{
    /// <summary>
    /// Builds one UMS file for the keypad display from the input given to its Initialize method.
    /// </summary>
    public interface IUmsFileGenerator
    {
        /// <summary>
        /// Generates the file. Input that the format cannot hold gives a result whose
        /// IsSucceeded is false; nothing is thrown for it. The same input always gives the same
        /// bytes.
        /// </summary>
        /// <param name="appendFooter">
        /// Not used: the file always ends with its CRC-16 and the 6-byte UMAS frame, the form
        /// downloaded to the keypad.
        /// </param>
        /// <returns>The generation result, never null.</returns>
        IUmsFileGenerationResult Generate(bool appendFooter);
    }
}
