/*
 * Builds the Grafcet step table: it wraps each step in a ReportFbGrafcet row and uses
 * CountAllocated to record the position of the last allocated step, which ToAlloc reports together
 * with the allocation mode.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    public class ReportFbGrafcetCollection : ReportMemoryAllocation
    {
        public ReportFbGrafcetCollection(bool usedOnly, MemoryAllocationEntity memoryAllocation, GrafcetStep[] collection)
            : base(usedOnly, memoryAllocation)
        {
            if (collection != null)
            {
                foreach (GrafcetStep entity in collection)
                {
                    base.Collection.Add(new ReportFbGrafcet(entity));
                }
                Allocated = CountAllocated();
            }
        }
    }
}
