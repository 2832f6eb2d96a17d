namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects
{
    using Common.CommonCore;
    using Common.CommonHelper.Exceptions;
    using Common.CommonUtility;
    using CommonServiceLocator;
    using Monitoring;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Xml.Serialization;
    using Common.CommonResources;
    using Entities.Program;
    using FunctionBlocks;
    using Enums;
    using LanguageModel;

    /// <summary>
    /// function block class
    /// </summary>
    [Serializable]
    public class PulseTrainOutput : BasePlcObject, IMonitorableObject2, IDoubleWordFunctionBlock, IConfigurableObject, IOtherFunctionBlock
    {
        #region members

        /// <summary>
        /// type property name
        /// </summary>
        public const string TypePropertyName = "Type";

        /// <summary>
        /// ref assigned input pin id
        /// </summary>
        public const string PtoRefAssignedInputId = "PtoRefInput";

        /// <summary>
        /// ZPhase assigned input pin id
        /// </summary>
        public const string PtoZPhaseAssignedInputId = "PtoZPhaseInput";

        /// <summary>
        /// probe assigned input pin id
        /// </summary>
        public const string PtoProbeAssignedInputId = "PtoProbeInput";

        /// <summary>
        /// pulse direction first assigned output pin id
        /// </summary>
        public const string PtoPulseDirectionFirstAssignedOutputId = "PtoPulseDirectionFirstOutput";

        /// <summary>
        /// pulse direction second assigned output pin id
        /// </summary>
        public const string PtoPulseDirectionSecondAssignedOutputId = "PtoPulseDirectionSecondOutput";

        /// <summary>
        /// CW CCW first assigned output pin id
        /// </summary>
        public const string PtoCwCcwFirstAssignedOutputId = "PtoCwCcwFirstOutput";

        /// <summary>
        /// CW CCW second assigned output pin id
        /// </summary>
        public const string PtoCwCcwSecondAssignedOutputId = "PtoCwCcwSecondOutput";

        /// <summary>
        /// pls assigned output pin id
        /// </summary>
        public const string PlsAssignedOutputId = "PlsOutput";

        /// <summary>
        /// pwm assigned output pin id
        /// </summary>
        public const string PwmAssignedOutputId = "PwmOutput";

        /// <summary>
        /// frequency generator assigned output pin id
        /// </summary>
        public const string FreqGenOutputId = "FreqGenOutput";

        /// <summary>
        /// min preset value
        /// </summary>
        public const int MinPresetValue = 0;

        /// <summary>
        /// max preset high value
        /// </summary>
        public const int MaxPresetHighValue32767 = 32767;

        /// <summary>
        /// max preset value for 1s
        /// </summary>
        public const int MaxPresetForOneSec = 1;

        /// <summary>
        /// max preset value for 10 ms
        /// </summary>
        public const int MaxPresetForTenMilliSec = 100;

        /// <summary>
        /// max preset value for 1 ms
        /// </summary>
        public const int MaxPresetForOneMilliSec = 1000;

        /// <summary>
        /// max preset value for 0.1ms
        /// </summary>
        public const int MaxPresetForOneTenthMilliSec = 10000;

        /// <summary>
        /// ratio max value
        /// </summary>
        public const int RatioMaxValue = 100;

        /// <summary>
        /// min signal frequency
        /// </summary>
        public const int MinSignalFrequency = 0;

        /// <summary>
        /// max signal frequency
        /// </summary>
        public const int MaxSignalFrequency = 100000;

        /// <summary>
        /// runtime preset property name
        /// </summary>
        private const string RuntimePresetPropertyName = "RuntimePreset";

        /// <summary>
        /// pulse count preset property name
        /// </summary>
        private const string PulsesNumberPropertyName = "PulsesNumber";

        /// <summary>
        /// Pto count in DINT preset property name
        /// </summary>
        private const string PulsesNumberDoublePropertyName = "PulsesNumberDouble";

        /// <summary>
        /// current property name
        /// </summary>
        private const string CurrentPropertyName = "Current";

        /// <summary>
        /// done property name
        /// </summary>
        private const string DonePropertyName = "Done";

        /// <summary>
        /// duty cycle runtime value property
        /// </summary>
        private const string DutyCyclePropertyName = "DutyCycle";

        /// <summary>
        /// runtime frequency runtime value property
        /// </summary>
        private const string RuntimeFrequencyPropertyName = "RuntimeFrequency";

        /// <summary>
        /// ErrorId runtime value property
        /// </summary>
        private const string ErrorIdPropertyName = "ErrorId";

        /// <summary>
        /// INFREQ runtime value property
        /// </summary>
        private const string InFreqPropertyName = "InFreq";

        /// <summary>
        /// BUSY runtime value property
        /// </summary>
        private const string BusyPropertyName = "Busy";

        /// <summary>
        /// ERROR runtime value property
        /// </summary>
        private const string ErrorPropertyName = "Error";
        #endregion

        #region Attributes

        /// <summary>
        /// 'object' to hold global information of this PTO
        /// </summary>
        private PtoObject _ptoObject;

        /// <summary>
        /// global index
        /// </summary>
        private int _globalIndex;

        /// <summary>
        /// type
        /// </summary>
        private PtoTypeEnum _type;

        /// <summary>
        /// time base
        /// </summary>
        private PtoTimeBaseEnum _timeBase;

        /// <summary>
        /// preset value
        /// </summary>
        private ushort _preset;

        /// <summary>
        /// use double word or not
        /// </summary>
        private bool _doubleWord;

        /// <summary>
        /// indicates if the runtime preset value can be modified
        /// </summary>
        private bool _adjustable;

        /// <summary>
        /// The frequency of the generated signal
        /// </summary>
        private int _frequency;

        /// <summary>
        /// Reserved dedicated output
        /// </summary>
        private string _dedicatedOutput;

        /// <summary>
        /// number of pulses to generate attribute
        /// </summary>
        [MonitorableField(MonitoredItem.Program, AccessRight.ReadWrite, PulsesNumberPropertyName, "N", TypeClass.UINT)]
        private ushort? _pulsesNumber;

        /// <summary>
        /// number of pulses to generate attribute for PWM Output in DINT
        /// </summary>
        [MonitorableField(MonitoredItem.Program, AccessRight.ReadWrite, PulsesNumberDoublePropertyName, "ND", TypeClass.UDINT)]
        private uint? _pulsesNumberDouble;

        /// <summary>
        /// current attribute
        /// </summary>
        [MonitorableField(MonitoredItem.Program, AccessRight.Read, CurrentPropertyName, "Q", TypeClass.BOOL)]
        private bool? _current;

        /// <summary>
        /// done attribute
        /// </summary>
        [MonitorableField(MonitoredItem.Program, AccessRight.Read, DonePropertyName, "D", TypeClass.BOOL)]
        private bool? _done;

        /// <summary>
        /// duty cycle attribute
        /// </summary>
        [MonitorableField(MonitoredItem.Program, AccessRight.ReadWrite, DutyCyclePropertyName, "R", TypeClass.UINT)]
        private ushort? _dutyCycle;

        /// <summary>
        /// run time preset attribute
        /// </summary>
        [MonitorableField(MonitoredItem.Program, AccessRight.ReadWrite, RuntimePresetPropertyName, "P", TypeClass.UINT)]
        private ushort? _runtimePreset;

        /// <summary>
        /// runtime frequency attribute
        /// </summary>
        [MonitorableField(MonitoredItem.Program, AccessRight.ReadWrite, RuntimeFrequencyPropertyName, "FREQ", TypeClass.UDINT)]
        private uint? _runtimeFrequency;

        /// <summary>
        /// ErrorId attribute
        /// </summary>
        [MonitorableField(MonitoredItem.Program, AccessRight.Read, ErrorIdPropertyName, "ERRORID", TypeClass.UINT)]
        private ushort? _errorId;

        /// <summary>
        /// INFREQ attribute
        /// </summary>
        [MonitorableField(MonitoredItem.Program, AccessRight.Read, InFreqPropertyName, "INFREQ", TypeClass.BOOL)]
        private bool? _inFreq;

        /// <summary>
        /// BUSY attribute
        /// </summary>
        [MonitorableField(MonitoredItem.Program, AccessRight.Read, BusyPropertyName, "BUSY", TypeClass.BOOL)]
        private bool? _busy;

        /// <summary>
        /// ERROR attribute
        /// </summary>
        [MonitorableField(MonitoredItem.Program, AccessRight.Read, ErrorPropertyName, "ERROR", TypeClass.BOOL)]
        private bool? _error;
        #endregion

        #region Constructors

        /// <summary>
        /// Conctructor
        /// </summary>
        public PulseTrainOutput()
        {
            this._ptoObject = new PtoObject();
            _type = PtoTypeEnum.NotConfigured;
            _timeBase = PtoTimeBaseEnum.OneSecond;
            // The default preset is 1, which IsValidPreset accepts for every time base and type.
            _preset = 1;
            this._doubleWord = false;
            this._adjustable = true;
            this._frequency = 0;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Property attached to the global 'object', containing information attached to the PTO instance
        /// </summary>
        public PtoObject PtoObject
        {
            get
            {
                return this._ptoObject;
            }

            set
            {
                this._ptoObject = value;
                this.RaisePropertyChanged("PtoObject", true);
            }
        }

        /// <summary>
        /// Gets or sets the global index.
        /// </summary>
        /// <value>
        /// The global index.
        /// </value>
        public int GlobalIndex
        {
            get
            {
                return this._globalIndex;
            }

            set
            {
                // Notifies only on a real change. Other configuration setters always notify, even
                // when the value is unchanged.
                if (this._globalIndex != value)
                {
                    this._globalIndex = value;
                    this.RaisePropertyChanged("GlobalIndex", true);
                }
            }
        }

        /// <summary>
        /// PTO type
        /// </summary>
        [PropertyIdentifier(TypePropertyName)]
        [DefaultValue(PtoTypeEnum.NotConfigured)]
        public PtoTypeEnum Type
        {
            get
            {
                return this._type;
            }

            set
            {
                this._type = value;
                // Keeps the rule that PWM never uses a double word. This goes through
                // UseDoubleWord so its change notification is raised as well.
                if (this._type == PtoTypeEnum.PWM)
                {
                    this.UseDoubleWord = false;
                }

                this.RaisePropertyChanged(TypePropertyName, true);
                // IsConfigured is derived from Type and has no setter, so its notification has to
                // be raised here.
                this.RaisePropertyChanged("IsConfigured", true);
            }
        }

        /// <summary>
        /// true if PLS is configured as a PLS, PWM or FREQGEN function block, false otherwise
        /// </summary>
        [XmlIgnore]
        public bool IsConfigured
        {
            get
            {
                return this._type != PtoTypeEnum.NotConfigured;
            }
        }

        /// <summary>
        /// PLS time base
        /// </summary>
        [DefaultValue(PtoTimeBaseEnum.OneSecond)]
        public PtoTimeBaseEnum TimeBase
        {
            get
            {
                return this._timeBase;
            }

            set
            {
                this._timeBase = value;
                this.RaisePropertyChanged("TimeBase", true);
            }
        }

        /// <summary>
        /// PLS preset value
        /// </summary>
        public ushort Preset
        {
            get
            {
                return this._preset;
            }

            set
            {
                this._preset = value;
                this.RaisePropertyChanged("Preset", true);
            }
        }

        /// <summary>
        /// indicates if the runtime preset value can be modified in the application
        /// </summary>
        [DefaultValue(true)]
        public bool Adjustable
        {
            get
            {
                return this._adjustable;
            }

            set
            {
                this._adjustable = value;
                this.RaisePropertyChanged("Adjustable", true);
            }
        }

        /// <summary>
        /// use double word or not
        /// </summary>
        [DefaultValue(false)]
        public bool UseDoubleWord
        {
            get
            {
                return this._doubleWord;
            }

            set
            {
                // PWM can never use a double word, whatever value is passed in. Because Type also
                // forces this off, setting Type before UseDoubleWord keeps the order of loading
                // from mattering for PWM.
                this._doubleWord = (this._type == PtoTypeEnum.PWM) ? false : value;
                this.RaisePropertyChanged("UseDoubleWord", true);
            }
        }

        /// <summary>
        /// Gets or sets the dedicated output.
        /// </summary>
        public string DedicatedOutput
        {
            get
            {
                return this._dedicatedOutput;
            }

            set
            {
                this._dedicatedOutput = value;
                this.RaisePropertyChanged("DedicatedOutput", true);
            }
        }

        /// <summary>
        /// Gets or sets the frequency.
        /// </summary>
        /// <value>
        /// The frequency.
        /// </value>
        public int SignalFrequency
        {
            get
            {
                return this._frequency;
            }

            set
            {
                this._frequency = value;
                this.RaisePropertyChanged("SignalFrequency", true);
            }
        }

        #region properties

        /// <summary>
        /// run time preset runtime value
        /// </summary>
        [MonitorableValue(MonitoredItem.Program, AccessRight.ReadWrite, RuntimePresetPropertyName, "P", TypeClass.UINT)]
        public ushort? RuntimePreset
        {
            get
            {
                return this._runtimePreset;
            }

            set
            {
                // Validity depends on the current Type and TimeBase, so the same number can be
                // accepted or refused after either changes; values already stored are not checked
                // again.
                if (this._runtimePreset != value)
                {
                    // An invalid value is dropped silently, yet the change notification below is
                    // still raised, so bound views re-read the old value and revert what the user
                    // typed. Null always passes and clears the value.
                    if (!value.HasValue || this.IsValidPreset(value.Value))
                    {
                        this._runtimePreset = value;
                    }

                    this.RaisePropertyChanged(RuntimePresetPropertyName, false);
                }
            }
        }

        /// <summary>
        /// number of pulses to generate runtime value
        /// </summary>
        [MonitorableValue(MonitoredItem.Program, AccessRight.ReadWrite, PulsesNumberPropertyName, "N", TypeClass.UINT)]
        public ushort? PulsesNumber
        {
            get
            {
                return this._pulsesNumber;
            }

            set
            {
                // Monitored setters notify only on a real change. Unlike configuration setters,
                // they do not pass true to RaisePropertyChanged.
                if (this._pulsesNumber != value)
                {
                    this._pulsesNumber = value;
                    this.RaisePropertyChanged(PulsesNumberPropertyName, false);
                }
            }
        }

        /// <summary>
        /// number of pulses to generate runtime value (DINT)
        /// </summary>
        [MonitorableValue(MonitoredItem.Program, AccessRight.ReadWrite, PulsesNumberDoublePropertyName, "ND", TypeClass.UDINT)]
        public uint? PulsesNumberDouble
        {
            get
            {
                return this._pulsesNumberDouble;
            }

            set
            {
                if (this._pulsesNumberDouble != value)
                {
                    this._pulsesNumberDouble = value;
                    this.RaisePropertyChanged(PulsesNumberDoublePropertyName, false);
                }
            }
        }

        /// <summary>
        /// current runtime value
        /// </summary>
        [MonitorableValue(MonitoredItem.Program, AccessRight.Read, CurrentPropertyName, "Q", TypeClass.BOOL)]
        public bool? Current
        {
            get
            {
                return this._current;
            }

            set
            {
                if (this._current != value)
                {
                    this._current = value;
                    this.RaisePropertyChanged(CurrentPropertyName, false);
                }
            }
        }

        /// <summary>
        /// done runtime value
        /// </summary>
        [MonitorableValue(MonitoredItem.Program, AccessRight.Read, DonePropertyName, "D", TypeClass.BOOL)]
        public bool? Done
        {
            get
            {
                return this._done;
            }

            set
            {
                if (this._done != value)
                {
                    this._done = value;
                    this.RaisePropertyChanged(DonePropertyName, false);
                }
            }
        }

        /// <summary>
        /// duty cycle runtime value
        /// </summary>
        [MonitorableValue(MonitoredItem.Program, AccessRight.ReadWrite, DutyCyclePropertyName, "R", TypeClass.UINT)]
        public ushort? DutyCycle
        {
            get
            {
                return this._dutyCycle;
            }

            set
            {
                if (this._dutyCycle != value)
                {
                    this._dutyCycle = value;
                    this.RaisePropertyChanged(DutyCyclePropertyName, false);
                }
            }
        }

        /// <summary>
        /// runtime frequency runtime value
        /// </summary>
        [MonitorableValue(MonitoredItem.Program, AccessRight.ReadWrite, RuntimeFrequencyPropertyName, "FREQ", TypeClass.UDINT)]
        public uint? RuntimeFrequency
        {
            get
            {
                return this._runtimeFrequency;
            }

            set
            {
                if (this._runtimeFrequency != value)
                {
                    this._runtimeFrequency = value;
                    this.RaisePropertyChanged(RuntimeFrequencyPropertyName, false);
                }
            }
        }

        /// <summary>
        /// gets or sets the errorId runtime value
        /// </summary>
        [MonitorableValue(MonitoredItem.Program, AccessRight.Read, ErrorIdPropertyName, "ERRORID", TypeClass.UINT)]
        public ushort? ErrorId
        {
            get
            {
                return this._errorId;
            }

            set
            {
                if (this._errorId != value)
                {
                    this._errorId = value;
                    this.RaisePropertyChanged(ErrorIdPropertyName, false);
                }
            }
        }

        /// <summary>
        /// gets or sets the in frequency runtime value
        /// </summary>
        [MonitorableValue(MonitoredItem.Program, AccessRight.Read, InFreqPropertyName, "INFREQ", TypeClass.BOOL)]
        public bool? InFreq
        {
            get
            {
                return this._inFreq;
            }

            set
            {
                if (this._inFreq != value)
                {
                    this._inFreq = value;
                    this.RaisePropertyChanged(InFreqPropertyName, false);
                }
            }
        }

        /// <summary>
        /// gets or sets the busy runtime value
        /// </summary>
        [MonitorableValue(MonitoredItem.Program, AccessRight.Read, BusyPropertyName, "BUSY", TypeClass.BOOL)]
        public bool? Busy
        {
            get
            {
                return this._busy;
            }

            set
            {
                if (this._busy != value)
                {
                    this._busy = value;
                    this.RaisePropertyChanged(BusyPropertyName, false);
                }
            }
        }

        /// <summary>
        /// gets or sets the Error runtime value
        /// </summary>
        [MonitorableValue(MonitoredItem.Program, AccessRight.Read, ErrorPropertyName, "ERROR", TypeClass.BOOL)]
        public bool? Error
        {
            get
            {
                return this._error;
            }

            set
            {
                if (this._error != value)
                {
                    this._error = value;
                    this.RaisePropertyChanged(ErrorPropertyName, false);
                }
            }
        }
        #endregion
        #endregion

        #region public methods 

        /// <summary>
        /// resets all the runtime values of this monitorable object2
        /// </summary>
        /// <param name="param">optional unused parameter that can be given by sub classes</param>
        public void ResetRuntimeValues(string param = null)
        {
            // Clears every monitored field of this instance. The parameter is passed on unchanged.
            MonitorableValueHelper.ResetMonitorableValues(this, param);
        }

        /// <summary>
        /// gets the runtime value with the given name if exists, returns null otherwise
        /// </summary>
        /// <param name="propertyName">the name of the runtime value</param>
        /// <param name="functionBlockExtension">The function block extension.</param>
        /// <returns>
        /// the runtime value
        /// </returns>
        public string GetRuntimeValue(string propertyName, out string functionBlockExtension)
        {
            // Returns null when no value with this name exists.
            return MonitorableValueHelper.GetMonitorableValue(this, propertyName, out functionBlockExtension);
        }

        /// <summary>
        /// Sets the deep clean.
        /// </summary>
        public override void SetDeepClean()
        {
            // The PTO settings object is the only child entity.
            this.SetClean();
            if (this._ptoObject != null)
            {
                this._ptoObject.SetDeepClean();
            }
        }

        /// <summary>
        /// is deep dirty
        /// </summary>
        /// <returns>true if deep dirty, false otherwise</returns>
        public override bool IsDeepDirty()
        {
            return this.Dirty || (this._ptoObject != null && this._ptoObject.IsDeepDirty());
        }

        /// <summary>
        /// determines whether this instance is local deep dirty.
        /// </summary>
        /// <returns>value indicating result of call</returns>
        public override bool IsLocalDeepDirty()
        {
            return this.LocalDirty || (this._ptoObject != null && this._ptoObject.IsLocalDeepDirty());
        }

        /// <summary>
        /// Sets the local clean.
        /// </summary>
        public override void SetLocalDeepClean()
        {
            this.SetLocalClean();
            if (this._ptoObject != null)
            {
                this._ptoObject.SetLocalDeepClean();
            }
        }

        /// <summary>
        /// load source
        /// </summary>
        /// <param name="source">source</param>
        public override void Load(BaseEntity source)
        {
            this.SpecificLoad(source);
        }

        /// <summary>
        /// Specific load
        /// </summary>
        /// <param name="source">source</param>
        private void SpecificLoad(BaseEntity source)
        {
            // A source of any other type is ignored, and nothing is loaded, not even base data.
            var sourcePtoPlcObject = source as PulseTrainOutput;
            if (sourcePtoPlcObject != null)
            {
                // The base data is loaded first and then the configuration. LoadConfiguration
                // raises change notifications, so this order affects the state that listeners see.
                base.Load(sourcePtoPlcObject);
                //// call specific load method to load specific properties
                this.LoadConfiguration(sourcePtoPlcObject);
            }
        }

        /// <summary>
        /// restores from metadatas (for instance after a revert)
        /// </summary>
        /// <param name="metadatas">the metadatas to restore from</param>
        public override void RestoreFromMetadatas(BasePlcObject metadatas)
        {
            this.SpecificLoad(metadatas);
        }

        /// <summary>
        /// is configuration by default
        /// </summary>
        /// <returns>true if configuration by default, false otherwise</returns>
        public override bool IsConfigurationByDefault()
        {
            // Only Type is considered here; all other fields are ignored.
            return this._type == PtoTypeEnum.NotConfigured;
        }

        /// <summary>
        /// is configuration by default level 1
        /// </summary>
        /// <returns>true if configuration by default level 1, false otherwise</returns>
        public override bool IsConfigurationByDefaultLevel1()
        {
            // This level requires Preset 0 and Adjustable false. Both differ from the constructor
            // defaults of 1 and true, so a newly built instance does not meet it.
            return this.IsConfigurationByDefault()
                && this._globalIndex == 0
                && this._timeBase == PtoTimeBaseEnum.OneSecond
                && this._preset == 0
                && !this._doubleWord
                && !this._adjustable
                && this._frequency == 0;
        }

        /// <summary>
        /// indicates if the preset value is valid
        /// </summary>
        /// <param name="preset">preset value of the PLS</param>
        /// <returns>true if the preset value is valid, false otherwise</returns>
        public bool IsValidPreset(ushort preset)
        {
            // Coefficient that scales every time-base limit; only PLS gets 2, so a PLS preset may
            // be twice the limit of other types. Example: at 10 ms a PLS accepts up to 200, any
            // other type up to 100.
            var presetCoef = 1u;
            if (this._type == PtoTypeEnum.PLS)
            {
                presetCoef = 2u;
            }

            // A time base not listed below falls through to true, so any preset is accepted for
            // it. Zero is always accepted because no lower bound is checked here.
            switch (this._timeBase)
            {
                case PtoTimeBaseEnum.OneSecond:
                    // At one second the limit is the coefficient itself, 2 for PLS and 1
                    // otherwise, rather than a multiple of MaxPresetForOneSec.
                    if (preset > presetCoef)
                    {
                        return false;
                    }

                    break;
                case PtoTimeBaseEnum.TenMilliSeconds:
                    if (preset > presetCoef * PulseTrainOutput.MaxPresetForTenMilliSec)
                    {
                        return false;
                    }

                    break;
                case PtoTimeBaseEnum.OneMilliSeconds:
                    if (preset > presetCoef * PulseTrainOutput.MaxPresetForOneMilliSec)
                    {
                        return false;
                    }

                    break;
                // Example: at 0.1 ms a PLS accepts up to 2 * 10000 = 20000, which still fits in
                // the ushort parameter; a non-PLS type accepts up to 10000.
                case PtoTimeBaseEnum.ZeroPointOneMilliSeconds:
                    if (preset > presetCoef * PulseTrainOutput.MaxPresetForOneTenthMilliSec)
                    {
                        return false;
                    }

                    break;
            }

            return true;
        }

        #region Monitoring

        /// <summary>
        /// the output is able to be monitored
        /// </summary>
        public bool CanBeMonitored
        {
            get
            {
                // PTO and NotConfigured have no monitored values. For NotConfigured,
                // FunctionBlockType is None and the pin lists are empty.
                return this.Type != PtoTypeEnum.NotConfigured
                    && this.Type != PtoTypeEnum.PTO;
            }
        }

        /// <summary>
        /// the output is not able to be monitored
        /// </summary>
        public bool IsConsideredAsConstant
        {
            get
            {
                return !this.CanBeMonitored;
            }
        }

        #endregion

        /// <summary>
        /// clones this instance
        /// </summary>
        /// <returns>a cloned instance of this instance</returns>
        public override object Clone()
        {
            // Initializers run in the written order, so UseDoubleWord is set while Type still has
            // its default NotConfigured value. A PWM source could therefore carry true, which
            // Type's setter then resets to false. RuntimePreset, PulsesNumberDouble,
            // RuntimeFrequency, ErrorId, InFreq, Busy, Error and DedicatedOutput are not copied.
            var result = new PulseTrainOutput
            {
                GlobalIndex = this.GlobalIndex,
                Address = this.Address,
                Adjustable = this.Adjustable,
                Comment = this.Comment,
                Current = this.Current,
                Done = this.Done,
                UseDoubleWord = this.UseDoubleWord,
                DutyCycle = this.DutyCycle,
                Index = this.Index,
                PulsesNumber = this.PulsesNumber,
                Preset = this.Preset,
                Symbol = this.Symbol,
                TimeBase = this.TimeBase,
                Type = this.Type,
                SignalFrequency = this.SignalFrequency
            };

            // The clone keeps the default PtoObject from the constructor when the source has none.
            // If Clone returns a different type, the 'as' cast gives null.
            if (this._ptoObject != null)
            {
                result.PtoObject = this._ptoObject.Clone() as PtoObject;
            }

            // Usages are copied one at a time through AddUsage, so the clone does not share the
            // source's collection.
            foreach (string usage in this.Usages.DeepCopy())
            {
                result.AddUsage(usage);
            }

            // The setters above mark the new instance dirty, so it is marked clean here to make a
            // fresh clone compare as unchanged.
            result.SetClean();

            return result;
        }

        #region IMonitorableFunctionBlock implementation
        /// <summary>
        /// the function block type
        /// </summary>
        public ProgramElementTypes FunctionBlockType
        {
            get
            {
                // PTO and NotConfigured both map to None.
                if (this._type == PtoTypeEnum.PLS)
                {
                    return ProgramElementTypes.Pulse;
                }

                if (this._type == PtoTypeEnum.PWM)
                {
                    return ProgramElementTypes.ModulationPulse;
                }

                if (this._type == PtoTypeEnum.FREQGEN)
                {
                    return ProgramElementTypes.FrequencyGenerator;
                }

                // The same value is returned for NotConfigured and PTO.
                return ProgramElementTypes.None;
            }
        }

        /// <summary>
        /// the function block inputs
        /// </summary>
        public IEnumerable<string> GetFunctionBlockInputs
        {
            get
            {
                if (this._type == PtoTypeEnum.PLS)
                {
                    // Each pin becomes "<Address>.<pin>" in upper case. Example: Address "%PLS0"
                    // with pin "IN" gives "%PLS0.IN". The result is a fresh list, so callers may
                    // change it.
                    return PulseInputs.Select(input => string.Format(CultureInfo.InvariantCulture, "{0}.{1}", this.Address, input).ToUpperInvariant()).ToList();
                }

                if (this._type == PtoTypeEnum.PWM)
                {
                    return PulseWidthModulationInputs
                        .Select(input => string.Format(CultureInfo.InvariantCulture, "{0}.{1}", this.Address, input).ToUpperInvariant()).ToList();
                }

                if (this._type == PtoTypeEnum.FREQGEN)
                {
                    return FrequencyGeneratorInputs
                        .Select(input => string.Format(CultureInfo.InvariantCulture, "{0}.{1}", this.Address, input).ToUpperInvariant()).ToList();
                }

                return new List<string>();
            }
        }

        /// <summary>
        /// the function block outputs
        /// </summary>
        public IEnumerable<string> GetFunctionBlockOutputs
        {
            get
            {
                if (this._type == PtoTypeEnum.PLS)
                {
                    return PulseOutputs.Select(input => string.Format(CultureInfo.InvariantCulture, "{0}.{1}", this.Address, input).ToUpperInvariant()).ToList();
                }

                if (this._type == PtoTypeEnum.PWM)
                {
                    return PulseWidthModulationOutputs
                        .Select(input => string.Format(CultureInfo.InvariantCulture, "{0}.{1}", this.Address, input).ToUpperInvariant()).ToList();
                }

                if (this._type == PtoTypeEnum.FREQGEN)
                {
                    return FrequencyGeneratorOutputs
                        .Select(input => string.Format(CultureInfo.InvariantCulture, "{0}.{1}", this.Address, input).ToUpperInvariant()).ToList();
                }

                return new List<string>();
            }
        }

        /// <summary>
        /// the function block extensions
        /// </summary>
        public IEnumerable<string> GetFunctionBlockExtensions
        {
            get
            {
                if (this._type == PtoTypeEnum.PLS)
                {
                    // Word extensions are listed before double-word ones. The time base and
                    // UseDoubleWord do not change this list.
                    return PulseExtensionsWord.Concat(PulseExtensionsDoubleWord).Select(input => string.Format(CultureInfo.InvariantCulture, "{0}.{1}", this.Address, input).ToUpperInvariant()).ToList();
                }

                if (this._type == PtoTypeEnum.PWM)
                {
                    return PulseWidthModulationExtensionsWord.Concat(PulseWidthModulationExtensionsDoubleWord)
                        .Select(input => string.Format(CultureInfo.InvariantCulture, "{0}.{1}", this.Address, input).ToUpperInvariant()).ToList();
                }

                if (this._type == PtoTypeEnum.FREQGEN)
                {
                    return FrequencyGeneratorExtensionsWord.Concat(FrequencyGeneratorExtensionsDoubleWord)
                        .Select(input => string.Format(CultureInfo.InvariantCulture, "{0}.{1}", this.Address, input).ToUpperInvariant()).ToList();
                }

                return new List<string>();
            }
        }

        /// <summary>
        /// the readable function block outputs
        /// </summary>
        public IEnumerable<string> GetFunctionBlockReadableOutputs
        {
            get
            {
                // Every output of this block can be read, so this is the same list as
                // GetFunctionBlockOutputs.
                return this.GetFunctionBlockOutputs;
            }
        }
        #endregion

        #region load fb configuration
        /// <summary>
        /// loads another FB's configuration
        /// </summary>
        /// <param name="functionBlock">the function block to load from</param>
        public void LoadConfiguration(BasePlcObject functionBlock)
        {
            var sourcePto = functionBlock as PulseTrainOutput;
            if (sourcePto != null)
            {
                this.GlobalIndex = sourcePto.GlobalIndex;
                // Type is copied before UseDoubleWord, so the PWM rule in the UseDoubleWord setter
                // is checked against the new type and not the old one. It is also copied before
                // Preset, although Preset itself is not validated.
                this.Type = sourcePto.Type;
                this.TimeBase = sourcePto.TimeBase;
                this.Preset = sourcePto.Preset;
                this.UseDoubleWord = sourcePto.UseDoubleWord;
                this.Adjustable = sourcePto.Adjustable;
                this.SignalFrequency = sourcePto.SignalFrequency;
                // Loads into the existing PtoObject instead of replacing the reference, so anyone
                // holding this instance's PtoObject sees the new data. This throws if either
                // PtoObject is null.
                this.PtoObject.Load(sourcePto.PtoObject);
            }
        }
        #endregion
        #endregion

        #region PLS & PWM extensions and assigned I/O

        /// <summary>
        /// the PLS inputs
        /// </summary>
        public static readonly List<string> PulseInputs = new List<string> { "IN", "R" };

        /// <summary>
        /// the PLS outputs
        /// </summary>
        public static readonly List<string> PulseOutputs = new List<string> { "Q", "D" };

        /// <summary>
        /// the PLS extensions on word
        /// </summary>
        public static readonly List<string> PulseExtensionsWord = new List<string> { "N", "P" };

        /// <summary>
        /// the PLS extensions on double word
        /// </summary>
        public static readonly List<string> PulseExtensionsDoubleWord = new List<string> { "ND" };

        /// <summary>
        /// the PWM inputs
        /// </summary>
        public static readonly List<string> PulseWidthModulationInputs = new List<string> { "IN" };

        /// <summary>
        /// the PWM outputs
        /// </summary>
        public static readonly List<string> PulseWidthModulationOutputs = new List<string>(0);

        /// <summary>
        /// the PWM extensions on word
        /// </summary>
        public static readonly List<string> PulseWidthModulationExtensionsWord = new List<string> { "R", "P" };

        /// <summary>
        /// the PWM extensions on double word
        /// </summary>
        public static readonly List<string> PulseWidthModulationExtensionsDoubleWord = new List<string>(0);

        /// <summary>
        /// the FrequencyGenerator inputs
        /// </summary>
        public static readonly List<string> FrequencyGeneratorInputs = new List<string> { "ENABLE", "SYNC" };

        /// <summary>
        /// the FrequencyGenerator outputs
        /// </summary>
        public static readonly List<string> FrequencyGeneratorOutputs = new List<string> { "INFREQ", "BUSY", "ERROR" };

        /// <summary>
        /// the FrequencyGenerator extensions on word
        /// </summary>
        public static readonly List<string> FrequencyGeneratorExtensionsWord = new List<string> { "FREQ", "ERRORID" };

        /// <summary>
        /// the FrequencyGenerator extensions on double word
        /// </summary>
        public static readonly List<string> FrequencyGeneratorExtensionsDoubleWord = new List<string>(0);
        #endregion
    }
}
