/*
 * Models a PLC high speed counter function block. It holds the counter's configuration (type,
 * preset, double-word mode, adjust flag and time window), three child collections (dedicated
 * inputs, reflex outputs and thresholds), and a set of nullable runtime values whose attributes
 * pair each property with an extension and a type class for monitoring through
 * MonitorableValueHelper. UpdateIoUsage first recomputes which dedicated inputs are activated from
 * Type and Index. It then claims or releases the matching CPU digital inputs and outputs under
 * this counter's Address. The dirty and clean methods recurse into all three collections. Clone
 * and LoadConfiguration both copy the configuration along with deep copies of the collections.
 * LoadConfiguration also copies some runtime values, which Clone leaves null.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Xml.Serialization;
using Microsoft.Practices.Prism;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper.Exceptions;
using JaldeMex.Automation.SoMachineBasic.LanguageModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    /// <summary>
    /// Represents a High Speed Counter function block.
    /// </summary>
    [Serializable]
    public class HighSpeedCounter : BasePlcObject, IMonitorableFunctionBlock, IDoubleWordFunctionBlock, IConfigurableObject, IOtherFunctionBlock, ICopyableFunctionBlock
    {
        #region Fields

        /// <summary>
        /// Max value for a word.
        /// </summary>
        public const uint MaxValueForWord = 65535;

        /// <summary>
        /// Max value for a double word.
        /// </summary>
        public const uint MaxValueForDoubleWord = 4294967295;

        /// <summary>
        /// Max value for a xint double word.
        /// </summary>
        public const uint MaxValueForXintuDoubleWord = 2147483647;

        /// <summary>
        /// Max time base value.
        /// </summary>
        public const ushort TimeBaseMaxValue = 1000;

        /// <summary>
        /// Min time base value.
        /// </summary>
        public const ushort TimeBaseMinValue = 100;

        /// <summary>
        /// The HSC input names.
        /// </summary>
        public static readonly List<string> HighSpeedCounterInputs = new List<string> { "IN", "S" };

        /// <summary>
        /// The HSC output names.
        /// </summary>
        public static readonly List<string> HighSpeedCounterOutputs = new List<string> { "F", "U", "TH0", "TH1" };

        /// <summary>
        /// The HSC word extensions.
        /// </summary>
        public static readonly List<string> HighSpeedCounterExtensionsWord = new List<string> { "V", "P", "C", "S0", "S1", "T", "R" };

        /// <summary>
        /// The HSC double word extensions.
        /// </summary>
        public static readonly List<string> HighSpeedCounterExtensionsDoubleWord = new List<string> { "VD", "PD", "CD", "S0D", "S1D" };

        /// <summary>
        /// Names passed to RaisePropertyChanged by the runtime property setters below. Each string
        /// equals the name of the property whose setter raises it, so renaming a property without
        /// its constant leaves listeners waiting on a name that is never raised.
        /// </summary>
        private const string RuntimePresetPropertyName = "RuntimePreset";
        private const string RuntimePresetDoublePropertyName = "RuntimePresetDouble";
        private const string RuntimeThresholdS0PropertyName = "RuntimeThresholdS0";
        private const string RuntimeThresholdS0DoublePropertyName = "RuntimeThresholdS0Double";
        private const string RuntimeThresholdS1PropertyName = "RuntimeThresholdS1";
        private const string RuntimeThresholdS1DoublePropertyName = "RuntimeThresholdS1Double";
        private const string CountDirectionPropertyName = "CountDirection";
        private const string ValuePropertyName = "Value";
        private const string ValueDoublePropertyName = "ValueDouble";
        private const string FrequencyMeterValidityPropertyName = "FrequencyMeterValidity";
        private const string Th0PropertyName = "Th0";
        private const string Th1PropertyName = "Th1";
        private const string OverflowPropertyName = "Overflow";
        private const string CapturePropertyName = "Capture";
        private const string CaptureDoublePropertyName = "CaptureDouble";
        private const string TimeBasePropertyName = "TimeBase";
        private const string Reflex0PropertyName = "Reflex0";
        private const string Reflex1PropertyName = "Reflex1";

        /// <summary>
        /// Created once in the parameterless constructor and never replaced. The counted
        /// constructor, Clone and LoadConfiguration all fill these same instances, so anything
        /// holding a reference to a collection keeps seeing its current content.
        /// </summary>
        private readonly ObservableCollection<DedicatedInput> _dedicatedInputs;
        private readonly ObservableCollection<ReflexOutput> _reflexOutputs;
        private readonly ObservableCollection<Threshold> _thresholds;
        /// <summary>
        /// Configuration state behind Type, Preset, UseDoubleWord, Adjustable and TimeWindow.
        /// Unlike the runtime fields below, these carry no monitoring attributes.
        /// </summary>
        private HscTypeEnum _type;
        private uint _preset;
        private bool _doubleWord;
        private bool _adjustable;
        private HscTimeWindowEnum _timeWindow;

        /// <summary>
        /// Each runtime backing field carries a MonitorableField attribute whose name, extension,
        /// access right and type class repeat those of the MonitorableValue attribute on its
        /// property, so the two must be edited together. WORD entries use ushort and DWORD entries
        /// use uint, all nullable.
        /// </summary>
        [MonitorableField(MonitoredItem.Program, AccessRight.ReadWrite, "Th0", "TH0", TypeClass.BOOL)]
        private bool? _th0;

        [MonitorableField(MonitoredItem.Program, AccessRight.ReadWrite, "Th1", "TH1", TypeClass.BOOL)]
        private bool? _th1;

        /// <summary>
        /// CountDirection, Overflow, Capture and CaptureDouble are the only entries marked Read;
        /// every other runtime field here is ReadWrite.
        /// </summary>
        [MonitorableField(MonitoredItem.Program, AccessRight.Read, "CountDirection", "U", TypeClass.BOOL)]
        private bool? _countDirection;

        [MonitorableField(MonitoredItem.Program, AccessRight.Read, "Overflow", "F", TypeClass.BOOL)]
        private bool? _overflow;

        /// <summary>
        /// Capture and CaptureDouble follow the same pairing as the other word/double-word values:
        /// extension C for the WORD form and CD for the DWORD form, as listed in the two extension
        /// lists above.
        /// </summary>
        [MonitorableField(MonitoredItem.Program, AccessRight.Read, "Capture", "C", TypeClass.WORD)]
        private ushort? _capture;

        [MonitorableField(MonitoredItem.Program, AccessRight.Read, "CaptureDouble", "CD", TypeClass.DWORD)]
        private uint? _captureDouble;

        [MonitorableField(MonitoredItem.Program, AccessRight.ReadWrite, "TimeBase", "T", TypeClass.WORD)]
        private ushort? _timeBase;

        /// <summary>
        /// Reflex0 maps to extension R and Reflex1 to S; these two are the extras that
        /// GetFunctionBlockReadableOutputs appends after the four outputs.
        /// </summary>
        [MonitorableField(MonitoredItem.Program, AccessRight.ReadWrite, "Reflex0", "R", TypeClass.BOOL)]
        private bool? _reflex0;

        [MonitorableField(MonitoredItem.Program, AccessRight.ReadWrite, "Reflex1", "S", TypeClass.BOOL)]
        private bool? _reflex1;

        /// <summary>
        /// Value through RuntimeThresholdS1Double come in pairs. A WORD field has a short extension
        /// (V, P, S0, S1), and its DWORD partner has the same extension followed by D (VD, PD, S0D,
        /// S1D).
        /// </summary>
        [MonitorableField(MonitoredItem.Program, AccessRight.ReadWrite, "Value", "V", TypeClass.WORD)]
        private ushort? _value;

        [MonitorableField(MonitoredItem.Program, AccessRight.ReadWrite, "ValueDouble", "VD", TypeClass.DWORD)]
        private uint? _valueDouble;

        [MonitorableField(MonitoredItem.Program, AccessRight.ReadWrite, "RuntimePreset", "P", TypeClass.WORD)]
        private ushort? _runtimePreset;

        [MonitorableField(MonitoredItem.Program, AccessRight.ReadWrite, "RuntimePresetDouble", "PD", TypeClass.DWORD)]
        private uint? _runtimePresetDouble;

        [MonitorableField(MonitoredItem.Program, AccessRight.ReadWrite, "RuntimeThresholdS0", "S0", TypeClass.WORD)]
        private ushort? _runtimeThresholdS0;

        [MonitorableField(MonitoredItem.Program, AccessRight.ReadWrite, "RuntimeThresholdS0Double", "S0D", TypeClass.DWORD)]
        private uint? _runtimeThresholdS0Double;

        [MonitorableField(MonitoredItem.Program, AccessRight.ReadWrite, "RuntimeThresholdS1", "S1", TypeClass.WORD)]
        private ushort? _runtimeThresholdS1;

        [MonitorableField(MonitoredItem.Program, AccessRight.ReadWrite, "RuntimeThresholdS1Double", "S1D", TypeClass.DWORD)]
        private uint? _runtimeThresholdS1Double;

        #endregion

        #region Properties

        /// <summary>
        /// The HSC type.
        /// </summary>
        [DefaultValue(HscTypeEnum.NotConfigured)]
        public HscTypeEnum Type
        {
            get
            {
                return _type;
            }
            set
            {
                // Unchanged values are skipped, so notifications fire only on a real change.
                // IsConfigured is raised as well because its getter is computed from _type and has
                // no setter of its own.
                if (_type != value)
                {
                    _type = value;
                    RaisePropertyChanged("Type");
                    RaisePropertyChanged("IsConfigured");
                }
            }
        }

        /// <summary>
        /// Indicates if the HSC is configured.
        /// </summary>
        [XmlIgnore]
        public bool IsConfigured
        {
            get
            {
                // True for every type except NotConfigured. XmlIgnore keeps this derived value out
                // of serialization, since Type already carries the information.
                return (_type != HscTypeEnum.NotConfigured);
            }
        }

        /// <summary>
        /// The HSC preset value.
        /// </summary>
        public uint Preset
        {
            get
            {
                return _preset;
            }
            set
            {
                // Accepts any uint regardless of UseDoubleWord; the MaxValueForWord and
                // MaxValueForDoubleWord limits declared above are not applied in this setter.
                if (_preset != value)
                {
                    _preset = value;
                    RaisePropertyChanged("Preset");
                }
            }
        }

        /// <summary>
        /// Enables to use the double word mode.
        /// </summary>
        [DefaultValue(false)]
        public bool UseDoubleWord
        {
            get
            {
                return _doubleWord;
            }
            set
            {
                // Switching the mode changes only this flag and raises its notification. The word
                // and double-word runtime values keep whatever they held.
                if (_doubleWord != value)
                {
                    _doubleWord = value;
                    RaisePropertyChanged("UseDoubleWord");
                }
            }
        }

        /// <summary>
        /// Indicates if the adjust option is enabled.
        /// </summary>
        [DefaultValue(true)]
        public bool Adjustable
        {
            get
            {
                return _adjustable;
            }
            set
            {
                // The default of true comes from the constructor and agrees with the DefaultValue
                // attribute above.
                if (_adjustable != value)
                {
                    _adjustable = value;
                    RaisePropertyChanged("Adjustable");
                }
            }
        }

        /// <summary>
        /// The HSC time window.
        /// </summary>
        public HscTimeWindowEnum TimeWindow
        {
            get
            {
                return _timeWindow;
            }
            set
            {
                if (_timeWindow != value)
                {
                    _timeWindow = value;
                    RaisePropertyChanged("TimeWindow");
                }
            }
        }

        /// <summary>
        /// The dedicated input list.
        /// </summary>
        public ObservableCollection<DedicatedInput> DedicatedInputs
        {
            get
            {
                // Exposed through getters only. Callers change the contents, and the collection
                // reference stays the one created in the constructor.
                return _dedicatedInputs;
            }
        }

        /// <summary>
        /// The reflex output list.
        /// </summary>
        public ObservableCollection<ReflexOutput> ReflexOutputs
        {
            get
            {
                return _reflexOutputs;
            }
        }

        /// <summary>
        /// The threshold list.
        /// </summary>
        public ObservableCollection<Threshold> Thresholds
        {
            get
            {
                return _thresholds;
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new instance of <see cref="HighSpeedCounter"/>.
        /// </summary>
        public HighSpeedCounter() : base()
        {
            // All three collections start empty here. Clone builds its copy through this
            // constructor and then adds deep copies, so adding default entries here would
            // duplicate entries in every clone.
            _dedicatedInputs = new ObservableCollection<DedicatedInput>();
            _reflexOutputs = new ObservableCollection<ReflexOutput>();
            _thresholds = new ObservableCollection<Threshold>();
            // These values match the DefaultValue attributes on Type and Adjustable. XmlSerializer
            // omits a member whose value equals its DefaultValue, so on reading back such an
            // object the value comes from here; the two must stay in agreement.
            _type = HscTypeEnum.NotConfigured;
            _adjustable = true;
            // TimeWindow has no DefaultValue attribute; OneSecond is simply the starting value for
            // new instances.
            _timeWindow = HscTimeWindowEnum.OneSecond;
        }

        /// <summary>
        /// Creates a new instance of <see cref="HighSpeedCounter"/>
        /// </summary>
        /// <param name="hscReflexOutputNumber">The HSC reflex output number.</param>
        public HighSpeedCounter(int hscReflexOutputNumber) : this()
        {
            // Creates four dedicated inputs with indexes 0 to 3. These are exactly the entry
            // indexes UpdateDedicatedInput can activate and the offsets j that UpdateIoUsage adds
            // to the input bit number.
            for (uint i = 0; i < 4; i++)
            {
                _dedicatedInputs.Add(new DedicatedInput { Index = i });
            }

            // The uint/int comparison is done as long, so a count of zero or a negative count adds
            // no reflex outputs. Otherwise the indexes run from 0 to count minus one.
            for (uint i = 0; i < hscReflexOutputNumber; i++)
            {
                _reflexOutputs.Add(new JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.ReflexOutput { Index = i });
            }

            // Two thresholds are always added, independent of the reflex output count passed in.
            _thresholds.Add(new Threshold(0, 1));
            _thresholds.Add(new Threshold(1, 2));
        }

        #endregion

        #region Runtime properties

        /// <summary>
        /// The accumulate runtime preset value.
        /// </summary>
        [MonitorableValue(MonitoredItem.Program, AccessRight.ReadWrite, "RuntimePreset", "P", TypeClass.WORD)]
        public ushort? RuntimePreset
        {
            get
            {
                return _runtimePreset;
            }
            // The lifted != on nullables treats null to null as equal and raises nothing, while
            // null to 0 or 0 to null counts as a change. Every runtime setter below follows this
            // same pattern.
            set
            {
                if (_runtimePreset != value)
                {
                    _runtimePreset = value;
                    // Runtime setters pass false as a second argument to RaisePropertyChanged,
                    // unlike the one-argument calls used by the configuration setters above.
                    RaisePropertyChanged(RuntimePresetPropertyName, false);
                }
            }
        }

        /// <summary>
        /// The accumulate runtime preset value.
        /// </summary>
        [MonitorableValue(MonitoredItem.Program, AccessRight.ReadWrite, "RuntimePresetDouble", "PD", TypeClass.DWORD)]
        public uint? RuntimePresetDouble
        {
            get
            {
                return _runtimePresetDouble;
            }
            set
            {
                if (_runtimePresetDouble != value)
                {
                    _runtimePresetDouble = value;
                    RaisePropertyChanged(RuntimePresetDoublePropertyName, false);
                }
            }
        }

        /// <summary>
        /// The accumulate runtime threshold S0 value.
        /// </summary>
        [MonitorableValue(MonitoredItem.Program, AccessRight.ReadWrite, "RuntimeThresholdS0", "S0", TypeClass.WORD)]
        public ushort? RuntimeThresholdS0
        {
            get
            {
                return _runtimeThresholdS0;
            }
            set
            {
                if (_runtimeThresholdS0 != value)
                {
                    _runtimeThresholdS0 = value;
                    RaisePropertyChanged(RuntimeThresholdS0PropertyName, false);
                }
            }
        }

        /// <summary>
        /// The accumulate runtime threshold S0 value.
        /// </summary>
        [MonitorableValue(MonitoredItem.Program, AccessRight.ReadWrite, "RuntimeThresholdS0Double", "S0D", TypeClass.DWORD)]
        public uint? RuntimeThresholdS0Double
        {
            get
            {
                return _runtimeThresholdS0Double;
            }
            set
            {
                if (_runtimeThresholdS0Double != value)
                {
                    _runtimeThresholdS0Double = value;
                    RaisePropertyChanged(RuntimeThresholdS0DoublePropertyName, false);
                }
            }
        }

        /// <summary>
        /// The accumulate runtime threshold S1 value.
        /// </summary>
        [MonitorableValue(MonitoredItem.Program, AccessRight.ReadWrite, "RuntimeThresholdS1", "S1", TypeClass.WORD)]
        public ushort? RuntimeThresholdS1
        {
            get
            {
                return _runtimeThresholdS1;
            }
            set
            {
                if (_runtimeThresholdS1 != value)
                {
                    _runtimeThresholdS1 = value;
                    RaisePropertyChanged(RuntimeThresholdS1PropertyName, false);
                }
            }
        }

        /// <summary>
        /// The accumulate runtime threshold S1 value.
        /// </summary>
        [MonitorableValue(MonitoredItem.Program, AccessRight.ReadWrite, "RuntimeThresholdS1Double", "S1D", TypeClass.DWORD)]
        public uint? RuntimeThresholdS1Double
        {
            get
            {
                return _runtimeThresholdS1Double;
            }
            set
            {
                if (_runtimeThresholdS1Double != value)
                {
                    _runtimeThresholdS1Double = value;
                    RaisePropertyChanged(RuntimeThresholdS1DoublePropertyName, false);
                }
            }
        }

        /// <summary>
        /// The count direction.
        /// </summary>
        [MonitorableValue(MonitoredItem.Program, AccessRight.Read, "CountDirection", "U", TypeClass.BOOL)]
        public bool? CountDirection
        {
            get
            {
                return _countDirection;
            }
            // The Read access right exists only in the attribute. The C# setter itself is public
            // and stores any value, including null.
            set
            {
                if (_countDirection != value)
                {
                    _countDirection = value;
                    RaisePropertyChanged(CountDirectionPropertyName, false);
                }
            }
        }

        /// <summary>
        /// The HSC counting value.
        /// </summary>
        [MonitorableValue(MonitoredItem.Program, AccessRight.ReadWrite, "Value", "V", TypeClass.WORD)]
        public ushort? Value
        {
            get
            {
                return _value;
            }
            set
            {
                if (_value != value)
                {
                    _value = value;
                    RaisePropertyChanged(ValuePropertyName, false);
                }
            }
        }

        /// <summary>
        /// The HSC counting value.
        /// </summary>
        [MonitorableValue(MonitoredItem.Program, AccessRight.ReadWrite, "ValueDouble", "VD", TypeClass.DWORD)]
        public uint? ValueDouble
        {
            get
            {
                return _valueDouble;
            }
            set
            {
                if (_valueDouble != value)
                {
                    _valueDouble = value;
                    RaisePropertyChanged(ValueDoublePropertyName, false);
                }
            }
        }

        /// <summary>
        /// The TH0 (Threshold 0) value.
        /// </summary>
        [MonitorableValue(MonitoredItem.Program, AccessRight.ReadWrite, "Th0", "TH0", TypeClass.BOOL)]
        public bool? Th0
        {
            get
            {
                return _th0;
            }
            set
            {
                if (_th0 != value)
                {
                    _th0 = value;
                    RaisePropertyChanged(Th0PropertyName, false);
                }
            }
        }

        /// <summary>
        /// The TH1(Threshold 1) value.
        /// </summary>
        [MonitorableValue(MonitoredItem.Program, AccessRight.ReadWrite, "Th1", "TH1", TypeClass.BOOL)]
        public bool? Th1
        {
            get
            {
                return _th1;
            }
            set
            {
                if (_th1 != value)
                {
                    _th1 = value;
                    RaisePropertyChanged(Th1PropertyName, false);
                }
            }
        }

        /// <summary>
        /// The overflow flag.
        /// </summary>
        [MonitorableValue(MonitoredItem.Program, AccessRight.Read, "Overflow", "F", TypeClass.BOOL)]
        public bool? Overflow
        {
            get
            {
                return _overflow;
            }
            set
            {
                if (_overflow != value)
                {
                    _overflow = value;
                    RaisePropertyChanged(OverflowPropertyName, false);
                }
            }
        }

        /// <summary>
        /// The captured counting value.
        /// </summary>
        [MonitorableValue(MonitoredItem.Program, AccessRight.Read, "Capture", "C", TypeClass.WORD)]
        public ushort? Capture
        {
            get
            {
                return _capture;
            }
            set
            {
                if (_capture != value)
                {
                    _capture = value;
                    RaisePropertyChanged(CapturePropertyName, false);
                }
            }
        }

        /// <summary>
        /// The captured counting value.
        /// </summary>
        [MonitorableValue(MonitoredItem.Program, AccessRight.Read, "CaptureDouble", "CD", TypeClass.DWORD)]
        public uint? CaptureDouble
        {
            get
            {
                return _captureDouble;
            }
            set
            {
                if (_captureDouble != value)
                {
                    _captureDouble = value;
                    RaisePropertyChanged(CaptureDoublePropertyName, false);
                }
            }
        }

        /// <summary>
        /// The time base value
        /// </summary>
        [MonitorableValue(MonitoredItem.Program, AccessRight.ReadWrite, "TimeBase", "T", TypeClass.WORD)]
        public ushort? TimeBase
        {
            get
            {
                return _timeBase;
            }
            // TimeBaseMinValue and TimeBaseMaxValue (100 and 1000) are not checked in this setter;
            // any ushort or null is stored as given.
            set
            {
                if (_timeBase != value)
                {
                    _timeBase = value;
                    RaisePropertyChanged(TimeBasePropertyName, false);
                }
            }
        }

        /// <summary>
        /// The reflex 0 value. 
        /// </summary>
        [MonitorableValue(MonitoredItem.Program, AccessRight.ReadWrite, "Reflex0", "R", TypeClass.BOOL)]
        public bool? Reflex0
        {
            get
            {
                return _reflex0;
            }

            set
            {
                if (_reflex0 != value)
                {
                    _reflex0 = value;
                    RaisePropertyChanged(Reflex0PropertyName, false);
                }
            }
        }

        /// <summary>
        /// The reflex 1 value. 
        /// </summary>
        [MonitorableValue(MonitoredItem.Program, AccessRight.ReadWrite, "Reflex1", "S", TypeClass.BOOL)]
        public bool? Reflex1
        {
            get
            {
                return _reflex1;
            }

            set
            {
                if (_reflex1 != value)
                {
                    _reflex1 = value;
                    RaisePropertyChanged(Reflex1PropertyName, false);
                }
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Resets the runtime properties values.
        /// </summary>
        /// <param name="param">No parameter needed.</param>
        public void ResetRuntimeValues(string param = null)
        {
            // Delegates to MonitorableValueHelper with this instance. param is forwarded unchanged
            // and defaults to null.
            MonitorableValueHelper.ResetMonitorableValues(this, param);
        }

        /// <summary>
        /// Gets a runtime property value.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        /// <param name="functionBlockExtension">Returns the function block extension</param>
        /// <returns>the attribute string</returns>
        public string GetRuntimeValue(string propertyName, out string functionBlockExtension)
        {
            // Also delegates with this instance. propertyName is expected to be one of the runtime
            // property names, such as ValueDouble, whose MonitorableValue attribute pairs it with
            // the extension VD.
            return MonitorableValueHelper.GetMonitorableValue(this, propertyName, out functionBlockExtension);
        }

        /// <summary>
        /// Updates IO usage.
        /// </summary>
        /// <param name="plc">The PLC.</param>
        public void UpdateIoUsage(PlcEntity plc)
        {
            // Must run first, so the Activated flags read in the loop below reflect the current
            // Type and Index rather than a previous configuration.
            UpdateDedicatedInput();

            var globalModuleIndex = ModuleIndexHelper.GetModuleIndexForAHighSpeedCounterAddress(Address, plc);
            for (var j = 0; j < _dedicatedInputs.Count; j++)
            {
                // The bit is 4 * (Index % 2) + j. For Index 1 with entry j = 2 this gives 4 + 2 =
                // 6, so %I<module>.6. Indexes 0 and 2 use bits 0 to 3, and indexes 1 and 3 use
                // bits 4 to 7.
                var inputAddress = String.Format(CultureInfo.InvariantCulture, "%I{0}.{1}", globalModuleIndex, 4 * (Index % 2) + j);
                // An address with no matching CPU digital input is skipped without error.
                var input = plc.Cpu.DigitalInputs.FirstOrDefault(digitalInput => digitalInput.Address == inputAddress);
                if (input != null)
                {
                    // This counter's usage is removed before the check. An input whose entry is no
                    // longer activated, or any input once Type becomes NotConfigured, is therefore
                    // released on the next call, and an active one is claimed afresh.
                    input.RemoveUsage(Address);
                    if (Type != HscTypeEnum.NotConfigured && _dedicatedInputs[j].Activated)
                    {
                        input.AddUsage(Address);
                        // A claimed input has its filtering forced to no filter. If any of its
                        // usage texts contains the filtering usage resource string, the usage
                        // equal to that string is removed.
                        input.Filtering = Filterings.FilteringsNoFilter;

                        if (input.Usages.Any(u => u.Contains(JaldeMex.Automation.SoMachineBasic.Common.CommonResources.LocalizationResources.FilteringUsage)))
                        {
                            input.RemoveUsage(JaldeMex.Automation.SoMachineBasic.Common.CommonResources.LocalizationResources.FilteringUsage);
                        }
                    }
                }
            }

            foreach (var reflexOutput in _reflexOutputs)
            {
                // Outputs use the reflex output's MappingIndex as the bit, not its Index. For
                // example, MappingIndex 3 with module index 0 gives %Q0.3.
                var outputAddress = String.Format(CultureInfo.InvariantCulture, "%Q{0}.{1}", globalModuleIndex, reflexOutput.MappingIndex);
                var output = plc.Cpu.DigitalOutputs.FirstOrDefault(digitalOutput => digitalOutput.Address == outputAddress);
                if (output != null)
                {
                    // Same release-then-claim pattern as the inputs, with no filtering change for
                    // outputs.
                    output.RemoveUsage(Address);
                    if (Type != HscTypeEnum.NotConfigured && reflexOutput.Activated)
                    {
                        output.AddUsage(Address);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the list of dedicated input indexes this counter needs from Type and Index, then
        /// sets every entry's Activated flag from that list. A frequency meter takes entry 0 for
        /// Index 0 and entry 2 for Index 1. The four counter/down-counter types take 0,1 or 2,3.
        /// Any other Index with those types yields an empty list.
        /// </summary>
        private void UpdateDedicatedInput()
        {
            var activatedInputs = new List<uint>();
            switch (_type)
            {
                case HscTypeEnum.FrequencyMeter:
                    if (this.Index == 0)
                    {
                        activatedInputs.AddRange(new List<uint> { 0, });
                    }
                    else if (this.Index == 1)
                    {
                        activatedInputs.AddRange(new List<uint> { 2, });
                    }
                    break;
                case HscTypeEnum.CounterOrDownCounter:
                case HscTypeEnum.CounterOrDownCounterBiPhasesX1:
                case HscTypeEnum.CounterOrDownCounterBiPhasesX2:
                case HscTypeEnum.CounterOrDownCounterBiPhasesX4:
                    if (this.Index == 0)
                    {
                        activatedInputs.AddRange(new List<uint> { 0, 1, });
                    }
                    else if (this.Index == 1)
                    {
                        activatedInputs.AddRange(new List<uint> { 2, 3, });
                    }
                    break;
                // A simple counter maps Index 0, 1, 2 and 3 to entries 0, 2, 1 and 3. Traced
                // through UpdateIoUsage, Index 2 activates entry 1, giving bit 4 * (2 % 2) + 1 =
                // 1.
                case HscTypeEnum.SimpleCounter:
                    if (this.Index == 0)
                    {
                        activatedInputs.AddRange(new List<uint> { 0, });
                    }
                    else if (this.Index == 1)
                    {
                        activatedInputs.AddRange(new List<uint> { 2, });
                    }
                    // This if chain is separate from the one above. Because Index holds a single
                    // value, at most one branch of either chain adds an entry.
                    if (this.Index == 2)
                    {
                        activatedInputs.AddRange(new List<uint> { 1, });
                    }
                    else if (this.Index == 3)
                    {
                        activatedInputs.AddRange(new List<uint> { 3, });
                    }
                    break;
                // NotConfigured and any type not listed land here. The list stays empty, so every
                // dedicated input is deactivated.
                default:
                    break;
            }
            foreach (var entry in _dedicatedInputs)
            {
                // Activation follows the current type: an input the type no longer needs is
                // deactivated, and an unconfigured type activates nothing.
                entry.Activated = activatedInputs.Contains(entry.Index);
            }
        }
        #endregion

        #region Overriden methods

        /// <summary>
        /// Becomes clean instance.
        /// </summary>
        public override void SetDeepClean()
        {
            // Clears this object's own flag first, then every child in all three collections.
            // ToArray iterates a snapshot of each collection rather than the live collection.
            SetClean();
            foreach (var entity in Thresholds.ToArray())
            {
                entity.SetDeepClean();
            }

            foreach (var entity in ReflexOutputs.ToArray())
            {
                entity.SetDeepClean();
            }

            foreach (var entity in DedicatedInputs.ToArray())
            {
                entity.SetDeepClean();
            }
        }

        /// <summary>
        /// Indicates if HSC is dirty.
        /// </summary>
        /// <returns>true if is dirty</returns>
        public override bool IsDeepDirty()
        {
            // Short-circuits: the first dirty flag found, whether this object's or any child's,
            // ends the check with true.
            return this.Dirty || Thresholds.Any(a => a.IsDeepDirty())
                || ReflexOutputs.Any(a => a.IsDeepDirty())
                || DedicatedInputs.Any(a => a.IsDeepDirty());
        }

        /// <summary>
        /// Indicates if HSC is Local dirty.
        /// </summary>
        /// <returns>true if is local dirty</returns>
        public override bool IsLocalDeepDirty()
        {
            // Same traversal as IsDeepDirty, but it reads the local flags of this object and its
            // children.
            return this.LocalDirty || Thresholds.Any(a => a.IsLocalDeepDirty())
                || ReflexOutputs.Any(a => a.IsLocalDeepDirty())
                || DedicatedInputs.Any(a => a.IsLocalDeepDirty());
        }

        /// <summary>
        /// Becomes localclean instance.
        /// </summary>
        public override void SetLocalDeepClean()
        {
            // Mirrors SetDeepClean for the local flags, iterating the collections directly instead
            // of through snapshots.
            this.SetLocalClean();
            foreach (var threshold in this.Thresholds)
            {
                threshold.SetLocalDeepClean();
            }

            foreach (var threshold in this.ReflexOutputs)
            {
                threshold.SetLocalDeepClean();
            }

            foreach (var threshold in this.DedicatedInputs)
            {
                threshold.SetLocalDeepClean();
            }
        }

        /// <summary>
        /// Loads the specified source.
        /// </summary>
        /// <param name="source">The source.</param>
        public override void Load(BaseEntity source)
        {
            // Routes through SpecificLoad, the same path RestoreFromMetadatas takes.
            this.SpecificLoad(source);
        }

        private void SpecificLoad(BaseEntity source)
        {
            // A source that is null or not a HighSpeedCounter is ignored entirely; base.Load is
            // not called for it either.
            var entityToLoad = source as HighSpeedCounter;
            if (entityToLoad != null)
            {
                // The base state loads before the counter-specific configuration and runtime
                // values are copied.
                base.Load(entityToLoad);
                this.LoadConfiguration(entityToLoad);
            }
        }

        /// <summary>
        /// Fills a function block from its metadata.
        /// </summary>
        /// <param name="metadatas">The metadatas.</param>
        public override void RestoreFromMetadatas(BasePlcObject metadatas)
        {
            SpecificLoad(metadatas);
        }

        /// <summary>
        /// Determines whether the current configuration is the default configuration.
        /// </summary>
        /// <returns><c>true</c> if the configuration is set to default; otherwise, <c>false</c>. </returns>
        public override bool IsConfigurationByDefault()
        {
            // Only Type decides the result. Any configured type counts as non-default, whatever
            // the preset, flags or collections hold.
            return Type.Equals(HscTypeEnum.NotConfigured);
        }


        /// <summary>
        /// All parameters of the current FB have a value which is the one by default at level 1. Used to determine whether the FB 
        /// configuration is the one by default at level 1.
        /// </summary>
        /// <returns><c>true</c> if the configuration is set to default at level 1; otherwise, <c>false</c>.</returns>
        public override bool IsConfigurationByDefaultLevel1()
        {
            // Returns false for every instance without inspecting any parameter.
            return false;
        }

        /// <summary>
        /// Clone this object
        /// </summary>
        /// <returns>The cloned object</returns>
        public override object Clone()
        {
            // The initializer goes through the public setters, so each assignment can raise change
            // notifications on the new object. Runtime values are not copied, so every one of them
            // starts null on the clone.
            var functionBlock = new HighSpeedCounter
                                    {
                                        Address = Address,
                                        Adjustable = Adjustable,
                                        Comment = Comment,
                                        UseDoubleWord = UseDoubleWord,
                                        Index = Index,
                                        Preset = Preset,
                                        Symbol = Symbol,
                                        TimeWindow = TimeWindow,
                                        Type = Type,
                                    };

            // The parameterless constructor left the collections empty, so only these deep copies
            // end up in them.
            foreach (var input in DeepCopyHelper.DeepCopy<DedicatedInput>(_dedicatedInputs))
            {
                functionBlock.DedicatedInputs.Add(input);
            }

            foreach (var output in DeepCopyHelper.DeepCopy<ReflexOutput>(_reflexOutputs))
            {
                functionBlock.ReflexOutputs.Add(output);
            }

            foreach (var threshold in DeepCopyHelper.DeepCopy<Threshold>(_thresholds))
            {
                functionBlock.Thresholds.Add(threshold);
            }

            // Called after every setter and collection addition, so the clone reports clean no
            // matter what those steps flagged.
            functionBlock.SetClean();
            return functionBlock;
        }

        /// <summary>
        /// Gets the type of the function block.
        /// </summary>
        /// <value>
        /// The type of the function block.
        /// </value>
        public ProgramElementTypes FunctionBlockType
        {
            get { return ProgramElementTypes.HighSpeedCounter; }
        }

        /// <summary>
        /// Gets the function block inputs.
        /// </summary>
        /// <value>
        /// The function block inputs.
        /// </value>
        public IEnumerable<string> GetFunctionBlockInputs
        {
            // Each name is the address, a dot and the input, upper-cased as a whole. For example,
            // an address "hsc0" yields "HSC0.IN" and "HSC0.S".
            get { return HighSpeedCounterInputs.Select(input => String.Format(CultureInfo.InvariantCulture, "{0}.{1}", this.Address, input).ToUpperInvariant()).ToList(); }
        }

        /// <summary>
        /// Gets the function block outputs.
        /// </summary>
        /// <value>
        /// The function block outputs.
        /// </value>
        public IEnumerable<string> GetFunctionBlockOutputs
        {
            // Builds four entries, for F, U, TH0 and TH1, in the same address-dot-name upper-case
            // form as the inputs.
            get { return HighSpeedCounterOutputs.Select(output => String.Format(CultureInfo.InvariantCulture, "{0}.{1}", this.Address, output).ToUpperInvariant()).ToList(); }
        }

        /// <summary>
        /// Gets the function block extensions.
        /// </summary>
        /// <value>
        /// The function block extensions.
        /// </value>
        public IEnumerable<string> GetFunctionBlockExtensions
        {
            // Builds twelve entries: the seven word extensions first, then the five double-word
            // extensions, each prefixed with the address and upper-cased.
            get { return HighSpeedCounterExtensionsWord.Concat(HighSpeedCounterExtensionsDoubleWord).Select(parameter => String.Format(CultureInfo.InvariantCulture, "{0}.{1}", this.Address, parameter).ToUpperInvariant()).ToList(); }
        }

        /// <summary>
        /// Gets the function block readable outputs.
        /// </summary>
        /// <value>
        /// The function block readable outputs.
        /// </value>
        public IEnumerable<string> GetFunctionBlockReadableOutputs
        {
            get
            {
                // The collection initializer appends R and S to a fresh copy of the four outputs,
                // giving six entries. R and S are the extensions of Reflex0 and Reflex1.
                return new List<string>(GetFunctionBlockOutputs)
                {
                    String.Format(CultureInfo.InvariantCulture, "{0}.{1}", this.Address, "R").ToUpperInvariant(),
                    String.Format(CultureInfo.InvariantCulture, "{0}.{1}", this.Address, "S").ToUpperInvariant()
                };
            }
        }

        /// <summary>
        /// Loads the configuration from another PLC object
        /// </summary>
        /// <param name="functionBlock"> The PLC Object from which the configuration has to be loaded</param>
        public void LoadConfiguration(BasePlcObject functionBlock)
        {
            // Only a HighSpeedCounter source is read; any other object leaves this instance
            // unchanged.
            var hsc = functionBlock as HighSpeedCounter;
            if (hsc != null)
            {
                // Assignments go through the setters, so only values that differ from the current
                // ones raise notifications.
                Type = hsc.Type;
                Preset = hsc.Preset;
                UseDoubleWord = hsc.UseDoubleWord;
                Adjustable = hsc.Adjustable;
                // The loaded entries are copies of the source's objects, made with DeepCopyHelper
                // as in Clone, so the two counters do not share instances.
                DedicatedInputs.Clear();
                DedicatedInputs.AddRange(DeepCopyHelper.DeepCopy<DedicatedInput>(hsc.DedicatedInputs));
                ReflexOutputs.Clear();
                ReflexOutputs.AddRange(DeepCopyHelper.DeepCopy<ReflexOutput>(hsc.ReflexOutputs));
                Thresholds.Clear();
                Thresholds.AddRange(DeepCopyHelper.DeepCopy<Threshold>(hsc.Thresholds));
                TimeWindow = hsc.TimeWindow;
                // Copies only Value, CountDirection, Overflow, Capture, TimeBase, Reflex0 and
                // Reflex1. Th0, Th1, the runtime presets and thresholds, and the double-word
                // values keep what they held.
                Value = hsc.Value;
                CountDirection = hsc.CountDirection;
                Overflow = hsc.Overflow;
                Capture = hsc.Capture;
                TimeBase = hsc.TimeBase;
                Reflex0 = hsc.Reflex0;
                Reflex1 = hsc.Reflex1;
            }
        }

        #endregion
    }
}
