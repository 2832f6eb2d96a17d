namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums
{
    /// <summary>
    /// Type of HSCs configuration
    /// </summary>
    public enum HscDualTypeEnum
    {
        /// <summary>
        /// Implicit values from 0; None is the default.
        /// </summary>
        None,
        PulseDir,
        DualTypeCwCcw,
        QuadX1,
        QuadX2,
        QuadX4,
    }
}
