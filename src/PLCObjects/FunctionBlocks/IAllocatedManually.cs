namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    /// <summary>
    /// Marks the function blocks whose instances the user allocates by hand.
    /// </summary>
    public interface IAllocatedManually
    {
    }
}
