/*
 * Main function-block contract. Through its three base interfaces it adds copying, a localized
 * name and monitoring. Its own members give identity strings, the element arrays split into
 * inputs, outputs and parameters, an online-edit flag and layout margins.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;
    using JaldeMex.Automation.SoMachineBasic.Entities.Program;

    public interface IFunctionBlock : ICopyableFunctionBlock, IFunctionBlockLocalizable, IMonitorableObject
    {
        string FbTypeId { get; }

        string AddressId { get; }

        string BaseAddress { get; }

        ProgramElementTypes ProgramElementType { get; }

        IFunctionBlockElement[] AllElements { get; }

        IFunctionBlockElement[] Inputs { get; }

        IFunctionBlockElement[] Outputs { get; }

        IFunctionBlockElement[] Parameters { get; }

        bool IsEditableOnline { get; }

        int InTopMargin { get; }

        int OutTopMargin { get; }

        void SubscribeElementEvents();

        /// <summary>
        /// Finds a parameter element by its ValuePropertyName, the property name that
        /// IFunctionBlockParameterElement exposes.
        /// </summary>
        IFunctionBlockParameterElement GetParameterByValuePropertyName(string valuePropertyName);
    }
}
