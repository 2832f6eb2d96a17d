/*
 * Describes a display zone: an id, its ordered objects, how many are visible at once, a scroll
 * type and the memory space it lives in, which defaults to Application. In the Memory space the
 * stored Position carries bit 24 as a marker that KP_ZoneSerializer reads to route address
 * lookups.
 */
using System.Collections.ObjectModel;
using System;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    public class KP_Zone : KP_Base
    {
        public int Id { get; set; }
        public ObservableCollection<KP_Object> Objects { get; set; }
        public int NbVisibleElements { get; set; }
        public ScrollType Type { get; set; }
        public MemorySpace Memory { get; set; }

        public KP_Zone()
        {
            Memory = MemorySpace.Application;
            Objects = new ObservableCollection<KP_Object>();
        }

        public override void ResetPositionWithoutEvent()
        {
            // Children are reset before the zone itself.
            foreach(KP_Object obj in Objects)
            {
                obj.ResetPositionWithoutEvent();
            }
            base.ResetPositionWithoutEvent();
        }

        public override uint Position
        {
            get{ return base.Position; }
            set
            {
                // Setting 0x20 on a Memory zone stores 0x1000020. OR-ing is idempotent, so setting
                // an already marked value leaves it unchanged.
                if(Memory == MemorySpace.Memory)
                {
                    base.Position = value | 0x1000000U;
                }
                else
                {
                    base.Position = value;
                }
            }
        }


    }
}
