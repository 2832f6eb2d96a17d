namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder.LadderProgram
{
    /// <summary>
    /// Ladder program element described by its ProgramElementTypes kind, name, function block flag,
    /// and Height and Width size.
    /// </summary>
    public interface ILadderProgramElement
    {
        ProgramElementTypes ElementType { get; }
        string ElementName { get; }
        bool IsFunctionBlock { get; }
        int Height { get; }
        int Width { get; }
    }
}
