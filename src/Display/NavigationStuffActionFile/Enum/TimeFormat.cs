/*
 * Time display formats, each tagged through StringEnumValue with its format text. N_A = 0 is the
 * default and carries the text N_A instead of a pattern.
 */
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum
{
    public enum TimeFormat
    {
        [StringEnumValue("N_A")]
        N_A = 0,
        [StringEnumValue("hh:mm:ss")]
		H12MS,
        [StringEnumValue("HH:mm:ss")]
        H24MS,
        [StringEnumValue("hh:mm")]
        H12M,
        [StringEnumValue("HH:mm")]
        H24M
    }
}
