/*
 * String terminator characters with implicit values 0 to 2: CR, LF, NULL.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.PlcBehavior
{
    public enum StringEndChars
    {
        CR,
        LF,
        NULL
    }
}
