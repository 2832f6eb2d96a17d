namespace JaldeMex.Automation.SoMachineBasic.Entities
{
    /// <summary>
    /// FoundDeviceStatus describes the result of the search of a device identification.
    /// </summary>
    public enum FoundDeviceStatus
    {
        /// <summary>
        /// The device identification is considered as known
        /// </summary>
        KnownDevice,
        /// <summary>
        /// The device identification is considered as unknown
        /// </summary>
        UnknownDevice,
        /// <summary>
        /// An operation is currently in progress
        /// </summary>
        OperationInProgress,
    }
}
