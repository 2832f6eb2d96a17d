/*
 * Builds the schedule block table with its allocation summary, and also offers the configured
 * schedules as a separate list.
 */
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    public class ReportFbScheduleBlocksCollection : ReportMemoryAllocation
    {
        /// <summary>
        /// Rebuilt on each read. The cast holds because the constructor adds only
        /// ReportFbScheduleBlock rows, and the list ignores UsedOnly, filtering only on Configured.
        /// </summary>
        public List<ReportFbScheduleBlock> ConfiguredSchedules { get { return Collection.Cast<ReportFbScheduleBlock>().Where(item => item.Configured).ToList(); } }

        public ReportFbScheduleBlocksCollection(bool usedOnly, MemoryAllocationEntity memoryAllocation, ScheduleBlock[] collection)
            : base(usedOnly, memoryAllocation)
        {
            if (collection != null)
            {
                foreach (ScheduleBlock entity in collection)
                {
                    Collection.Add(new ReportFbScheduleBlock(entity));
                }
                Allocated = CountAllocated();
            }
        }
    }
}
