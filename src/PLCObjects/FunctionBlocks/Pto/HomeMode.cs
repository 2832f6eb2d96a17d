/*
 * PTO homing modes with fixed codes: PositionSetting is 0 and LongReference is 1. The three
 * short-reference modes follow at 20, 21 and 22, so codes 2 to 19 have no member.
 */
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto
{
    public enum HomeMode
    {
        [StringEnumValue("PtoHomeModePositionSetting")]
        PositionSetting = 0,
        [StringEnumValue("PtoHomeModeLongReference")]
        LongReference = 1,
        [StringEnumValue("PtoHomeModeShortReferenceReversal")]
        ShortReferenceReversal = 20,
        [StringEnumValue("PtoHomeModeShortReferenceNoReversal")]
        ShortReferenceNoReversal = 21,
        [StringEnumValue("PtoHomeModeShortReferenceWithZPhase")]
        ShortReferenceWithZPhase = 22
    }
}
