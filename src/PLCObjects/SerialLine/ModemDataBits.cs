/*
 * Modem data format: ASCII with 7 bits is 0, RTU with 8 bits is 1.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine
{
    public enum ModemDataBits
    {
        Ascii7Bits = 0,
        Rtu8Bits = 1
    }
}
