/*
 * Contract for function blocks that take their configuration from a given BasePlcObject through
 * LoadConfiguration.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    public interface ICopyableFunctionBlock
    {
        void LoadConfiguration(BasePlcObject functionBlock);
    }
}
