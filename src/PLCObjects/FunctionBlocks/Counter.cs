/*
 * Models a counter function block: a configured Preset and Adjustable flag, plus nullable runtime
 * readings (Value, Done, Empty, Full, RuntimePreset) that monitoring finds through attributes
 * pairing each property with a pin extension letter. Load and RestoreFromMetadatas both go through
 * SpecificLoad, which runs the base load and then LoadConfiguration. For the counter itself, that
 * copies only Adjustable and Preset from another Counter. The counter owns no child entities, so
 * its deep dirty and clean operations reduce to its own flags. The IOtherFunctionBlock members
 * turn the static pin lists into upper-case "address.pin" names.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;
    using JaldeMex.Automation.SoMachineBasic.Entities.Program;
    using JaldeMex.Automation.SoMachineBasic.LanguageModel;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;

    [Serializable]
    public class Counter : BasePlcObject, IMonitorableFunctionBlock, IAllocatedManually, IOtherFunctionBlock, ICopyableFunctionBlock
    {

        #region Inputs :

        /// <summary>
        /// Input pin letters; GetFunctionBlockInputs appends each to Address, so an Address of "c1"
        /// yields "C1.R", "C1.S", "C1.CU" and "C1.CD".
        /// </summary>
        public static readonly List<string> CounterInputs = new List<string>
                                                            {
                                                                "R",
                                                                "S",
                                                                "CU",
                                                                "CD"
                                                            };

        #endregion

        #region Outputs :

        /// <summary>
        /// Output pin letters, also used unchanged as the readable outputs.
        /// </summary>
        public static readonly List<string> CounterOutputs = new List<string>
                                                             {
                                                                 "E",
                                                                 "D",
                                                                 "F"
                                                             };

        #endregion

        #region Extensions :

        /// <summary>
        /// Word-sized extensions; "V" and "P" are the same letters the Value and RuntimePreset
        /// monitoring attributes use.
        /// </summary>
        public static readonly List<string> CounterExtensionsWord = new List<string>
                                                                    {

                                                                        "V",
                                                                        "P"
                                                                    };

        /// <summary>
        /// Empty, so GetFunctionBlockExtensions yields only the word extensions.
        /// </summary>
        public static readonly List<string> CounterExtensionsDoubleWord = new List<string>();

        #endregion

        /// <summary>
        /// Preset range is 0 to 9999; the default equals the maximum, so a new counter reports a
        /// default configuration until Preset changes.
        /// </summary>
        public const uint MinPresetValue = 0;
        public const uint MaxPresetValue = 9999;

        public const uint DefaultPresetValue = 9999;

        /// <summary>
        /// Shared by the monitoring attributes and the change notifications, so both refer to a
        /// property by the same string.
        /// </summary>
        private const string ValuePropertyName = "Value";
        private const string DonePropertyName = "Done";
        private const string EmptyPropertyName = "Empty";
        private const string FullPropertyName = "Full";
        private const string RuntimePresetPropertyName = "RuntimePreset";
        /// <summary>
        /// Starts at the default so a fresh instance matches the DefaultValue attribute on Preset.
        /// </summary>
        private uint _preset = DefaultPresetValue;
        private bool _adjustable = true;

        public uint DefaultPreset => DefaultPresetValue;


        [DefaultValue(DefaultPresetValue)]
        public uint Preset
        {
            get
            {
                return _preset;
            }
            set
            {
                // Notifies only on an actual change, unlike Adjustable.
                if (_preset != value)
                {
                    _preset = value;
                    RaisePropertyChanged("Preset");
                }
            }
        }
        [DefaultValue(true)]
        public bool Adjustable
        {
            get
            {
                return _adjustable;
            }
            set
            {
                // Raises a change notification even when the value is unchanged.
                _adjustable = value;
                RaisePropertyChanged("Adjustable");
            }
        }

        /// <summary>
        /// Readable from the program view and writable from the watchlist; both map to the "V"
        /// extension.
        /// </summary>
        [MonitorableField(MonitoredItem.Program, AccessRight.Read, ValuePropertyName, "V", TypeClass.Number)]
        [MonitorableField(MonitoredItem.Watchlist, AccessRight.ReadWrite, ValuePropertyName, "V", TypeClass.Number)]
        private ushort? _value;

        [MonitorableValue(MonitoredItem.Program, AccessRight.Read, ValuePropertyName, "V", TypeClass.Number)]
        [MonitorableValue(MonitoredItem.Watchlist, AccessRight.ReadWrite, ValuePropertyName, "V", TypeClass.Number)]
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

        [MonitorableField(MonitoredItem.Program, AccessRight.Read, DonePropertyName, "D", TypeClass.BOOL)]
        private bool? _done;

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
                    RaisePropertyChanged(DonePropertyName, false);
                }
            }
        }

        [MonitorableField(MonitoredItem.Program, AccessRight.Read, EmptyPropertyName, "E", TypeClass.BOOL)]
        private bool? _empty;

        [MonitorableValue(MonitoredItem.Program, AccessRight.Read, EmptyPropertyName, "E", TypeClass.BOOL)]
        public bool? Empty
        {
            get
            {
                return _empty;
            }
            set
            {
                if (_empty != value)
                {
                    _empty = value;
                    RaisePropertyChanged(EmptyPropertyName, false);
                }
            }
        }

        [MonitorableField(MonitoredItem.Program, AccessRight.Read, FullPropertyName, "F", TypeClass.BOOL)]
        private bool? _full;

        [MonitorableValue(MonitoredItem.Program, AccessRight.Read, FullPropertyName, "F", TypeClass.BOOL)]
        public bool? Full
        {
            get
            {
                return _full;
            }
            set
            {
                if (_full != value)
                {
                    _full = value;
                    RaisePropertyChanged(FullPropertyName, false);
                }
            }
        }

        /// <summary>
        /// Runtime preset, distinct from the configured uint Preset; it is writable through
        /// monitoring under extension "P".
        /// </summary>
        [MonitorableField(MonitoredItem.Program, AccessRight.ReadWrite, RuntimePresetPropertyName, "P", TypeClass.Number)]
        private ushort? _runtimePreset;

        [MonitorableValue(MonitoredItem.Program, AccessRight.ReadWrite, RuntimePresetPropertyName, "P", TypeClass.Number)]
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
                    RaisePropertyChanged(RuntimePresetPropertyName, false);
                }
            }
        }

        /// <summary>
        /// The helper works on this instance's monitorable members; param is passed through
        /// unchanged.
        /// </summary>
        public void ResetRuntimeValues(string param = null)
        {
            MonitorableValueHelper.ResetMonitorableValues(this, param);
        }

        /// <summary>
        /// The helper supplies the returned value and the matching extension letter through the out
        /// parameter.
        /// </summary>
        public string GetRuntimeValue(string propertyName, out string functionBlockExtension)
        {
            return MonitorableValueHelper.GetMonitorableValue(this, propertyName, out functionBlockExtension);
        }

        /// <summary>
        /// With no child entities, a deep clean is the same as a plain clean.
        /// </summary>
        public override void SetDeepClean()
       {
           SetClean();
       }

       /// <summary>
       /// Deep dirtiness is just this object's own Dirty flag.
       /// </summary>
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
       /// A source that is not a Counter is ignored entirely, including the base load.
       /// </summary>
       private void SpecificLoad(BaseEntity source)
       {
           Counter collection = source as Counter;
           if (collection != null)
           {
               base.Load(collection);
               LoadConfiguration(collection);
           }
       }

       /// <summary>
       /// Metadata restore takes the same path as Load.
       /// </summary>
       public override void RestoreFromMetadatas(BasePlcObject metadatas)
       {
           SpecificLoad(metadatas);
       }


        /// <summary>
        /// Only Preset is compared, so changing Adjustable alone still counts as default; Preset
        /// 100 gives false.
        /// </summary>
        public override bool IsConfigurationByDefault()
       {
            return (_preset == DefaultPreset);
       }

        /// <summary>
        /// Copies configuration only, never runtime readings; a non-Counter argument leaves this
        /// instance untouched.
        /// </summary>
        public void LoadConfiguration(BasePlcObject functionBlock)
        {
            var counter = functionBlock as Counter;

            if (counter != null)
            {
                Adjustable = counter.Adjustable;
                Preset = counter.Preset;
            }
        }

        /// <summary>
        /// Copies through the reflection helper rather than member by member.
        /// </summary>
        public override object Clone()
        {
            return ReflectionHelper.Clone(this);
        }

        #region IOtherFunctionBlock

        public ProgramElementTypes FunctionBlockType => ProgramElementTypes.Counter;

        public IEnumerable<string> GetFunctionBlockInputs => 
            CounterInputs.Select(input => string.Format(CultureInfo.InvariantCulture, "{0}.{1}", Address, input).ToUpperInvariant())
                                 .ToList();

        public IEnumerable<string> GetFunctionBlockOutputs => 
            CounterOutputs.Select(output => string.Format(CultureInfo.InvariantCulture, "{0}.{1}", Address, output).ToUpperInvariant())
                                  .ToList();


        /// <summary>
        /// Yields "ADDRESS.V" and "ADDRESS.P", upper-cased with the invariant culture.
        /// </summary>
        public IEnumerable<string> GetFunctionBlockExtensions => 
            CounterExtensionsWord.Concat(CounterExtensionsDoubleWord)
                                  .Select(parameter => string.Format(CultureInfo.InvariantCulture, "{0}.{1}", Address, parameter).ToUpperInvariant())
                                  .ToList();

        /// <summary>
        /// Every output is treated as readable.
        /// </summary>
        public IEnumerable<string> GetFunctionBlockReadableOutputs => GetFunctionBlockOutputs;

        #endregion

    }
}
