/*
 * PTO axis states, each tagged with a StringEnumValue key. AxisNotConfigured is 0, and every other
 * state holds its own single bit, from ErrorStop at 0x01 up to ContinuousMotion at 0x40.
 */
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto
{
    /// <summary>
    /// The enum carries no [Flags] attribute.
    /// </summary>
    public enum AxisState
    {
        [StringEnumValue("PtoAxisStateAxisNotConfigured")]
        AxisNotConfigured = 0x00,
        [StringEnumValue("PtoAxisStateErrorStop")]
        ErrorStop = 0x01,
        [StringEnumValue("PtoAxisStateDisabled")]
        Disabled = 0x02,
        [StringEnumValue("PtoAxisStateStopping")]
        Stopping = 0x04,
        [StringEnumValue("PtoAxisStateHoming")]
        Homing = 0x08,
        [StringEnumValue("PtoAxisStateStandStill")]
        Standstill = 0x10,
        [StringEnumValue("PtoAxisStateDiscreteMotion")]
        DiscreteMotion = 0x20,
        [StringEnumValue("PtoAxisStateContinuousMotion")]
        ContinuousMotion = 0x40,
    }
}
