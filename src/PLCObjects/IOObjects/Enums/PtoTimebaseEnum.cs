/*
 * Four PTO time bases, numbered 0 to 3 from the shortest period to the longest.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums
{
    public enum PtoTimeBaseEnum
    {
        ZeroPointOneMilliSeconds = 0,
        OneMilliSeconds = 1,
        TenMilliSeconds = 2,
        OneSecond = 3
    }
}
