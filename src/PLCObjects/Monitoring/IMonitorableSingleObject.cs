namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring
{
    /// <summary>
    /// Monitoring contract for one value: names its property and returns its runtime value as text.
    /// </summary>
    public interface IMonitorableSingleObject : IMonitorableObject
    {
        string MonitorableObjectPropertyName { get; }

        string GetRuntimeValue();
    }
}
