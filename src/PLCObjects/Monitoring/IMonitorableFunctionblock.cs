namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring
{
    /// <summary>
    /// Monitoring contract that looks up a runtime value by property name and also returns an
    /// extension string.
    /// </summary>
    public interface IMonitorableFunctionBlock : IMonitorableObject
    {
        string GetRuntimeValue(string propertyName, out string functionBlockExtension);
    }
}
