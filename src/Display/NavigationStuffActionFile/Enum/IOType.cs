/*
 * I/O kinds coded 1 to 6; no member is 0, so default(IOType) matches no name.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum
{
    public enum IOType
    {
        AO_IO_I = 0x01,
        AO_IO_Q = 0x02,
        AO_IO_IW = 0x03,
        AO_IO_QW = 0x04,
        AO_IO_IWS = 0x05,
        AO_IO_QWS = 0x06
    }
}
