/*
 * Two clock setting modes, explicitly Automatic = 0 and Manual = 1.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.RtcTimeManagement
{
    public enum AutomaticTypeEnum
    {
        Automatic = 0,
        Manual = 1
    }
}
