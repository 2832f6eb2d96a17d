/*
 * Serial protocols numbered 0 to 4; None is 4, so default(Protocol) is ProtocolModbus.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine
{
    public enum Protocol
    {
        ProtocolModbus = 0,
        ProtocolAscii = 1,
        ProtocolDisplay = 2,
        ProtocolIoScanner = 3,
        None = 4
    }
}
