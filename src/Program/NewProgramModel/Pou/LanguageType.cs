namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou
{
    /// <summary>
    /// Defines the language type of a POU.
    /// </summary>
    public enum LanguageType
    {
        /// <summary>
        /// IL language
        /// </summary>
        IL = 0,

        /// <summary>
        /// Ladder language
        /// </summary>
        Ladder = 1,

        /// <summary>
        /// Grafcet language
        /// </summary>
        Grafcet = 2,

        /// <summary>
        /// ST language
        /// </summary>
        StructuredText = 3
    }
}
