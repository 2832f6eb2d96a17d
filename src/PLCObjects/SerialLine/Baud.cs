/*
 * Serial speeds stored as indices 0 to 7, not as rates; for example Baud9600 is 3.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine
{
    public enum Baud
    {
        Baud1200 = 0,
        Baud2400 = 1,
        Baud4800 = 2,
        Baud9600 = 3,
        Baud19200 = 4,
        Baud38400 = 5,
        Baud57600 = 6,
        Baud115200 = 7
    }
}
