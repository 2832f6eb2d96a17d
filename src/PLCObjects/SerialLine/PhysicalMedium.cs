/*
 * Serial physical layer: RS485 is 0 and RS232 takes the implicit value 1.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine
{
    public enum PhysicalMedium
    {
        PhysicalMediumRs485 = 0,
        PhysicalMediumRs232,
    }
}
