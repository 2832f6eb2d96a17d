/*
 * Trace time bases whose numeric values match the seconds in their names. StringEnumValue attaches
 * a string key to each member.
 */
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;

namespace JaldeMex.Automation.SoMachineBasic.Entities
{
    public enum TraceTimeBaseEnum
    {
        [StringEnumValue("TimeBase1Sec")]
        Time1Sec = 1,
        [StringEnumValue("TimeBase5Sec")]
        Time5Sec = 5,
        [StringEnumValue("TimeBase10Sec")]
        Time10Sec = 10,
        [StringEnumValue("TimeBase20Sec")]
        Time20Sec = 20
    }
}
