/*
 * Builds the memory table for words, double words or floats, chosen by the constructor overload.
 * Each overload wraps every entry in its matching report row and sets Allocated to the position of
 * the last allocated one for ToAlloc. Unlike the constants table, it has no Name and leaves
 * ForcedCount as the allocation entity gave it.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    public class ReportMemoryCollection : ReportMemoryAllocation
    {
        public ReportMemoryCollection(bool usedOnly, MemoryAllocationEntity memoryAllocation, MemoryWord[] collection)
            : base(usedOnly, memoryAllocation)
        {
            // A null array leaves the table empty and Allocated at 0.
            if (collection != null)
            {
                foreach (MemoryWord entity in collection)
                {
                    Collection.Add(new ReportMemoryWordData(entity));
                }
                Allocated = CountAllocated();

            }
        }

        public ReportMemoryCollection(bool usedOnly, MemoryAllocationEntity memoryAllocation, MemoryDoubleWord[] collection)
            : base(usedOnly, memoryAllocation)
        {
            if (collection != null)
            {
                foreach (MemoryDoubleWord entity in collection)
                {
                    Collection.Add(new ReportMemoryDoubleWordData(entity));
                }
                Allocated = CountAllocated();

            }
        }

        public ReportMemoryCollection(bool usedOnly, MemoryAllocationEntity memoryAllocation, MemoryFloat[] collection)
            : base(usedOnly, memoryAllocation)
        {
            if (collection != null)
            {
                foreach (MemoryFloat entity in collection)
                {
                    Collection.Add(new ReportMemoryFloatData(entity));
                }
                Allocated = CountAllocated();
            }
        }
    }
}
