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
        /// true to end the file with its CRC-16 and the 6-byte UMAS frame, the form downloaded to
        /// the keypad; false to stop right after the content.
        /// </param>
        /// <returns>The generation result, never null.</returns>
        /// <exception cref="System.InvalidOperationException">The generator was not initialized.</exception>
        IUmsFileGenerationResult Generate(bool appendFooter);
    }
}
