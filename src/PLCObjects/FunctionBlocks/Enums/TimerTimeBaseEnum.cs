/*
 * Timer time bases from shortest to longest, valued 0 (one millisecond) to 4 (one minute).
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums
{
    public enum TimerTimeBaseEnum
    {
        OneMilliSeconds,
        TenMilliSeconds,
        OneHundredMilliSeconds,
        OneSecond,
        OneMinute
    }
}
