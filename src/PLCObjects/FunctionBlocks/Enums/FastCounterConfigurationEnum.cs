namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums
{
    /// <summary>
    /// Type of HSCs configuration
    /// </summary>
    public enum FastCounterConfigurationEnum
    {
        /// <summary>
        /// Implicit values starting at 0 make NotUsed the default for an unset field.
        /// </summary>
        NotUsed,
        UpCounter,
        DownCounter,
    }
}
