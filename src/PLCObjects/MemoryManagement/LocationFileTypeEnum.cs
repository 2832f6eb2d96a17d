/*
 * File location choices with implicit values 0 to 2, so SdCard is the default.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.MemoryManagement
{
    public enum LocationFileTypeEnum
    {
        SdCard,
        Pc,
        None
    }
}
