/*
 * Parity choices explicitly numbered 0 to 2, with ParityNone as default.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine
{
    public enum Parity
    {
        ParityNone = 0,
        ParityEven = 1,
        ParityOdd = 2,
    }
}
