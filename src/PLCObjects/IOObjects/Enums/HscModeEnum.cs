namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums
{
    /// <summary>
    /// Type of HSCs mode
    /// </summary>
    public enum HscModeEnum
    {
        /// <summary>
        /// Values follow declaration order from 0.
        /// </summary>
        None,
        OneShot,
        ModuloLoop,
        FreeLarge
    }
}
