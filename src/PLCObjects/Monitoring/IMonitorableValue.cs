namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring
{
    /// <summary>
    /// Typed read-only value; T is covariant, so IMonitorableValue&lt;string&gt; converts to
    /// IMonitorableValue&lt;object&gt;.
    /// </summary>
    public interface IMonitorableValue<out T> : IMonitorableSingleObject
    {
        T Value { get; }
    }
}
