/*
 * PTO output modes, each with a StringEnumValue key. ClockWiseCounterClockWise is 0 and so is the
 * default, and PulseDirection is 1.
 */
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums
{
    public enum PtoOutputMode
    { 
        [StringEnumValue("PtoOutputModeClockWiseCounterClockWise")]
        ClockWiseCounterClockWise = 0,
        [StringEnumValue("PtoOutputModePulseDirection")]
        PulseDirection = 0x01
    }
}
