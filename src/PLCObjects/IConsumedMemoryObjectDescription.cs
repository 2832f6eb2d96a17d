/*
 * Pairs a used memory object with text describing how it is used.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    public interface IConsumedMemoryObjectDescription
    {
        BasePlcObject MemoryObject { get; }

        string UsageDetails { get; }
    }
}
