/*
 * Read-only description of one pulse-train output: its PtoTypeEnum kind, its index and a shared
 * index.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;

    public interface IPulseTrainOutputMapping
    {
        PtoTypeEnum Type { get; }

        int Index { get; }

        int SharedIndex { get; }
    }
}
