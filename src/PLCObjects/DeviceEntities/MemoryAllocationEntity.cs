using System;
using System.Linq;
using System.Xml.Serialization;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using System.Windows;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using System.ComponentModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities
{
    /// <summary>
    /// Memory allocation entity
    /// </summary>
    public class MemoryAllocationEntity : BaseEntity
    {
        /// <summary>
        /// Allocation starts as Automatic with a forced count of 0. These values match the
        /// DefaultValue attributes, so serialization can skip them.
        /// </summary>
        private AllocationModeEnum _allocation = AllocationModeEnum.Automatic;      
        private int _forcedCount = 0;

        /// <summary>
        /// Allocation mode
        /// </summary>
        [DefaultValue(AllocationModeEnum.Automatic)]
        public AllocationModeEnum Allocation
        {
            get { return _allocation; }
            set
            {
                // Assigning the current mode again does nothing: no event is raised and the dirty
                // flag is not changed.
                if (_allocation != value)
                {
                    _allocation = value;
                    // Switching to Automatic always resets ForcedCount to 0, which in turn resets
                    // TotalObjectNumber to 0. Switching to any other mode keeps the existing
                    // count.
                    if (_allocation == AllocationModeEnum.Automatic)
                    {
                        ForcedCount = 0;
                    }
                    RaisePropertyChanged("Allocation", true, true);
                }
            }
        }

        /// <summary>
        /// Forced count
        /// </summary>
        [DefaultValue(0)]
        public int ForcedCount
        {
            get { return _forcedCount; }
            set
            {
                if (_forcedCount != value)
                {
                    _forcedCount = value;
                    // TotalObjectNumber follows ForcedCount only when the count actually changes.
                    // For example, setting 5 when the count is already 5 leaves TotalObjectNumber
                    // as it is.
                    TotalObjectNumber = _forcedCount;       

                    RaisePropertyChanged("ForcedCount", true, true);
                }
            }
        }

        /// <summary>
        /// The total objects number
        /// </summary>
        public int TotalObjectNumber { get; set; }

        /// <summary>
        /// Default constructor
        /// </summary>
        public MemoryAllocationEntity()
            : base()
        {
        }

        /// <summary>
        /// Set the entity deep clean
        /// </summary>
        public override void SetDeepClean()
        {
            SetClean();
        }
        /// <summary>
        /// True if the entities is deep dirty
        /// </summary>
        /// <returns></returns>
        public override bool IsDeepDirty()
        {
            return this.Dirty;
        }

        /// <summary>
        /// True if the entites is local deep dirty
        /// </summary>
        /// <returns></returns>
        public override bool IsLocalDeepDirty()
        {
            return this.LocalDirty;
        }

        /// <summary>
        /// Set the entity local deep clean
        /// </summary>
        public override void SetLocalDeepClean()
        {
            SetLocalClean();
        }

        /// <summary>
        /// Load the entity from a source entity
        /// </summary>
        /// <param name="source"></param>
        public override void Load(BaseEntity source)
        {
            // Allocation must be copied before ForcedCount, because switching to Automatic zeroes
            // the count. TotalObjectNumber is copied last, since the ForcedCount setter overwrites
            // it; it is also copied explicitly because that setter skips unchanged counts. A
            // source of any other type leaves this entity unchanged. The base Load is not called
            // here.
            var memoryAllocation = source as MemoryAllocationEntity;
            if (memoryAllocation != null)
            {
                this.Allocation = memoryAllocation.Allocation;      
                this.ForcedCount = memoryAllocation.ForcedCount;
                this.TotalObjectNumber = memoryAllocation.TotalObjectNumber;
            }
        }
    }
}
