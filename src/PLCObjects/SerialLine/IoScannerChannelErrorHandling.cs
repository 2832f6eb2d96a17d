/*
 * Channel error behaviour: set to zero (0) or keep the last value (1).
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine
{
    public enum IoScannerChannelErrorHandling
    {
        IoScannerChannelSetToZero = 0,
        IoScannerChannelKeepLastValue = 1,
    }
}
