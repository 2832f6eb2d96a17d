/*
 * Holds the configuration of a PID function block as a PLC object: enable flags, enum modes, and
 * settings kept as strings, with Min/Max constants giving numeric ranges. Every property setter
 * stores its value and raises a change notification. The Type setter also notifies IsConfigured,
 * which is derived from Type. Load and RestoreFromMetadatas share one path that runs base.Load and
 * then LoadConfiguration, which copies every setting through the setters. IsConfigurationByDefault
 * checks the backing fields against their default values, and switching FilterAuthorized off
 * resets FilterValue.
 */
#region Usings

using System;
using System.ComponentModel;
using System.Xml.Serialization;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums;

#endregion

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    [Serializable]
    public class Pid : BasePlcObject, IConfigurableObject
    {
        /// <summary>
        /// Setpoint range is 0 to 10000. The settings are stored as strings, and the setters in
        /// this class accept any text without checking these bounds.
        /// </summary>
        public const int MinSetPoint = 0;
        public const int MaxSetPoint = 10000;
        /// <summary>
        /// Kp starts at 1 rather than 0, unlike the setpoint, Ti and Td ranges.
        /// </summary>
        public const int MinKp = 1;
        public const int MaxKp = 10000;
        /// <summary>
        /// Ti has the widest of these ranges, reaching 36000 where the others stop at 10000.
        /// </summary>
        public const int MinTi = 0;
        public const int MaxTi = 36000;
        public const int MinTd = 0;
        public const int MaxTd = 10000;
        /// <summary>
        /// The sampling period and measure range both start at 1, so zero lies outside them.
        /// </summary>
        public const int MinSamplingPeriod = 1;
        public const int MaxSamplingPeriod = 10000;
        public const int MinMeasureRange = 1;
        public const int MaxMeasureRange = 10000;
        /// <summary>
        /// This is the text written into FilterValue when FilterAuthorized is set to false. It is
        /// taken from ConvertValueHelper rather than defined here.
        /// </summary>
        public const string FilteringDefaultValue = ConvertValueHelper.FilteringDefaultValue;
        /// <summary>
        /// Filtering value range is 1 to 10000.
        /// </summary>
        public const int FilteringMinValue = 1;
        public const int FilteringMaxValue = 10000;
        /// <summary>
        /// The process variable, At output setpoint and manual mode ranges all run from 0 to 10000.
        /// </summary>
        public const int ProcessVariableMin = 0;
        public const int ProcessVariableMax = 10000;
        public const int AtOutputSetpointMin = 0;
        public const int AtOutputSetpointMax = 10000;
        public const int ManualModeMin = 0; 
        public const int ManualModeMax = 10000;
        /// <summary>
        /// The PWM period has the narrowest range, 1 to 500.
        /// </summary>
        public const int PwmPeriodMin = 1;
        public const int PwmPeriodMax = 500;
        /// <summary>
        /// Limit bounds are 1 to 10000. Nothing in this class checks that MinLimit stays below
        /// MaxLimit.
        /// </summary>
        public const int MinLimitConstant = 1;
        public const int MaxLimitConstant = 10000;

        /// <summary>
        /// Backing fields. IsConfigurationByDefault reads these directly rather than going through
        /// the properties.
        /// </summary>
        private PidTypeEnum _type;
        private string _wordAddress;
        private bool _pidStatesEnabled;
        private string _pidStates;
        private string _measurement;
        private bool _measureRangeAuthorized;
        private string _measureRangeMinValue;
        private string _measureRangeMaxValue;
        private bool _conversionAuthorized;
        private string _conversionMinValue;
        private string _conversionMaxValue;
        private bool _filterAuthorized;
        private string _filterValue;
        private bool _alarmsActivated;
        private string _alarmLowValue;
        private string _alarmLowOutput;
        private string _alarmHighValue;
        private string _alarmHighOutput;
        private string _setpoint;
        private PidCorrectorTypeEnum _correctorType;
        private string _proportionalCoefficient;
        private string _integralActionCoefficient;
        private string _derivativeActionCoefficient;
        private string _samplingPeriod;
        private bool _autoTuningModeAuthorized;
        private string _correctorDynamicWord;
        private string _trigger;
        private PidActionTypeEnum _actionType;
        private string _actionBit;
        /// <summary>
        /// Initialised to Inhibit to match its DefaultValue attribute. XmlSerializer leaves out a
        /// member equal to its DefaultValue, so on reload the field keeps this initial value.
        /// </summary>
        private PidGenericTypeEnum _limitsModeType = PidGenericTypeEnum.Inhibit;
        private string _limitsBit;
        private string _minLimit;
        private string _maxLimit;
        /// <summary>
        /// Uses the same Inhibit initialiser as _limitsModeType, for the same serialization reason.
        /// </summary>
        private PidGenericTypeEnum _manualModeType = PidGenericTypeEnum.Inhibit;
        private string _manualModeBit;
        private string _manualModeOutput;
        private string _analogOutput;
        private bool _pwmOutputEnabled;
        private string _pwmPeriod;
        private string _pwmOutputBit;
        private PidCorrectorDynamicEnum _correctorDynamic;

        /// <summary>
        /// Both IsConfigured and IsConfigurationByDefault treat NotConfigured as the unconfigured
        /// state.
        /// </summary>
        [DefaultValue(PidTypeEnum.NotConfigured)]
        public PidTypeEnum Type
        {
            get
            {
                return _type;
            }
            set
            {
                // Notifies even when the value is unchanged. Every setter in this class does this,
                // since none checks for equality first.
                _type = value;
                RaisePropertyChanged("Type", true, true);
                // IsConfigured is computed from Type and has no setter of its own, so its
                // listeners are told here.
                RaisePropertyChanged("IsConfigured", true, true);
            }
        }

        public string WordAddress
        {
            get
            {
                return _wordAddress;
            }
            set
            {
                // Stored as plain text with no format check. Null, empty or whitespace all count
                // as default.
                _wordAddress = value;
                RaisePropertyChanged("WordAddress", true, true);
            }
        }

        [DefaultValue(false)]
        public bool PidStatesEnabled
        {
            get
            {
                return _pidStatesEnabled;
            }
            set
            {
                // Switching this off does not clear PidStates; only the flag changes.
                _pidStatesEnabled = value;
                RaisePropertyChanged("PidStatesEnabled", true, true);
            }
        }

        public string PidStates
        {
            get
            {
                return _pidStates;
            }
            set
            {
                // Any text is accepted, whether or not PidStatesEnabled is set.
                _pidStates = value;
                RaisePropertyChanged("PidStates", true, true);
            }
        }

        public string Measurement
        {
            get
            {
                return _measurement;
            }
            set
            {
                // Stored as given. IsConfigurationByDefault treats whitespace-only text the same
                // as null.
                _measurement = value;
                RaisePropertyChanged("Measurement", true, true);
            }
        }

        [DefaultValue(false)]
        public bool ConversionAuthorized
        {
            get
            {
                return _conversionAuthorized;
            }
            set
            {
                // Turning conversion off leaves ConversionMinValue and ConversionMaxValue as they
                // were.
                _conversionAuthorized = value;
                RaisePropertyChanged("ConversionAuthorized", true, true);
            }
        }

        public string ConversionMinValue
        {
            get
            {
                return _conversionMinValue;
            }
            set
            {
                // Nothing here checks that the minimum stays below ConversionMaxValue.
                _conversionMinValue = value;
                RaisePropertyChanged("ConversionMinValue", true, true);
            }
        }

        public string ConversionMaxValue
        {
            get
            {
                return _conversionMaxValue;
            }
            set
            {
                _conversionMaxValue = value;
                RaisePropertyChanged("ConversionMaxValue", true, true);
            }
        }

        [DefaultValue(false)]
        public bool MeasureRangeAuthorized
        {
            get
            {
                return _measureRangeAuthorized;
            }
            set
            {
                // Turning the measure range off keeps MeasureRangeMinValue and
                // MeasureRangeMaxValue. The setters do not check them against MinMeasureRange and
                // MaxMeasureRange.
                _measureRangeAuthorized = value;
                RaisePropertyChanged("MeasureRangeAuthorized", true, true);
            }
        }

        public string MeasureRangeMinValue
        {
            get
            {
                return _measureRangeMinValue;
            }
            set
            {
                // Stored as text. Values below MinMeasureRange are still accepted here.
                _measureRangeMinValue = value;
                RaisePropertyChanged("MeasureRangeMinValue", true, true);
            }
        }

        public string MeasureRangeMaxValue
        {
            get
            {
                return _measureRangeMaxValue;
            }
            set
            {
                _measureRangeMaxValue = value;
                RaisePropertyChanged("MeasureRangeMaxValue", true, true);
            }
        }

        [DefaultValue(false)]
        public bool FilterAuthorized
        {
            get
            {
                return _filterAuthorized;
            }
            set
            {
                _filterAuthorized = value;
                RaisePropertyChanged("FilterAuthorized", true, true);
                if(!_filterAuthorized)
                {
                    //Because the XML reload does not guarantee that the property FilterValue is set after 
                    //the FilterAuthorized we need to reset the value of FilterValue
                    //because of the the PID regeneration does not depend on the FilterAuthorized's value
                    FilterValue = FilteringDefaultValue;
                }
            }
        }

        public string FilterValue
        {
            get
            {
                return _filterValue;
            }
            set
            {
                // Accepts any string, including null. Setting FilterAuthorized to false overwrites
                // this with FilteringDefaultValue through this setter, so the FilterValue
                // notification fires too.
                _filterValue = value;
                RaisePropertyChanged("FilterValue", true, true);
            }
        }

        [DefaultValue(false)]
        public bool AlarmsActivated
        {
            get
            {
                return _alarmsActivated;
            }
            set
            {
                // The alarm thresholds and outputs keep their text when alarms are turned off.
                _alarmsActivated = value;
                RaisePropertyChanged("AlarmsActivated", true, true);
            }
        }

        public string AlarmLowValue
        {
            get
            {
                return _alarmLowValue;
            }
            set
            {
                // Nothing here checks that AlarmLowValue is below AlarmHighValue.
                _alarmLowValue = value;
                RaisePropertyChanged("AlarmLowValue", true, true);
            }
        }

        public string AlarmLowOutput
        {
            get
            {
                return _alarmLowOutput;
            }
            set
            {
                _alarmLowOutput = value;
                RaisePropertyChanged("AlarmLowOutput", true, true);
            }
        }

        public string AlarmHighValue
        {
            get
            {
                return _alarmHighValue;
            }
            set
            {
                // Stored as text, with the same lack of ordering check as AlarmLowValue.
                _alarmHighValue = value;
                RaisePropertyChanged("AlarmHighValue", true, true);
            }
        }

        public string AlarmHighOutput
        {
            get
            {
                return _alarmHighOutput;
            }
            set
            {
                _alarmHighOutput = value;
                RaisePropertyChanged("AlarmHighOutput", true, true);
            }
        }

        public string Setpoint
        {
            get
            {
                return _setpoint;
            }
            set
            {
                // Not checked against MinSetPoint and MaxSetPoint here, so "20000" is stored as
                // is.
                _setpoint = value;
                RaisePropertyChanged("Setpoint", true, true);
            }
        }

        /// <summary>
        /// Pid is also the value IsConfigurationByDefault requires for a default configuration.
        /// </summary>
        [DefaultValue(PidCorrectorTypeEnum.Pid)]
        public PidCorrectorTypeEnum CorrectorType
        {
            get
            {
                return _correctorType;
            }
            set
            {
                _correctorType = value;
                RaisePropertyChanged("CorrectorType", true, true);
            }
        }

        public string ProportionalCoefficient
        {
            get
            {
                return _proportionalCoefficient;
            }
            set
            {
                // The coefficients are kept as text. The Kp, Ti and Td constants above are not
                // applied by these setters.
                _proportionalCoefficient = value;
                RaisePropertyChanged("ProportionalCoefficient", true, true);
            }
        }

        public string IntegralActionCoefficient
        {
            get
            {
                return _integralActionCoefficient;
            }
            set
            {
                _integralActionCoefficient = value;
                RaisePropertyChanged("IntegralActionCoefficient", true, true);
            }
        }

        public string DerivativeActionCoefficient
        {
            get
            {
                return _derivativeActionCoefficient;
            }
            set
            {
                _derivativeActionCoefficient = value;
                RaisePropertyChanged("DerivativeActionCoefficient", true, true);
            }
        }

        public string SamplingPeriod
        {
            get
            {
                return _samplingPeriod;
            }
            set
            {
                // A period outside MinSamplingPeriod to MaxSamplingPeriod, such as "0", is still
                // stored.
                _samplingPeriod = value;
                RaisePropertyChanged("SamplingPeriod", true, true);
            }
        }

        /// <summary>
        /// Exposed as AtModeAuthorized but stored in _autoTuningModeAuthorized, and that field is
        /// what IsConfigurationByDefault checks.
        /// </summary>
        [DefaultValue(false)]
        public bool AtModeAuthorized
        {
            get
            {
                return _autoTuningModeAuthorized;
            }
            set
            {
                _autoTuningModeAuthorized = value;
                RaisePropertyChanged("AtModeAuthorized", true, true);
            }
        }

        
        public string CorrectorDynamicWord
        {
            get
            {
                return _correctorDynamicWord;
            }
            set
            {
                // Stored as text. It is not derived from or synchronised with CorrectorDynamic.
                _correctorDynamicWord = value;
                RaisePropertyChanged("CorrectorDynamicWord", true, true);
            }
        }

        public string Trigger
        {
            get
            {
                return _trigger;
            }
            set
            {
                // Null, empty or whitespace counts as the default for this setting.
                _trigger = value;
                RaisePropertyChanged("Trigger", true, true);
            }
        }
        
        /// <summary>
        /// Reverse is the value IsConfigurationByDefault expects for ActionType.
        /// </summary>
        [DefaultValue(PidActionTypeEnum.Reverse)]
        public PidActionTypeEnum ActionType
        {
            get
            {
                return _actionType;
            }
            set
            {
                _actionType = value;
                RaisePropertyChanged("ActionType", true, true);
            }
        }

        public string ActionBit
        {
            get
            {
                return _actionBit;
            }
            set
            {
                _actionBit = value;
                RaisePropertyChanged("ActionBit", true, true);
            }
        }

        /// <summary>
        /// Inhibit matches the field initialiser and the value IsConfigurationByDefault expects.
        /// </summary>
        [DefaultValue(PidGenericTypeEnum.Inhibit)]
        public PidGenericTypeEnum LimitsModeType
        {
            get
            {
                return _limitsModeType;
            }
            set
            {
                _limitsModeType = value;
                RaisePropertyChanged("LimitsModeType", true, true);
            }
        }

        public string LimitsBit
        {
            get
            {
                return _limitsBit;
            }
            set
            {
                _limitsBit = value;
                RaisePropertyChanged("LimitsBit", true, true);
            }
        }

        public string MinLimit
        {
            get
            {
                return _minLimit;
            }
            set
            {
                _minLimit = value;
                RaisePropertyChanged("MinLimit", true, true);
            }
        }

        public string MaxLimit
        {
            get
            {
                return _maxLimit;
            }
            set
            {
                _maxLimit = value;
                RaisePropertyChanged("MaxLimit", true, true);
            }
        }

        /// <summary>
        /// Like LimitsModeType, this defaults to Inhibit in the field, the attribute and the
        /// default check.
        /// </summary>
        [DefaultValue(PidGenericTypeEnum.Inhibit)]
        public PidGenericTypeEnum ManualModeType
        {
            get
            {
                return _manualModeType;
            }
            set
            {
                _manualModeType = value;
                RaisePropertyChanged("ManualModeType", true, true);
            }
        }

        public string ManualModeBit
        {
            get
            {
                return _manualModeBit;
            }
            set
            {
                _manualModeBit = value;
                RaisePropertyChanged("ManualModeBit", true, true);
            }
        }

        public string ManualModeOutput
        {
            get
            {
                return _manualModeOutput;
            }
            set
            {
                _manualModeOutput = value;
                RaisePropertyChanged("ManualModeOutput", true, true);
            }
        }

        public string AnalogOutput
        {
            get
            {
                return _analogOutput;
            }
            set
            {
                // Stored as given, independently of PwmOutputEnabled.
                _analogOutput = value;
                RaisePropertyChanged("AnalogOutput", true, true);
            }
        }

        [DefaultValue(false)]
        public bool PwmOutputEnabled
        {
            get
            {
                return _pwmOutputEnabled;
            }
            set
            {
                // PwmPeriod and PwmOutputBit are left untouched when PWM output is switched off.
                _pwmOutputEnabled = value;
                RaisePropertyChanged("PwmOutputEnabled", true, true);
            }
        }

        public string PwmPeriod
        {
            get
            {
                return _pwmPeriod;
            }
            set
            {
                _pwmPeriod = value;
                RaisePropertyChanged("PwmPeriod", true, true);
            }
        }

        public string PwmOutputBit
        {
            get
            {
                return _pwmOutputBit;
            }
            set
            {
                _pwmOutputBit = value;
                RaisePropertyChanged("PwmOutputBit", true, true);
            }
        }

        public PidCorrectorDynamicEnum CorrectorDynamic
        {
            get
            {
                return _correctorDynamic;
            }
            set
            {
                _correctorDynamic = value;
                RaisePropertyChanged("CorrectorDynamic", true, true);
            }
        }

        /// <summary>
        /// The class holds no child entities, so each deep variant uses this object's own flag.
        /// </summary>
        public override void SetDeepClean()
        {
            SetClean();
        }

        public override bool IsDeepDirty()
        {
            return Dirty;
        }

        public override bool IsLocalDeepDirty()
        {
            return LocalDirty;
        }

        public override void SetLocalDeepClean()
        {
            SetLocalClean();
        }

        public override void Load(BaseEntity source)
        {
            SpecificLoad(source);
        }

        /// <summary>
        /// Runs only for a Pid source: base.Load first, then LoadConfiguration through the setters,
        /// so each copied setting raises its own notification. A null source or another type is
        /// ignored.
        /// </summary>
        private void SpecificLoad(BaseEntity source)
        {
            var isSource = source as Pid;
            if(isSource != null)
            {
                base.Load(isSource);
                LoadConfiguration(isSource);
            }
        }

        public override void RestoreFromMetadatas(BasePlcObject metadatas)
        {
            // Restoring from metadata uses the same Pid-only path as Load.
            SpecificLoad(metadatas);
        }

        public override bool IsConfigurationByDefault()
        {
            // True only when every field checked here holds its default. That means Type
            // NotConfigured, every bool flag false, CorrectorType Pid, ActionType Reverse, both
            // generic modes Inhibit, and every string null, empty or whitespace. For example, a
            // Pid whose only change is Setpoint = " " still counts as default, while Setpoint =
            // "5" does not.
            return _type == PidTypeEnum.NotConfigured
                && string.IsNullOrWhiteSpace(_wordAddress)
                && !_pidStatesEnabled
                && string.IsNullOrWhiteSpace(_pidStates)
                && string.IsNullOrWhiteSpace(_measurement)
                && !_measureRangeAuthorized
                && string.IsNullOrWhiteSpace(_measureRangeMinValue)
                && string.IsNullOrWhiteSpace(_measureRangeMaxValue)
                && !_conversionAuthorized
                && string.IsNullOrWhiteSpace(_conversionMinValue)
                && string.IsNullOrWhiteSpace(_conversionMaxValue)
                && !_filterAuthorized
                && string.IsNullOrWhiteSpace(_filterValue)
                && !_alarmsActivated
                && string.IsNullOrWhiteSpace(_alarmLowValue)
                && string.IsNullOrWhiteSpace(_alarmLowOutput)
                && string.IsNullOrWhiteSpace(_alarmHighValue)
                && string.IsNullOrWhiteSpace(_alarmHighOutput)
                && string.IsNullOrWhiteSpace(_setpoint)
                && _correctorType == PidCorrectorTypeEnum.Pid
                && string.IsNullOrWhiteSpace(_proportionalCoefficient)
                && string.IsNullOrWhiteSpace(_integralActionCoefficient)
                && string.IsNullOrWhiteSpace(_derivativeActionCoefficient)
                && string.IsNullOrWhiteSpace(_samplingPeriod)
                && !_autoTuningModeAuthorized
                && string.IsNullOrWhiteSpace(_correctorDynamicWord)
                && string.IsNullOrWhiteSpace(_trigger)
                && _actionType == PidActionTypeEnum.Reverse
                && string.IsNullOrWhiteSpace(_actionBit)
                && _limitsModeType == PidGenericTypeEnum.Inhibit
                && string.IsNullOrWhiteSpace(_limitsBit)
                && string.IsNullOrWhiteSpace(_minLimit)
                && string.IsNullOrWhiteSpace(_maxLimit)
                && _manualModeType == PidGenericTypeEnum.Inhibit
                && string.IsNullOrWhiteSpace(_manualModeBit)
                && string.IsNullOrWhiteSpace(_manualModeOutput)
                && string.IsNullOrWhiteSpace(_analogOutput)
                && !_pwmOutputEnabled
                && string.IsNullOrWhiteSpace(_pwmPeriod)
                && string.IsNullOrWhiteSpace(_pwmOutputBit);
        }

        public void LoadConfiguration(BasePlcObject functionBlock)
        {   
            // A source that is not a Pid leaves every setting as it is.
            var isFunctionBlock = functionBlock as Pid;
            if(isFunctionBlock != null)
            {
                Type = isFunctionBlock.Type;
                WordAddress = isFunctionBlock.WordAddress;
                PidStatesEnabled = isFunctionBlock.PidStatesEnabled;
                PidStates = isFunctionBlock.PidStates;
                Measurement = isFunctionBlock.Measurement;
                MeasureRangeAuthorized = isFunctionBlock.MeasureRangeAuthorized;
                MeasureRangeMinValue = isFunctionBlock.MeasureRangeMinValue;
                MeasureRangeMaxValue = isFunctionBlock.MeasureRangeMaxValue;
                ConversionAuthorized = isFunctionBlock.ConversionAuthorized;
                ConversionMinValue = isFunctionBlock.ConversionMinValue;
                ConversionMaxValue = isFunctionBlock.ConversionMaxValue;
                // FilterAuthorized must come before FilterValue. Turning filtering off writes
                // FilteringDefaultValue, and the next line then restores the source's FilterValue,
                // so the copy ends equal to the source. If the order were reversed, a source with
                // filtering off would lose its FilterValue.
                FilterAuthorized = isFunctionBlock.FilterAuthorized;
                FilterValue = isFunctionBlock.FilterValue;
                AlarmsActivated = isFunctionBlock.AlarmsActivated;
                AlarmLowValue = isFunctionBlock.AlarmLowValue;
                AlarmLowOutput = isFunctionBlock.AlarmLowOutput;
                AlarmHighValue = isFunctionBlock.AlarmHighValue;
                AlarmHighOutput = isFunctionBlock.AlarmHighOutput;
                Setpoint = isFunctionBlock.Setpoint;
                CorrectorType = isFunctionBlock.CorrectorType;
                ProportionalCoefficient = isFunctionBlock.ProportionalCoefficient;
                IntegralActionCoefficient = isFunctionBlock.IntegralActionCoefficient;
                DerivativeActionCoefficient = isFunctionBlock.DerivativeActionCoefficient;
                SamplingPeriod = isFunctionBlock.SamplingPeriod;
                AtModeAuthorized = isFunctionBlock.AtModeAuthorized;
                CorrectorDynamicWord = isFunctionBlock.CorrectorDynamicWord;
                Trigger = isFunctionBlock.Trigger;
                ActionType = isFunctionBlock.ActionType;
                ActionBit = isFunctionBlock.ActionBit;
                LimitsModeType = isFunctionBlock.LimitsModeType;
                LimitsBit = isFunctionBlock.LimitsBit;
                MinLimit = isFunctionBlock.MinLimit;
                MaxLimit = isFunctionBlock.MaxLimit;
                ManualModeType = isFunctionBlock.ManualModeType;
                ManualModeBit = isFunctionBlock.ManualModeBit;
                ManualModeOutput = isFunctionBlock.ManualModeOutput;
                AnalogOutput = isFunctionBlock.AnalogOutput;
                PwmOutputEnabled = isFunctionBlock.PwmOutputEnabled;
                PwmPeriod = isFunctionBlock.PwmPeriod;
                PwmOutputBit = isFunctionBlock.PwmOutputBit;            
                CorrectorDynamic = isFunctionBlock.CorrectorDynamic;
            }
        }

        /// <summary>
        /// Derived only from Type, so it is left out of XML and recomputed after a reload. For
        /// example, Type NotConfigured gives false.
        /// </summary>
        [XmlIgnore]
        public bool IsConfigured
        {
            get
            {
                return Type != PidTypeEnum.NotConfigured;
            }
        }
        
        public override object Clone()
        {
            // The copy is delegated to ReflectionHelper, while LoadConfiguration is the explicit
            // field-by-field copy.
            return ReflectionHelper.Clone(this);
        }
    }
}
