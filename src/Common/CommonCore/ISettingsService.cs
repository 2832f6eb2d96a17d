namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore
{
    /// <summary>
    /// The application settings, handed in by the host.
    /// </summary>
    public interface ISettingsService
    {
        T GetValue<T>(string key);
    }
}
