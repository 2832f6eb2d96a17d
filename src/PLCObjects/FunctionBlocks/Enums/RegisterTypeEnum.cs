/*
 * Register ordering choice: Lifo is 0 and Fifo is 1.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums
{
    public enum RegisterTypeEnum
    {
        Lifo,
        Fifo
    }
}
