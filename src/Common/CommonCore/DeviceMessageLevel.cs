namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification
{
    /// <summary>
    /// The severity of a message about a device, from none to error.
    /// </summary>
    public enum DeviceMessageLevel
    {
        None,
        Info,
        Warning,
        Error
    }
}
