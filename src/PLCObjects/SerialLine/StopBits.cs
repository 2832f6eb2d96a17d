/*
 * Stop bit settings stored as indices: StopBits1 is 0 and StopBits2 is 1.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine
{
    public enum StopBits
    {
        StopBits1 = 0,
        StopBits2 = 1,
    }
}
