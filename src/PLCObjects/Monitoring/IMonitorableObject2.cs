namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring
{
    /// <summary>
    /// Extends the base monitoring contract with two read-only flags about monitorability and
    /// constant treatment.
    /// </summary>
    public interface IMonitorableObject2 : IMonitorableObject
    {
        bool CanBeMonitored { get; }

        bool IsConsideredAsConstant { get; }
    }
}
