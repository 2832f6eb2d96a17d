using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Xml.Serialization;
using JaldeMex.Automation.SoMachineBasic.LanguageModel;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    /// <summary>
    /// Contains the PLCOpen compatible, extended FastCounter Function Block
    /// </summary>
    [Serializable]
    public class FastCounter : BasePlcObject, IMonitorableFunctionBlock, IDoubleWordFunctionBlock, IAllocatedManually, IOtherFunctionBlock, ICopyableFunctionBlock
    {
        #region Constants

        /// <summary>
        /// Complete value range and address space doesn't cover this value.
        /// </summary>
        public const int MaxWordPresetValue = 65535;

        /// <summary>
        /// Complete value range and address space doesn't cover this value.
        /// </summary>
        public const long MaxDoubleWordPresetValue = 4294967295;

        /// <summary>
        /// M251 has only 4 fast counter. Value is not the same for each target. As a quick win, value is set to 4.
        /// </summary>
        public const int NumberOfFastCounter = 4;

        /// <summary>
        /// Default value when creating a Fast Counter
        /// </summary>
        public const uint DefaultFastCounterPresetValue = 0;

        /// <summary>
        /// Constant for the Property name
        /// </summary>
        private const string ValuePropertyName = "Value";

        /// <summary>
        /// Constant for the Property name
        /// </summary>
        private const string ValueDoublePropertyName = "ValueDouble";

        /// <summary>
        /// Constant for the Property name
        /// </summary>
        private const string DonePropertyName = "Done";

        /// <summary>
        /// Constant for the Property name
        /// </summary>
        private const string RuntimePresetPropertyName = "RuntimePreset";

        /// <summary>
        /// Constant for the Property name
        /// </summary>
        private const string RuntimePresetDoublePropertyName = "RuntimePresetDouble";

        #endregion Constants

        #region Fields

        /// <summary>
        /// Field that handles the property preset
        /// </summary>
        private uint _preset;

        /// <summary>
        /// Field that handles the property use double word
        /// </summary>
        private bool _useDoubleWord;

        /// <summary>
        /// Field that handles the property input
        /// </summary>
        private string _input;

        /// <summary>
        /// Selected configuration, can be from 0 to 4
        /// </summary>
        private FastCounterConfigurationEnum _configured;

        /// <summary>
        /// Contains the "Value" property according to the UseDoubleWord value
        /// <remarks>Used for monitoring</remarks>
        /// </summary>
        [MonitorableField(MonitoredItem.Program, AccessRight.Read, ValuePropertyName, "V", TypeClass.Date)]
        [MonitorableField(MonitoredItem.Watchlist, AccessRight.ReadWrite, ValuePropertyName, "V", TypeClass.Date)]
        private ushort? _value;

        /// <summary>
        /// Contains the "ValueDouble" property according to the UseDoubleWord value
        /// <remarks>Used for monitoring</remarks>
        /// </summary>
        [MonitorableField(MonitoredItem.Watchlist, AccessRight.ReadWrite, ValueDoublePropertyName, "VD", TypeClass.DoubleDate)]
        [MonitorableField(MonitoredItem.Program, AccessRight.Read, ValueDoublePropertyName, "VD", TypeClass.DoubleDate)]
        private uint? _valueDouble;

        /// <summary>
        /// Contains the "Done" property according to the UseDoubleWord value
        /// <remarks>Used for monitoring</remarks>
        /// </summary>
        [MonitorableField(MonitoredItem.Program, AccessRight.Read, DonePropertyName, "D", TypeClass.BOOL)]
        private bool? _done;

        /// <summary>
        /// Contains the "RuntimePreset" property according to the UseDoubleWord value
        /// <remarks>Used for monitoring</remarks>
        /// </summary>
        [MonitorableField(MonitoredItem.Program, AccessRight.ReadWrite, RuntimePresetPropertyName, "P", TypeClass.Date)]
        private ushort? _runtimePreset;

        /// <summary>
        /// Contains the "RuntimePresetDouble" property according to the UseDoubleWord value
        /// <remarks>Used for monitoring</remarks>
        /// </summary>
        [MonitorableField(MonitoredItem.Program, AccessRight.ReadWrite, RuntimePresetDoublePropertyName, "PD", TypeClass.DoubleDate)]
        private uint? _runtimePresetDouble;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Input, value must be contained in <see cref="IOObject"/> <see cref="IOObject.Name"/> value.
        /// </summary>
        public string Input
        {
            get
            {
                return _input;
            }

            set
            {
                if (_input != value)
                {
                    _input = value;
                    // Renaming the input raises the change with both flags set, the same as the
                    // other configuration properties; the monitored values below pass false as the
                    // second flag instead.
                    RaisePropertyChanged(nameof(Input), true, true);
                }
            }
        }

        /// <summary>
        /// Preset value, range is dependent of the <see cref="UseDoubleWord" /> property
        /// </summary>
        public uint Preset
        {
            get
            {
                return _preset;
            }

            set
            {
                if (_preset != value)
                {
                    _preset = value;
                    // The setter does not check the value against MaxWordPresetValue or
                    // MaxDoubleWordPresetValue, so a preset above 65535 is kept even while
                    // UseDoubleWord is false.
                    RaisePropertyChanged(nameof(Preset), true, true);
                }
            }
        }

        /// <summary>
        /// Select DoubleWord mode
        /// </summary>
        [DefaultValue(false)]
        public bool UseDoubleWord
        {
            get
            {
                return _useDoubleWord;
            }

            set
            {
                if (_useDoubleWord != value)
                {
                    _useDoubleWord = value;
                    // Switching modes leaves Preset as it is, so a preset that is valid in double
                    // word mode stays in place after a switch back to word mode.
                    RaisePropertyChanged(nameof(UseDoubleWord), true, true);
                }
            }
        }

        /// <summary>
        /// Selected configuration, can be from 0 to <see cref="NumberOfFastCounter"/>
        /// </summary>
        public FastCounterConfigurationEnum Configured
        {
            get
            {
                return _configured;
            }

            set
            {
                if (_configured != value)
                {
                    _configured = value;
                    // IsConfigured is computed from _configured and has no setter of its own, so
                    // its change is raised here, right after Configured.
                    RaisePropertyChanged(nameof(Configured), true, true);
                    RaisePropertyChanged(nameof(IsConfigured), true, true);
                }
            }
        }

        /// <summary>
        /// Check if this FB is configured
        /// </summary>
        [XmlIgnore]
        public bool IsConfigured
        {
            get
            {
                // Any configuration other than NotUsed counts as configured, and UpdateIoUsage
                // uses this same test before it changes the input's filtering.
                return _configured != FastCounterConfigurationEnum.NotUsed;
            }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="FastCounter"/> class.
        /// </summary>
        public FastCounter()
        {
            // A new counter starts with a zero preset and with Configured at the enum's default
            // value, which IsConfigurationByDefault then treats as the default state when that
            // value is NotUsed.
            _preset = DefaultFastCounterPresetValue;
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Set deep clean of the entity
        /// </summary>
        public override void SetDeepClean()
        {
            // The counter holds no child entities, so the deep clean and dirty checks go no
            // further than this object's own flags.
            SetClean();
        }

        /// <summary>
        /// Check if the entity is deep dirty
        /// </summary>
        /// <returns>
        /// return true if the entity is dirty, false otherwise
        /// </returns>
        public override bool IsDeepDirty()
        {
            return Dirty;
        }

        /// <summary>
        /// Check if the entity is local deep dirty
        /// </summary>
        /// <returns>
        /// return true if the entity is dirty, false otherwise
        /// </returns>
        public override bool IsLocalDeepDirty()
        {
            return LocalDirty;
        }

        /// <summary>
        /// Set local deep dirty of the entity
        /// </summary>
        public override void SetLocalDeepClean()
        {
            SetLocalClean();
        }

        /// <summary>
        /// Loads the configuration and the properties of the source entity to the target (this) entity
        /// </summary>
        /// <param name="source">The source.</param>
        public override void Load(BaseEntity source)
        {
            // A source that is not a FastCounter, or a null source, is ignored and leaves this
            // instance unchanged, including its base state.
            FastCounter otherFc = source as FastCounter;

            if (otherFc != null)
            {
                // The base state is loaded first and Input after it, so each of them raises its
                // own change notification on this instance.
                base.Load(otherFc);

                Input = otherFc.Input;

                // Configured, UseDoubleWord and Preset are copied by LoadConfiguration, the same
                // routine used through IDoubleWordFunctionBlock. The monitored runtime values are
                // never copied.
                LoadConfiguration(otherFc);
            }
        }

        /// <summary>
        /// Returns true if the plcObject configuration is by default
        /// </summary>
        /// <returns>True when everything is configure by default</returns>
        public override bool IsConfigurationByDefault()
        {
            // UseDoubleWord and Input are not considered, so a counter that is not used and has a
            // zero preset counts as default in either mode.
            return (Configured == FastCounterConfigurationEnum.NotUsed) && _preset == 0;
        }

        /// <summary>
        /// Read the PLC Object from Metadata
        /// </summary>
        /// <param name="metadatas">The metadatas.</param>
        public override void RestoreFromMetadatas(BasePlcObject metadatas)
        {
            // Restoring from metadata is the same operation as Load, so metadata of any other type
            // is ignored.
            Load(metadatas);
        }

        #endregion Public Methods

        #region Monitorable Values

        /// <summary>
        /// The Word value
        /// </summary>
        /// <value>The value.</value>
        [MonitorableValue(MonitoredItem.Watchlist, AccessRight.ReadWrite, ValuePropertyName, "V", TypeClass.Date)]
        [MonitorableValue(MonitoredItem.Program, AccessRight.Read, ValuePropertyName, "V", TypeClass.Date)]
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
                    // The second flag is false for monitored values, unlike the configuration
                    // setters, so that a live value read from the controller is kept apart from a
                    // configuration edit.
                    RaisePropertyChanged(ValuePropertyName, false, true);
                }
            }
        }

        /// <summary>
        /// The DoubleWord value
        /// </summary>
        /// <value>The value.</value>
        [MonitorableValue(MonitoredItem.Program, AccessRight.Read, ValueDoublePropertyName, "VD", TypeClass.DoubleDate)]
        [MonitorableValue(MonitoredItem.Watchlist, AccessRight.ReadWrite, ValueDoublePropertyName, "VD", TypeClass.DoubleDate)]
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
                    RaisePropertyChanged(ValueDoublePropertyName, false, true);
                }
            }
        }

        /// <summary>
        /// The Done value
        /// </summary>
        /// <value>The value.</value>
        [MonitorableValue(MonitoredItem.Program, AccessRight.Read, DonePropertyName, "D", TypeClass.BOOL)]
        public bool? Done
        {
            get
            {
                return _done;
            }

            set
            {
                if (_done != value)
                {
                    _done = value;
                    RaisePropertyChanged(DonePropertyName, false, true);
                }
            }
        }

        /// <summary>
        /// The Word runtime preset value
        /// </summary>
        /// <value>The value.</value>
        [MonitorableValue(MonitoredItem.Program, AccessRight.ReadWrite, RuntimePresetPropertyName, "P", TypeClass.Date)]
        public ushort? RuntimePreset
        {
            get
            {
                return _runtimePreset;
            }

            set
            {
                if (_runtimePreset != value)
                {
                    _runtimePreset = value;
                    RaisePropertyChanged(RuntimePresetPropertyName, false, true);
                }
            }
        }

        /// <summary>
        /// The DoubleWord runtime preset value
        /// </summary>
        /// <value>The value.</value>
        [MonitorableValue(MonitoredItem.Program, AccessRight.ReadWrite, RuntimePresetDoublePropertyName, "PD", TypeClass.DoubleDate)]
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
                    RaisePropertyChanged(RuntimePresetDoublePropertyName, false, true);
                }
            }
        }

        /// <summary>
        /// Resets the runtime values.
        /// </summary>
        /// <param name="param">The parameters.</param>
        public void ResetRuntimeValues(string param = null)
        {
            // With a null param, the helper's own default decides which monitorable values are
            // reset.
            MonitorableValueHelper.ResetMonitorableValues(this, param);
        }

        /// <summary>
        /// Gets the runtime value of a property identified by its name
        /// </summary>
        /// <param name="propertyName">Name of the property</param>
        /// <param name="functionBlockExtension">FB extension</param>
        /// <returns>
        /// The value of the property, null if the property name is not found.
        /// </returns>
        public string GetRuntimeValue(string propertyName, out string functionBlockExtension)
        {
            return MonitorableValueHelper.GetMonitorableValue(this, propertyName, out functionBlockExtension);
        }

        #endregion

        #region Public Static Members

        /// <summary>
        /// List of inputs of the FastCounter block
        /// </summary>
        public static readonly List<string> FastCounterInputs = new List<string> { "IN", "R" };

        /// <summary>
        /// List of outputs of the FastCounter block
        /// </summary>
        public static readonly List<string> FastCounterOutputs = new List<string> { "D" };

        /// <summary>
        /// List of extensions of the FastCounter block for a Word variable
        /// </summary>
        public static readonly List<string> FastCounterExtensionsWord = new List<string> { "V", "P" };

        /// <summary>
        /// List of extensions of the FastCounter block for a DoubleWord variable
        /// </summary>
        public static readonly List<string> FastCounterExtensionsDoubleWord = new List<string> { "VD", "PD" };

        #endregion

        #region ICopyableFunctionBlock Implementation

        /// <summary>
        /// Returns the clone of this instance
        /// </summary>
        /// <returns>The clone of this instance</returns>
        public override object Clone()
        {
            // The clone starts with null monitored values.
            var clone = new FastCounter()
            {
                Address = Address,
                Index = Index,
                Symbol = Symbol,
                Comment = Comment,
                Input = Input,
                Configured = Configured,
                UseDoubleWord = UseDoubleWord,
                Preset = Preset
            };

            return clone;
        }

        #endregion ICopyableFunctionBlock Implementation

        #region Interface implementations

        #region IOtherFunctionBlock

        /// <summary>
        /// Gets a value indicating the type of Function block
        /// </summary>
        public ProgramElementTypes FunctionBlockType
        {
            get
            {
                return ProgramElementTypes.FastCounter;
            }
        }

        /// <summary>
        /// Return all inputs of the function block, including Address
        /// </summary>
        public IEnumerable<string> GetFunctionBlockInputs
        {
            get
            {
                // Each input is combined with Address as "Address.PIN" in upper case. For an
                // address of "%fc0" this produces "%FC0.IN" and "%FC0.R".
                return FastCounterInputs.Select(input => string.Format(CultureInfo.InvariantCulture, "{0}.{1}", Address, input).ToUpperInvariant()).ToList();
            }
        }

        /// <summary>
        /// Return all outputs of the function block, including Address
        /// </summary>
        public IEnumerable<string> GetFunctionBlockOutputs
        {
            get
            {
                return FastCounterOutputs.Select(output => string.Format(CultureInfo.InvariantCulture, "{0}.{1}", Address, output).ToUpperInvariant()).ToList();
            }
        }

        /// <summary>
        /// Gets the function block extensions, including variable part of the address and the address part
        /// </summary>
        /// <returns>Enumerable of function block extensions</returns>
        public IEnumerable<string> GetFunctionBlockExtensions
        {
            get
            {
                // The word extensions and the double word extensions are both returned whatever
                // UseDoubleWord is set to, giving four entries: V, P, VD and PD.
                return FastCounterExtensionsWord.Concat(FastCounterExtensionsDoubleWord).Select(parameter => string.Format(CultureInfo.InvariantCulture, "{0}.{1}", Address, parameter).ToUpperInvariant()).ToList();
            }
        }

        #endregion IOtherFunctionBlock

        #region IDoubleWordFunctionBlock

        /// <summary>
        /// Only readable outputs should contain the input of the function block
        /// </summary>
        public IEnumerable<string> GetFunctionBlockReadableOutputs
        {
            get
            {
                // The readable outputs are the same as the outputs, which here is only "D".
                return GetFunctionBlockOutputs;
            }
        }

        /// <summary>
        /// Loads the configuration.
        /// </summary>
        /// <param name="functionBlock">The function block.</param>
        public void LoadConfiguration(BasePlcObject functionBlock)
        {
            // A block of any other type is ignored, and the three settings keep their current
            // values.
            if (functionBlock is FastCounter)
            {
                var fb = functionBlock as FastCounter;
                Configured = fb.Configured;
                UseDoubleWord = fb.UseDoubleWord;
                Preset = fb.Preset;
            }
        }

        #endregion IDoubleWordFunctionBlock

        /// <summary>
        /// Updates the I/O usage.
        /// </summary>
        /// <param name="plc">The PLC.</param>
        public void UpdateIoUsage(PlcEntity plc)
        {
            //Find input related to this function block
            var di = plc.Cpu.DigitalInputs.FirstOrDefault(input => input.Address == Input);

            //If input found and we are configuring this function block
            if ((di != null) && (_configured != FastCounterConfigurationEnum.NotUsed))
            {
                //Remove filtering
                di.Filtering = Filterings.FilteringsNoFilter;

                //If I/O still has the function block filtering as usage, remove it
                if (di.Usages.Any(u => u.Contains(LocalizationResources.FilteringUsage)))
                {
                    // This runs only once filtering has been set to no filter, and only when some
                    // usage entry contains the filtering usage text, so a counter that is not used
                    // never changes the input. An input that matches no digital input by Address
                    // is skipped with no error.
                    di.RemoveUsage(LocalizationResources.FilteringUsage);
                }
            }
        }

        #endregion Interface implementations
    }
}
