/*
 * Contract for objects that supply a localized display name through GetLocalizedName.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    public interface IFunctionBlockLocalizable
    {
        string GetLocalizedName();
    }
}
