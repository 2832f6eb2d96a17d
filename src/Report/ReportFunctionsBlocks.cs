/*
 * Table builders for six function block kinds: timers, counters, message blocks, registers, drums
 * and shift bit registers. Each wraps every block in its report row. All but the message table
 * derive from ReportMemoryAllocation and set Allocated from the last allocated entry, so ToAlloc
 * can show it with the allocation mode. A null array leaves a table empty.
 */
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    public class ReportFbTimersCollection : ReportMemoryAllocation
    {
        public ReportFbTimersCollection(bool usedOnly, MemoryAllocationEntity memoryAllocation, TimerTM[] collection)
            : base(usedOnly, memoryAllocation)
        {
            // Repeats what the base constructor already set from usedOnly.
            UsedOnly = usedOnly;
            if (collection != null)
            {
                foreach (TimerTM entity in collection)
                {
                    Collection.Add(new ReportFbTimer(entity));
                }
                // E.g. if only positions 1 and 3 of five timers are allocated this gives 3, not 2,
                // since CountAllocated keeps the position of the last allocated entry.
                Allocated = CountAllocated();

            }
        }
    }

    /// <summary>
    /// Counter table built on the same pattern: one row per Counter, with the last allocated
    /// position as Allocated.
    /// </summary>
    public class ReportFbCountersCollection : ReportMemoryAllocation
    {
        public ReportFbCountersCollection(bool usedOnly, MemoryAllocationEntity memoryAllocation, Counter[] collection)
            : base(usedOnly, memoryAllocation)
        {
            if (collection != null)
            {
                foreach (Counter entity in collection)
                {
                    Collection.Add(new ReportFbCounter(entity));
                }
                Allocated = CountAllocated();
            }
        }
    }

    /// <summary>
    /// Message blocks get no allocation summary, only the rows that ToValues returns.
    /// </summary>
    public class ReportFbMsgsCollection : ReportBasePlcObjectCollection
    {
        public ReportFbMsgsCollection(bool usedOnly, MessageBlock[] collection)
            : base(usedOnly)
        {
            if (collection != null)
            {
                foreach (MessageBlock entity in collection)
                {
                    Collection.Add(new ReportFbMsg(entity));
                }
            }
        }
    }

    public class ReportFbRegistersCollection : ReportMemoryAllocation
    {
        public ReportFbRegistersCollection(bool usedOnly, MemoryAllocationEntity memoryAllocation, Register[] collection)
            : base(usedOnly, memoryAllocation)
        {
            if (collection != null)
            {
                foreach (Register entity in collection)
                {
                    Collection.Add(new ReportFbRegister(entity));
                }
                Allocated = CountAllocated();

            }
        }
    }

    /// <summary>
    /// Drum table; besides the generic rows, it exposes the drums as typed ReportFbDrumRegister
    /// objects through Drums.
    /// </summary>
    public class ReportDrumRegistersCollectionData : ReportMemoryAllocation
    {
        public ReportDrumRegistersCollectionData(bool usedOnly, MemoryAllocationEntity memoryAllocation, Drum[] collection)
            : base(usedOnly, memoryAllocation)
        {
            if (collection != null)
            {
                foreach (Drum entity in collection)
                {
                    Collection.Add(new ReportFbDrumRegister(entity));
                }
                Allocated = CountAllocated();
            }
        }

        /// <summary>
        /// A typed snapshot of every drum; unlike ToValues it ignores UsedOnly, so unused drums are
        /// included too.
        /// </summary>
        public IEnumerable<ReportFbDrumRegister> Drums { get { return Collection.Cast<ReportFbDrumRegister>().ToArray(); } }
    }

    /// <summary>
    /// Shift bit register table, built like the others with an allocation summary.
    /// </summary>
    public class ReportFbShiftBitRegisterCollection : ReportMemoryAllocation
    {
        public ReportFbShiftBitRegisterCollection(bool usedOnly, MemoryAllocationEntity memoryAllocation, ShiftBitRegister[] collection)
            : base(usedOnly, memoryAllocation)
        {
            if (collection != null)
            {
                foreach (ShiftBitRegister entity in collection)
                {
                    Collection.Add(new ReportFbShiftBitRegister(entity));
                }
                Allocated = CountAllocated();
            }
        }
    }
}
