/*
 * Timer kinds declared on one line: TON is 0, TOF is 1 and TP is 2.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums
{
    public enum TimerTypeEnum
    {
        TON,TOF,TP
    }
}
