/*
 * Settable UseDoubleWord switch for blocks that can operate on double words.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    public interface IDoubleWordFunctionBlock
    {
        bool UseDoubleWord { get; set; }
    }
}
