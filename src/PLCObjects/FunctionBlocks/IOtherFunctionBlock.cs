/*
 * Copyable block described by its ProgramElementTypes kind and by name lists for inputs, outputs,
 * extensions and readable outputs. Each list is a property despite its Get prefix, so it is read
 * without parentheses.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    using System.Collections.Generic;

    using JaldeMex.Automation.SoMachineBasic.Entities.Program;

    public interface IOtherFunctionBlock : ICopyableFunctionBlock
    {
        ProgramElementTypes FunctionBlockType { get; }

        IEnumerable<string> GetFunctionBlockInputs { get; }

        IEnumerable<string> GetFunctionBlockOutputs { get; }

        IEnumerable<string> GetFunctionBlockExtensions { get; }

        IEnumerable<string> GetFunctionBlockReadableOutputs { get; }
    }
}
