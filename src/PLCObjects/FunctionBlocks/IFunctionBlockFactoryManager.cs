namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    using System.Collections.Generic;

    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
    using JaldeMex.Automation.SoMachineBasic.Entities.Program;

    /// <summary>
    /// Creates function blocks by element type, runtime type or base address.
    /// </summary>
    public interface IFunctionBlockFactoryManager
    {
        IEnumerable<string> FunctionBlockBaseAddresses { get; }

        IEnumerable<ProgramElementTypes> FunctionBlockTypes { get; }

        IEnumerable<IFunctionBlock> CreateAll(DeviceObject device, ProgramElementTypes functionBlockType);

        IEnumerable<IFunctionBlock> CreateAll(DeviceObject device, System.Type functionBlockType);

        IFunctionBlock CreateSingle(ProgramElementTypes programElementType);

        IFunctionBlock CreateSingle(string baseAddress);

        /// <summary>
        /// start and end set the range of instances to create; whether the bounds are inclusive is
        /// left to implementations.
        /// </summary>
        IEnumerable<IFunctionBlock> CreateMissingFunctionBlocks(DeviceObject device, ProgramElementTypes functionBlockType, int start, int end);

        bool IsFunctionBlock(ProgramElementTypes elementType);

        /// <summary>
        /// Gets the base address of the defined function block type.
        /// </summary>
        /// <param name="functionBlockType">
        ///  Type of the function block.
        ///  </param>
        /// <returns>
        ///  The base address of the FB, class expected
        /// default  address if FB not yet exists.
        ///  </returns>
        string GetFunctionBaseAddress(ProgramElementTypes functionBlockType);
    }
}
