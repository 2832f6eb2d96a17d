/*
 * Error source kinds, numbered implicitly 0 to 4 starting from Compiler.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities
{
    public enum ErrorOrigin
    {
        Compiler,
        Online,
        Offline,
        GlobalHardwareError,
        ConfigurationError
    }
}
