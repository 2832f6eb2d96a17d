/*
 * Models a timer block split into configuration settings (type, preset, time base, adjustable,
 * retentive, dynamic preset) and three nullable runtime values exposed as the V, Q and P
 * extensions. Configuration setters pass true as the first flag to RaisePropertyChanged while
 * runtime setters pass false, and each one raises only when its value changes. Loading from
 * another TimerTM runs the base load and then copies the six settings through those setters. The
 * default checks compare the settings against their initial field values, and the address
 * properties build "ADDRESS.NAME" strings from the static name lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.LanguageModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    [Serializable]
    public class TimerTM : BasePlcObject, IMonitorableFunctionBlock, IAllocatedManually, IOtherFunctionBlock, ICopyableFunctionBlock
    {
        #region Static Content
        public static readonly List<string> TimerInputs = new List<string>
        {
            "IN"
        };

        public static readonly List<string> TimerOutputs = new List<string>
        {
            "Q"
        };

        /// <summary>
        /// "V" and "P" match the extensions named on the _value and _runtimePreset attributes
        /// below.
        /// </summary>
        public static readonly List<string> TimerExtensionsWord = new List<string>
        {
            "V",
            "P"
        };

        public static readonly List<string> TimerExtensionsDoubleWord = new List<string>
        {
        };
        #endregion

        #region Attributes

        #region Const Attributes

        /// <summary>
        /// Preset bounds of 0 to 9999; MaxPresetValue is also the initial preset and the value
        /// IsConfigurationByDefault expects.
        /// </summary>
        public const ushort MinPresetValue = 0;
        public const ushort MaxPresetValue = 9999;

        #region PropertyName
        private const string ValuePropertyName = "Value";
        private const string DonePropertyName = "Done";
        private const string RuntimePresetPropertyName = "RuntimePreset";
        #endregion

        #endregion

        #region Configuration

        /// <summary>
        /// The initial values of _type, _preset, _adjustable and _base are the ones
        /// IsConfigurationByDefault checks and the DefaultValue attributes state, so all three must
        /// change together.
        /// </summary>
        private TimerTypeEnum _type = TimerTypeEnum.TON;

        private ushort _preset = MaxPresetValue;

        private bool _adjustable = true;

        private TimerTimeBaseEnum _base = TimerTimeBaseEnum.OneMinute;

        /// <summary>
        /// _isRetentive and _isDynamicPreset start false and are not part of the
        /// default-configuration check.
        /// </summary>
        private bool _isRetentive;

        private bool _isDynamicPreset;
        #endregion

        #region Runtime Values

        /// <summary>
        /// Two attributes on one field make Value read-only in program monitoring but writable from
        /// the watch list.
        /// </summary>
        [MonitorableField(MonitoredItem.Watchlist, AccessRight.ReadWrite, ValuePropertyName, "V", TypeClass.WORD)]
        [MonitorableField(MonitoredItem.Program, AccessRight.Read, ValuePropertyName, "V", TypeClass.WORD)]
        private ushort? _value;

        [MonitorableField(MonitoredItem.Program, AccessRight.Read, DonePropertyName, "Q", TypeClass.BOOL)]
        private bool? _done;

        /// <summary>
        /// Runtime preset, writable during monitoring and held apart from the configured Preset.
        /// </summary>
        [MonitorableField(MonitoredItem.Program, AccessRight.ReadWrite, RuntimePresetPropertyName, "P", TypeClass.WORD)]
        private ushort? _runtimePreset;

        #endregion
        #endregion
        #region Public Properties

        public ushort GetMaxPresetValue
        {
            get { return MaxPresetValue; }
        }

        [DefaultValue(TimerTypeEnum.TON)]
        public TimerTypeEnum Type
        {
            get { return _type; }
            set
            {
                if (_type != value)
                {
                    _type = value;
                    // The first flag is true for every configuration property and false for the
                    // runtime values further down.
                    RaisePropertyChanged("Type", true, true);
                }
            }
        }

        [DefaultValue(MaxPresetValue)]
        public ushort Preset
        {
            get { return _preset; }
            set
            {
                if (_preset != value)
                {
                    _preset = value;
                    RaisePropertyChanged("Preset", true, true);
                }
            }
        }

        [DefaultValue(TimerTimeBaseEnum.OneMinute)]
        public TimerTimeBaseEnum Base
        {
            get { return _base; }
            set
            {
                if (_base != value)
                {
                    _base = value;
                    RaisePropertyChanged("Base", true, true);
                }
            }
        }

        [DefaultValue(true)]
        public bool Adjustable
        {
            get { return _adjustable; }
            set
            {
                if (_adjustable != value)
                {
                    _adjustable = value;
                    RaisePropertyChanged("Adjustable", true, true);
                }
            }
        }


        public bool IsRetentive
        {
            get { return _isRetentive; }
            set
            {
                if (_isRetentive != value)
                {
                    _isRetentive = value;
                    RaisePropertyChanged("IsRetentive", true, true);
                }
            }
        }

        public bool IsDynamicPreset
        {
            get { return _isDynamicPreset; }
            set
            {
                if (_isDynamicPreset != value)
                {
                    _isDynamicPreset = value;

                    RaisePropertyChanged("IsDynamicPreset", true, true);
                }
            }
        }

        [MonitorableValue(MonitoredItem.Program, AccessRight.Read, ValuePropertyName, "V", TypeClass.WORD)]
        [MonitorableValue(MonitoredItem.Watchlist, AccessRight.ReadWrite, ValuePropertyName, "V", TypeClass.WORD)]
        public ushort? Value
        {
            get { return _value; }
            set
            {
                // Runtime setters raise only on change, so writing the same value again, null
                // included, is silent.
                if (_value != value)
                {
                    _value = value;
                    RaisePropertyChanged(ValuePropertyName, false, true);
                }
            }
        }

        [MonitorableValue(MonitoredItem.Program, AccessRight.Read, DonePropertyName, "Q", TypeClass.BOOL)]
        public bool? Done
        {
            get { return _done; }
            set
            {
                if (_done != value)
                {
                    _done = value;
                    RaisePropertyChanged(DonePropertyName, false, true);
                }
            }
        }

        [MonitorableValue(MonitoredItem.Program, AccessRight.ReadWrite, RuntimePresetPropertyName, "P", TypeClass.WORD)]
        public ushort? RuntimePreset
        {
            get { return _runtimePreset; }
            set
            {
                if (_runtimePreset != value)
                {
                    _runtimePreset = value;
                    RaisePropertyChanged(RuntimePresetPropertyName, false, true);
                }
            }
        }


        #endregion
        #region Overriden Methods

        public void ResetRuntimeValues(string param = null)
        {
            this.ResetMonitorableValues(param);
        }

        public string GetRuntimeValue(string propertyName, out string functionBlockExtension)
        {
            return this.GetMonitorableValue(propertyName, out functionBlockExtension);
        }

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

        private void SpecificLoad(BaseEntity source)
        {
            // Any other source type is ignored; RestoreFromMetadatas goes through here too.
            var bf = source as TimerTM;
            if (bf != null)
            {
                base.Load(bf);
                // After the base load the six settings are copied through their setters, so each
                // one that changes raises its own notification.
                LoadConfiguration(bf);
            }
        }

        public override void RestoreFromMetadatas(BasePlcObject metadatas)
        {
            SpecificLoad(metadatas);
        }

        #region Load

        public override bool IsConfigurationByDefault()
        {
            // Compares only preset, adjustable, type and time base with their initial values;
            // IsRetentive and IsDynamicPreset don't count.
            return _preset == MaxPresetValue &&
                   _adjustable &&
                   _type == TimerTypeEnum.TON &&
                   _base == TimerTimeBaseEnum.OneMinute;
        }

        public override bool IsConfigurationByDefaultLevel1()
        {
            // Also needs the runtime Value to equal 9999; a null Value makes the lifted comparison
            // false.
            return
                Value == MaxPresetValue && IsConfigurationByDefault();
        }

        #endregion

        #endregion
        #region Overrides of BaseEntity

        public override object Clone()
        {
            // There are no array fields here, so no extra copying follows.
            return this.Clone<TimerTM>();
        }

        #endregion

        #region ICopyableFunctionBlock Implementation
        public ProgramElementTypes FunctionBlockType
        {
            get { return ProgramElementTypes.Timer; }
        }

        public IEnumerable<string> GetFunctionBlockInputs
        {
            get { return (TimerInputs.Select(input => String.Format(CultureInfo.InvariantCulture, "{0}.{1}", Address, input).ToUpperInvariant())).ToList(); }
        }

        public IEnumerable<string> GetFunctionBlockOutputs
        {
            get { return (TimerOutputs.Select(output => String.Format(CultureInfo.InvariantCulture, "{0}.{1}", Address, output).ToUpperInvariant())).ToList(); }
        }

        public IEnumerable<string> GetFunctionBlockExtensions
        {
            // Gives "ADDRESS.V" and "ADDRESS.P" in upper case.
            get { return (TimerExtensionsWord.Concat(TimerExtensionsDoubleWord)).Select(parameter => String.Format(CultureInfo.InvariantCulture, "{0}.{1}", Address, parameter).ToUpperInvariant()).ToList(); }
        }

        public IEnumerable<string> GetFunctionBlockReadableOutputs
        {
            // Lists only "ADDRESS.Q"; the V and P extensions are not included as readable outputs.
            get { return GetFunctionBlockOutputs; }
        }

        public void LoadConfiguration(BasePlcObject functionBlock)
        {
            // A block that isn't a TimerTM leaves this one unchanged; only configuration is
            // copied, not runtime values.
            var timer = functionBlock as TimerTM;
            if (timer != null)
            {
                Adjustable = timer.Adjustable;
                Type = timer.Type;
                Base = timer.Base;
                Preset = timer.Preset;
                IsRetentive = timer.IsRetentive;
                IsDynamicPreset = timer.IsDynamicPreset;
            }
        }
        #endregion
    }
}
