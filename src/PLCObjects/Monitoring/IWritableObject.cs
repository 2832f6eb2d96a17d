namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring
{
    /// <summary>
    /// Adds a read-only CanWrite flag to the single-value monitoring contract.
    /// </summary>
    public interface IWritableObject : IMonitorableSingleObject
    {
        bool CanWrite { get; }
    }
}
