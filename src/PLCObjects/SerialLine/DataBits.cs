/*
 * Data bit settings stored as indices: DataBits7 is 0 and DataBits8 is 1.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine
{
    public enum DataBits
    {
        DataBits7 = 0,
        DataBits8 = 1,
    }
}
