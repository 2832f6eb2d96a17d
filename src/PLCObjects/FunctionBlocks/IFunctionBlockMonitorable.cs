/*
 * Function block that exposes its monitorable elements, with an overload that takes an isEditable
 * flag.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    public interface IFunctionBlockMonitorable : IFunctionBlock
    {
        IFunctionBlockElement[] GetMonitorableElements();

        IFunctionBlockElement[] GetMonitorableElements(bool isEditable);
    }
}
