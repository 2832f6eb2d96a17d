namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring
{
    /// <summary>
    /// Writable bit interface.
    /// </summary>
    public interface IWritableBit : IMonitorableSingleObject
    {
        /// <summary>
        /// Flag that indicates that the bit is writable.
        /// </summary>
        bool CanWrite { get; }
    }
}
