/*
 * PTO directions valued +1 and -1, so the sign carries the direction, and 0 matches no member.
 */
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto
{
    public enum Direction
    {
        [StringEnumValue("PtoDirectionMcPositiveDirection")]
        McPositiveDirection = 1,
        [StringEnumValue("PtoDirectionMcNegativeDirection")]
        McNegativeDirection = -1,
    }
}
