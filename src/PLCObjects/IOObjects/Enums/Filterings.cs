namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums
{
    /// <summary>
    /// enumeration for Analog filterings
    /// </summary>
    public enum Filterings
    {
        /// <summary>
        /// Implicit values from 0, so order defines the stored number.
        /// </summary>
        FilteringsNoFilter,
        Filterings3Ms,
        Filterings12Ms,
    }
}
