/*
 * A block of reserved memory space that holds nothing beyond the length inherited from
 * AllocatedBase.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    public class AllocatedMemory : AllocatedBase
    {
        public AllocatedMemory() : this(0)
        {
        }

        public AllocatedMemory(uint length) : base(length)
        {
        }
    }
}
