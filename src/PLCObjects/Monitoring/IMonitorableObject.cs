using System.ComponentModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring
{
    /// <summary>
    /// Base monitoring contract: change notification plus ResetRuntimeValues, whose parameter
    /// defaults to null when omitted.
    /// </summary>
    public interface IMonitorableObject : INotifyPropertyChanged
    {
        void ResetRuntimeValues(string param = null);
    }
}
