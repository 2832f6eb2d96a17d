namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Drive
{
    /// <summary>
    /// Marks the function blocks that command a drive.
    /// </summary>
    public interface IDriveFunctionBlock
    {
    }
}
