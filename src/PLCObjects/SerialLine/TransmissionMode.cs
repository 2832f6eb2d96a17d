/*
 * Serial framing mode: RTU is 0 and ASCII takes the implicit value 1.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine
{
    public enum TransmissionMode
    {
        TransmissionModeRtu = 0,
        TransmissionModeAscii,
    }
}
