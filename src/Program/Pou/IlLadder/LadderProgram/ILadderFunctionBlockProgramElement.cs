using System.Collections.Generic;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder.LadderProgram
{
    /// <summary>
    /// Ladder element that also lists its input names and output names as string sequences.
    /// </summary>
    public interface ILadderFunctionBlockProgramElement : ILadderProgramElement
    {
        IEnumerable<string> Inputs { get; }
        IEnumerable<string> Outputs { get; }
    }
}
