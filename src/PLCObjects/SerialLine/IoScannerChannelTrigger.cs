/*
 * Channel trigger choice: cyclic (0) or on a rising edge (1).
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine
{
    public enum IoScannerChannelTrigger
    {
        IoScannerChannelTriggerCyclic = 0,
        IoScannerChannelTriggerRisingEdge = 1,
    }
}
