/*
 * Output flags as four single bits that combine by OR, e.g. Done | Error = 0x09. Each member also
 * carries a StringEnumValue text equal to its name.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;

    [System.Flags]
    public enum ComFunctionBlockOutputs
    {
        [StringEnumValue("Done")]
        Done      = 0x01,

        [StringEnumValue("Busy")]
        Busy      = 0x02,

        [StringEnumValue("Aborted")]
        Aborted   = 0x04,

        [StringEnumValue("Error")]
        Error     = 0x08,
    }
}
