/*
 * Real-time clock error codes, each tagged with a StringEnumValue key. NoError is 0 and the field
 * errors count up implicitly, from YearError at 1 to RtcLowLayerError at 9. The last two members
 * are fixed at 256 and 257.
 */
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums
{
    #region Rtc
    public enum RtcErrorId : int
    {
        /// <summary>
        /// No error
        /// </summary>
        [StringEnumValue("RtcErrorIdNoError")]
        NoError = 0,
        /// <summary>
        /// Inserting a member between here and RtcLowLayerError shifts every later implicit code by
        /// one.
        /// </summary>
        [StringEnumValue("RtcErrorIdYearError")]
        YearError,
        [StringEnumValue("RtcErrorIdMonthError")]
        MonthError,
        [StringEnumValue("RtcErrorIdDayError")]
        DayError,
        [StringEnumValue("RtcErrorIdWeekError")]
        WeekError,
        [StringEnumValue("RtcErrorIdHourError")]
        HourError,
        [StringEnumValue("RtcErrorIdMinuteError")]
        MinuteError,
        [StringEnumValue("RtcErrorIdSecondError")]
        SecondError,
        [StringEnumValue("RtcErrorIdCombinationError")]
        CombinationError,
        [StringEnumValue("RtcErrorIdRtcLowLayerError")]
        RtcLowLayerError,
        /// <summary>
        /// This code is set explicitly, so changes above it leave it at 256.
        /// </summary>
        [StringEnumValue("RtcErrorIdRtcReadWriteError")]
        RtcReadWriteError = 256,
        [StringEnumValue("RtcErrorIdSystemBitUpdateRTC")]
        SystemBitUpdateRTC = 257
    }
    #endregion
}
