/*
 * DILatchNo is 0, and the three edge modes follow as 1 to 3.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums
{
    public enum DILatch
    {
        DILatchNo = 0,
        DILatchBothEdges,
        DILatchRisingEdge,
        DILatchFallingEdge,
    }
}
