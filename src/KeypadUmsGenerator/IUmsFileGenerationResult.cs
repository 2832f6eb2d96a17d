namespace JaldeMex.Automation.SoMachineBasic.KeypadUmsGenerator
{
    /// <summary>
    /// Outcome of a UMS file generation.
    /// </summary>
    public interface IUmsFileGenerationResult
    {
        /// <summary>
        /// Gets whether the file could be generated.
        /// </summary>
        bool IsSucceeded { get; }

        /// <summary>
        /// Gets the generated file.
        /// </summary>
        /// <returns>A copy of the file bytes, or an empty array when the generation failed.</returns>
        byte[] GetUmsData();
    }
}
