/*
 * Input element that adds an IsEntryPoint flag to the common element contract.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    public interface IFunctionBlockInputElement : IFunctionBlockElement
    {
        bool IsEntryPoint { get; }
    }
}
