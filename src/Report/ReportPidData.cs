/*
 * Copies a PID block's settings into a flat set of report properties, mostly as strings. Each
 * optional group (states, conversion, filter, alarms, measure range, corrector word, PWM) is
 * copied only when its enable flag or selected mode allows it; otherwise its values stay null. The
 * Localized* text for the corrector type, corrector dynamic, action type, limits mode and manual
 * mode has public setters that this constructor never assigns, so those stay null until a caller
 * sets them.
 */
using System;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources.Helpers;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    /// <summary>
    /// Unlike the PTO reports, this report has no null guard: the constructor reads pid directly.
    /// </summary>
    public class ReportPidData : ReportBasePlcObject
    {
        public PidTypeEnum Type { get; private set; }
        public string LocalizedType { get; private set; }
        public bool PidStatesEnabled { get; private set; }
        public string PidStates { get; private set; }
        public string WordAddress { get; private set; }
        public string Measurement { get; private set; }
        public bool ConversionAuthorized { get; private set; }
        public string ConversionMinValue { get; private set; }
        public string ConversionMaxValue { get; private set; }
        public bool FilterAuthorized { get; private set; }
        public string FilterValue { get; private set; }
        public bool AlarmsActivated { get; private set; }
        public string AlarmLowValue { get; private set; }
        public string AlarmLowOutput { get; private set; }
        public string AlarmHighValue { get; private set; }
        public string AlarmHighOutput { get; private set; }
        public string Setpoint { get; private set; }
        public PidCorrectorTypeEnum CorrectorType { get; private set; }
        /// <summary>
        /// Not assigned here; only LocalizedType is localized by the constructor.
        /// </summary>
        public string LocalizedCorrectorType { get; set; }
        public string ProportionalCoefficient { get; private set; }
        public string IntegralActionCoefficient { get; private set; }
        public string DerivativeActionCoefficient { get; private set; }
        public string SamplingPeriod { get; private set; }
        public bool AtModeAuthorized { get; private set; }
        public bool MeasureRangeAuthorized { get; private set; }
        public string MeasureRangeMinValue { get; private set; }
        public string MeasureRangeMaxValue { get; private set; }
        public PidCorrectorDynamicEnum CorrectorDynamic { get; private set; }
        public string LocalizedCorrectorDynamic { get; set; }
        public string CorrectorDynamicWord { get; private set; }
        public string Trigger { get; private set; }
        public PidActionTypeEnum ActionType { get; private set; }
        public string LocalizedActionType { get; set; }
        public string ActionBit { get; private set; }
        public PidGenericTypeEnum LimitsModeType { get; private set; }
        public string LocalizedLimitsModeType { get; set; }
        public string MinLimit { get; private set; }
        public string LimitsBit { get; private set; }
        public string MaxLimit { get; private set; }
        public PidGenericTypeEnum ManualModeType { get; private set; }
        public string LocalizedManualModeType { get; set; }
        public string ManualModeBit { get; private set; }
        public string ManualModeOutput { get; private set; }
        public string AnalogOutput { get; private set; }
        public bool PwmOutputEnabled { get; private set; }
        public string PwmPeriod { get; private set; }
        public string PwmOutputBit { get; private set; }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pid">The pid.</param>
        public ReportPidData(Pid pid) : base(pid)
        {
            Type = pid.Type;
            // Both the raw enum and its localized text are kept, so code can branch on Type and
            // still display LocalizedType.
            LocalizedType = EnumLocalizationHelper.GetEnumMemberLocalization(pid.Type);
            PidStatesEnabled = pid.PidStatesEnabled;
            // When the states option is off, PidStates stays null even if the block holds a value.
            if (PidStatesEnabled)
            {
                PidStates = pid.PidStates;
            }

            WordAddress = pid.WordAddress;
            Measurement = pid.Measurement;
            ConversionAuthorized = pid.ConversionAuthorized;
            // The min and max conversion bounds are reported only when conversion is authorized.
            if (ConversionAuthorized)
            {
                ConversionMinValue = pid.ConversionMinValue;
                ConversionMaxValue = pid.ConversionMaxValue;
            }
            FilterAuthorized = pid.FilterAuthorized;
            // FilterValue is reported only when filtering is authorized.
            if (FilterAuthorized)
            {
                FilterValue = pid.FilterValue;
            }
            AlarmsActivated = pid.AlarmsActivated;
            // All four alarm values and outputs depend on one flag; when alarms are off, all four
            // stay null.
            if (AlarmsActivated)
            {
                AlarmLowValue = pid.AlarmLowValue;
                AlarmLowOutput = pid.AlarmLowOutput;
                AlarmHighValue = pid.AlarmHighValue;
                AlarmHighOutput = pid.AlarmHighOutput;
            }
            // The setpoint and the three coefficients are always copied, whatever corrector type
            // is selected.
            Setpoint = pid.Setpoint;
            CorrectorType = pid.CorrectorType;
            ProportionalCoefficient = pid.ProportionalCoefficient;
            IntegralActionCoefficient = pid.IntegralActionCoefficient;
            DerivativeActionCoefficient = pid.DerivativeActionCoefficient;
            SamplingPeriod = pid.SamplingPeriod;

            // AtModeAuthorized is copied as a flag only and does not gate any other value.
            AtModeAuthorized = pid.AtModeAuthorized;
            MeasureRangeAuthorized = pid.MeasureRangeAuthorized;
            // The measure range bounds are reported only when the range is authorized.
            if (MeasureRangeAuthorized)
            {
                MeasureRangeMinValue = pid.MeasureRangeMinValue;
                MeasureRangeMaxValue = pid.MeasureRangeMaxValue;   
            }
            CorrectorDynamic = pid.CorrectorDynamic;
            // CorrectorDynamicWord is filled only in word-address mode; for any other dynamic it
            // stays null.
            if (pid.CorrectorDynamic == PidCorrectorDynamicEnum.CorrectorDynamicWordAddress)
            {
                CorrectorDynamicWord = pid.CorrectorDynamicWord;
            }
            Trigger = pid.Trigger;
            ActionType = pid.ActionType;
            // ActionBit is copied for every action type; no value here is gated by ActionType.
            ActionBit = pid.ActionBit;
            LimitsModeType = pid.LimitsModeType;
            // The limit values and the limits bit are copied whatever LimitsModeType says.
            MinLimit = pid.MinLimit;
            LimitsBit = pid.LimitsBit;
            MaxLimit = pid.MaxLimit;

            ManualModeType = pid.ManualModeType;
            // The manual mode bit and output are copied for every manual mode type.
            ManualModeBit = pid.ManualModeBit;
            ManualModeOutput = pid.ManualModeOutput;
            AnalogOutput = pid.AnalogOutput;
            PwmOutputEnabled = pid.PwmOutputEnabled;
            // The PWM period and output bit are reported only when PWM output is enabled.
            if (PwmOutputEnabled)
            {
                PwmPeriod = pid.PwmPeriod;
                PwmOutputBit = pid.PwmOutputBit;
            }

        }
    }
}
