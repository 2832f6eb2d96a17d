/*
 * PTO buffer modes with fixed codes 0, 1, 3, 10 and 11, so 2 and 4 to 9 have no member. McBuffered
 * and McBlendingPrevious share the values 1 and 3 with MotionStepNextEnum.Done and
 * BlendingPrevious.
 */
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto
{
    public enum BufferMode
    {
        [StringEnumValue("PtoBufferModeAborting")]
        McAborting = 0,
        [StringEnumValue("PtoBufferModeBuffered")]
        McBuffered = 1,
        [StringEnumValue("PtoBufferModeBlendingPrevious")]
        McBlendingPrevious = 3,
        [StringEnumValue("PtoBufferModeTrigger")]
        SeTrigger = 10,
        [StringEnumValue("PtoBufferModeBufferedDelay")]
        SeBufferedDelay = 11
    }
}
