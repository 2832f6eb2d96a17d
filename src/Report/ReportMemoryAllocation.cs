/*
 * Adds an allocation summary to a report table: subclasses fill Collection and then call
 * CountAllocated to set Allocated. ToAlloc turns the mode, the forced count and Allocated into two
 * label/value rows.
 */
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    public abstract class ReportMemoryAllocation : ReportBasePlcObjectCollection
    {
        private readonly AllocationModeEnum _mode;

        protected int ForcedCount { get; set; }
        /// <summary>
        /// Hides the base class's public Allocated, which works the value out from item indices
        /// instead of having it set.
        /// </summary>
        protected int Allocated { get; set; }

        protected ReportMemoryAllocation(bool usedOnly, MemoryAllocationEntity memoryAllocation)
            : base(usedOnly)
        {
            Allocated = 0;
            if (memoryAllocation != null)
            {
                _mode = memoryAllocation.Allocation;
                ForcedCount = memoryAllocation.ForcedCount;

            }
        }

        public System.Collections.Generic.IEnumerable<TableListData> ToAlloc()
        {
            // Automatic mode shows just the localized word; otherwise, e.g., a forced count of 12
            // shows the manual label followed by "(12)".
            var va = _mode == AllocationModeEnum.Automatic
                ? LocalizationResources.enumAutomatic
                : string.Format("{0}({1})", LocalizationResources.enumManual, ForcedCount);

            return new TableListData[]
            {
                new KeyValueData(LocalizationResources.allocationLbl, va),
                new KeyValueData(LocalizationResources.Allocated, Allocated.ToString()),
            };
        }

        protected int CountAllocated()
        {
            int count = 0;
            int tmp = 1;
            // tmp is the 1-based position in enumeration order, so the result is the position of
            // the last allocated item; e.g. flags false, true, false give 2, and none allocated
            // gives 0.
            foreach (ReportBasePlcObject result in Collection)
            {
                if (result.IsAllocated)
                {
                    count = tmp;
                }
                tmp++;
            }
            return count;
        }
    }
}
