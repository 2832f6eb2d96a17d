/*
 * Allocation mode: Automatic = 0, the default value, or Manual = 1.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities
{
    public enum AllocationModeEnum
    {
        Automatic = 0,
        Manual = 1
    }
}
