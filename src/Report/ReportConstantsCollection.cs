/*
 * Builds the constants table for one of three constant kinds, word, double word or float, chosen
 * by the constructor overload and named KW, KD or KF. Each overload wraps every constant in its
 * matching report row and then records how far allocation reaches. ToAlloc reports the mode, the
 * forced count and that figure.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    public class ReportConstantsCollection : ReportMemoryAllocation
    {
        public string Name { get; private set; }

        public ReportConstantsCollection(bool usedOnly, MemoryAllocationEntity memoryAllocation, ConstantWord[] collection)
            : base(usedOnly, memoryAllocation)
        {
            // The base constructor already sets UsedOnly from the same argument.
            UsedOnly = usedOnly;
            Name = "KW";
            if (collection != null)
            {
                foreach (ConstantWord entity in collection)
                {
                    Collection.Add(new ReportConstantWordData(entity));
                }
                // Counted only when a collection was given; with null, Allocated keeps the 0 set
                // by the base.
                Allocated = CountAllocated();
            }
        }

        public ReportConstantsCollection(bool usedOnly, MemoryAllocationEntity memoryAllocation, ConstantDoubleWord[] collection)
            : base(usedOnly, memoryAllocation)
        {
            UsedOnly = usedOnly;
            Name = "KD";
            if (collection != null)
            {
                foreach (ConstantDoubleWord entity in collection)
                {
                    Collection.Add(new ReportConstantDoubleWordData(entity));
                }
                Allocated = CountAllocated();
            }
            // The double-word and float overloads lower the forced count that ToAlloc shows by
            // one, and the word overload does not; e.g. a forced count of 8 shows as 7.
            ForcedCount -= 1;

        }

        public ReportConstantsCollection(bool usedOnly, MemoryAllocationEntity memoryAllocation, ConstantFloat[] collection)
            : base(usedOnly, memoryAllocation)
        {
            UsedOnly = usedOnly;
            Name = "KF";
            if (collection != null)
            {
                foreach (ConstantFloat entity in collection)
                {
                    Collection.Add(new ReportConstantFloatData(entity));
                }
                Allocated = CountAllocated();
            }
            ForcedCount -= 1;
        }
    }
}
