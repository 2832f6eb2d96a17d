using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com
{
    /// <summary>
    /// A communication function block: it talks over a link to a remote device.
    /// </summary>
    public interface IComFunctionBlock
    {
        string AddressId { get; }

        FbParameterElementBase<FBComLinkParameterEnums> Link { get; }
    }
}
