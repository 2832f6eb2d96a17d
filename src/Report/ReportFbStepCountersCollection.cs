/*
 * Builds the step counter table: it wraps each step counter in a ReportFbStepCounter row and sets
 * the allocated count from the last allocated one.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    public class ReportFbStepCountersCollection : ReportMemoryAllocation
    {
        public ReportFbStepCountersCollection(bool usedOnly, MemoryAllocationEntity memoryAllocation, StepCounter[] collection)
            : base(usedOnly, memoryAllocation)
        {
            foreach (StepCounter entity in collection)
            {
                Collection.Add(new ReportFbStepCounter(entity));
            }
            // With an empty array this stays 0.
            Allocated = CountAllocated();
        }
    }
}
