/*
 * Trigger edge choices; BothEdges (3) equals FallingEdge | RisingEdge numerically, though not
 * marked Flags.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums
{
    public enum TriggerEventTypeEnum
    {
        NotUsed = 0,
        FallingEdge = 1,
        RisingEdge = 2,
        BothEdges = 3
    }
}
