namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto
{
    /// <summary>
    /// A motion function block that drives a pulse train output axis.
    /// </summary>
    public interface IPtoFunctionBlock
    {
        bool IsConfigured { get; }

        IFunctionBlockParameterElement GetParameterByValuePropertyName(string valuePropertyName);
    }
}
