/*
 * Models an analog I/O word as an editable, monitorable PLC object. Configuration properties cover
 * range, units, filter, fallback, and the R/T/B, R1/R2/T1/T2 and activation parameters, and each
 * raises a change marked isDirty true. The nullable Value holds the live reading and is raised as
 * not dirty. Clone, Load, RestoreFromMetadatas and LoadConfiguration copy configuration through
 * those same setters, and Clone then calls SetClean so the copy starts clean. Writing is allowed
 * only for addresses beginning with "%Q", and the word can be addressed bit by bit as sixteen ":X"
 * sub-addresses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using System.Globalization;
using System.Collections;
using System.Windows;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;
using JaldeMex.Automation.SoMachineBasic.Common.CommonUtility;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using System.Windows.Threading;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper.Exceptions;
using JaldeMex.Automation.SoMachineBasic.LanguageModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects
{
    #region AnalogInput
    /// <summary>
    /// Holds no child entities, so the deep dirty and deep clean overrides further down reduce to
    /// this object's own Dirty and LocalDirty flags.
    /// </summary>
    [Serializable]
    public class AnalogIO : BasePlcObject, IWritableValue<short>, IWordBitExtraction
    {
        #region Private Properties

        /// <summary>
        /// Lower bounds for the R, T, B, activation and reactivation parameters; R_Init, T_Init and
        /// B_Init start exactly at these minimums. The setters in this class store values without
        /// comparing them to any of these bounds.
        /// </summary>
        public const int MinR = 1;
        public const int MinT = 1;
        public const int MinB = 1;
        public const int MinActivation = 100;
        public const int MinReactivation = 100;

        public const int MaxR = 65535;
        public const int MaxT = 65000;
        /// <summary>
        /// A second range for T, from -273 to 1000, declared alongside the MinT..MaxT pair.
        /// </summary>
        public const int MinTBis = -273;
        public const int MaxTBis = 1000;
        public const int MaxB = 32767;
        public const int MaxActivation = 10000;
        public const int MaxReactivation = 10000;
        /// <summary>
        /// Integer bounds for T1; the Celcius pair below is each of these minus 273.15.
        /// </summary>
        public const int MinT1 = 1;
        public const int MaxT1 = 650;

        /// <summary>
        /// Worked: 1 − 273.15 = −272.15 and 650 − 273.15 = 376.85.
        /// </summary>
        public const double MinT1Celcius = -272.15;
        public const double MaxT1Celcius = 376.85;

        public const int R_Init = MinR;
        public const int T_Init = MinT;
        public const int B_Init = MinB;
        /// <summary>
        /// Start values the constructor applies to R1, R2, T1 and T2; T1_Init (234.15) and T2_Init
        /// (311.15) both lie inside MinT1..MaxT1 (1 to 650).
        /// </summary>
        public const int R1_Init = 8700;
        public const int R2_Init = 200;
        public const double T1_Init = 234.15;
        public const double T2_Init = 311.15;
        /// <summary>
        /// Both start values fall inside their 100..10000 ranges: 3100 for activation, 1500 for
        /// reactivation.
        /// </summary>
        public const int Activation_Init = 3100;
        public const int Reactivation_Init = 1500;

        /// <summary>
        /// The constructor does not assign these three, nor Minimum, Maximum, Units, FallbackValue,
        /// InputFilter or IsInput, so they keep their type defaults until a setter, Load or Clone
        /// assigns them.
        /// </summary>
        private DynamiqueEnumType _type;
        private DynamiqueEnumType _scope;
        private DynamiqueEnumType _sampling;

        private int _minimum;
        private int _maximum;
        private int _r;
        private int _b;
        private int _t;
        private int _activation;
        private int _reactivation;
        private string _units;
        private bool _isInput;
        private short _fallbackValue;
        private int _inputFilter;
        private double _r1;
        private double _r2;
        private double _t1;
        private double _t2;
        private bool _chartCalculation;

        public const string ValuePropertyName = "Value";

        /// <summary>
        /// Live runtime reading, null until set. Clone and LoadConfiguration do not copy it, so a
        /// cloned or loaded object keeps its own live value.
        /// </summary>
        [MonitorableField(MonitoredItem.Program, AccessRight.ReadWrite, ValuePropertyName, null, TypeClass.INT)]
        private Nullable<short> _value;

        #endregion

        #region Default Constructor

        /// <summary>
        /// Every assignment goes through its property setter, so construction raises a change with
        /// isDirty true for each parameter set here.
        /// </summary>
        public AnalogIO(): base()
        {
            R = R_Init;
            T = T_Init;
            B = B_Init;
            R1 = R1_Init;
            R2 = R2_Init;
            T1 = T1_Init;
            T2 = T2_Init;
            Activation = Activation_Init;
            Reactivation = Reactivation_Init;
            ChartCalculation = false;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Get or Set the Analog input Type
        /// </summary>
        public DynamiqueEnumType Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
                RaisePropertyChanged("Type", true);
            }
        }

        /// <summary>
        /// Get or Set the Analog input Scope
        /// </summary>
        public DynamiqueEnumType Scope
        {
            get
            {
                return _scope;
            }
            set
            {
                _scope = value;
                RaisePropertyChanged("Scope", true);
            }
        }

        /// <summary>
        /// Get or Set the Analog input Sampling
        /// </summary>
        public DynamiqueEnumType Sampling
        {
            get
            {
                return _sampling;
            }
            set
            {
                _sampling = value;
                RaisePropertyChanged("Sampling", true);
            }
        }

        /// <summary>
        /// Get or Set the Analog input minimum value
        /// </summary>
        public int Minimum
        {
            get
            {
                return _minimum;
            }

            set
            {
                _minimum = value;
                RaisePropertyChanged("Minimum", true);
            }
        }

        /// <summary>
        /// Get or Set the Analog input maximum value
        /// </summary>
        public int Maximum
        {
            get
            {
                return _maximum;
            }
            set
            {
                _maximum = value;
                RaisePropertyChanged("Maximum", true);
            }
        }
        
        /// <summary>
        /// Get Range 
        /// </summary>
        public string Range
        {
            get
            {
                // Has no backing field of its own; e.g. Minimum 0 and Maximum 10000 give "0 -
                // 10000". The Minimum and Maximum setters raise no change under the name "Range".
                return string.Format(@"{0} - {1}", _minimum, _maximum);
            }
        }

        /// <summary>
        /// Get or Set the Analog input value on fallback
        /// </summary>
        [DefaultValue(0)]
        public short FallbackValue
        {
            get
            {
                return _fallbackValue;
            }
            set
            {
                // Unlike most setters here, this one raises a change only when the value actually
                // differs, so reassigning the same fallback produces no notification.
                if (_fallbackValue != value)
                {
                    _fallbackValue = value;
                    RaisePropertyChanged("FallbackValue", true);
                }
            }
        }

        /// <summary>
        /// Get or Set the Analog input configuration units
        /// </summary>
        public string Units
        {
            get
            {
                return _units;
            }
            set
            {
                _units = value;
                RaisePropertyChanged("Units", true);
            }
        }

        /// <summary>
        /// Get or Set the status of Isinput
        /// </summary>
        public bool IsInput
        {
            get
            {
                return _isInput;
            }

            set
            {
                _isInput = value;
                RaisePropertyChanged("IsInput", true);
            }
        }

        /// <summary>
        /// Get or Set Value of R
        /// </summary>
        public int R
        {
            get
            {
                return _r;
            }
            set
            {
                // Like the other configuration setters, this raises a change with isDirty true
                // even when the new value equals the old one.
                _r = value;
                RaisePropertyChanged("R", true);
            }
        }

        /// <summary>
        /// Get or Set Value of B
        /// </summary>
        public int B
        {
            get
            {
                return _b;
            }
            set
            {
                _b = value;
                RaisePropertyChanged("B", true);
            }
        }

        /// <summary>
        /// Get or Set Value of T
        /// </summary>
        public int T
        {
            get
            {
                return _t;
            }
            set
            {
                _t = value;
                RaisePropertyChanged("T", true);
            }
        }

        /// <summary>
        /// Get or Set Value of Activation
        /// </summary>
        public int Activation
        {
            get
            {
                return _activation;
            }
            set
            {
                _activation = value;
                RaisePropertyChanged("Activation", true);
            }
        }

        /// <summary>
        /// Get or Set Value of Reactivation
        /// </summary>
        public int Reactivation
        {
            get
            {
                return _reactivation;
            }
            set
            {
                _reactivation = value;
                RaisePropertyChanged("Reactivation", true);
            }
        }

        /// <summary>
        /// Get or Set Value of inputFilter
        /// </summary>
        public int InputFilter
        {
            get
            {
                return _inputFilter;
            }
            set
            {
                _inputFilter = value;
                RaisePropertyChanged("InputFilter", true);
            }
        }

        /// <summary>
        /// Get Value of Filter
        /// </summary>
        public int Filter
        {
            get
            {
                // Read-only view of the same field that InputFilter writes; a change is raised
                // only under the name "InputFilter", never "Filter".
                return _inputFilter;
            }
        }


        /// <summary>
        /// Get or Set Value of R1
        /// </summary>
        public double R1
        {
            get
            {
                return _r1;
            }
            set
            {
                _r1 = value;
                RaisePropertyChanged("R1", true);
            }
        }

        /// <summary>
        /// Get or Set Value of R2
        /// </summary>
        public double R2
        {
            get
            {
                return _r2;
            }
            set
            {
                _r2 = value;
                RaisePropertyChanged("R2", true);
            }
        }

        /// <summary>
        /// Get or Set Value of T1
        /// </summary>
        public double T1
        {
            get
            {
                return _t1;
            }
            set
            {
                _t1 = value;
                RaisePropertyChanged("T1", true);
            }
        }

        /// <summary>
        /// Get or Set Value of T2
        /// </summary>
        public double T2
        {
            get
            {
                return _t2;
            }
            set
            {
                _t2 = value;
                RaisePropertyChanged("T2", true);
            }
        }

        /// <summary>
        /// Gets or sets the value of chartCalculation
        /// </summary>
        public bool ChartCalculation
        {
            get
            {
                return _chartCalculation;
            }
            set
            {
                _chartCalculation = value;
                RaisePropertyChanged("ChartCalculation", true);
            }
        }

        #endregion

        #region ValueMonitoring

        public string MonitorableObjectPropertyName
        {
            get
            {
                // Same name that GetRuntimeValue passes to the helper and that the attributes on
                // _value and Value carry.
                return ValuePropertyName;
            }
        }

        [MonitorableValue(MonitoredItem.Program, AccessRight.ReadWrite, ValuePropertyName, null, TypeClass.INT)]
        public Nullable<short> Value
        {
            get
            {
                return this._value;
            }
            set
            {
                // Nullable comparison: null against null counts as equal, but null against 0 does
                // not, so the first reading or a reset to null raises a change.
                var oldValue = this._value;
                if (oldValue != value)
                {
                    this._value = value;
                    // The argument isDirty: false is passed on live value changes,
                    // whereas configuration setters pass true.
                    RaisePropertyChanged(ValuePropertyName, isDirty: false);
                }
            }
        }

        public void ResetRuntimeValues(string param = null)
        {
            // Passes the whole object to the helper; param is not used here.
            MonitorableValueHelper.ResetMonitorableValues(this);
        }

        public string GetRuntimeValue()
        {
            // Looks the runtime value up by the "Value" property name.
            return MonitorableValueHelper.GetMonitorableValue(this, ValuePropertyName);
        }

        #endregion

        #region IWritableObject Members
        public bool CanWrite
        {
            get
            {
                // Case-sensitive prefix test on Address: "%QW0.0" is writable, "%IW0.0" is not.
                return this.Address.StartsWith("%Q");
            }
        }
        #endregion

        #region IWordBitExtraction
        /// <summary>
        /// Gets the word bit extraction address.
        /// </summary>
        public IEnumerable<string> GetWordBitExtractionAddress
        {
            get
            {
                // Builds a new list on every read; e.g. Address "%iw0.2" yields "%IW0.2:X0"
                // through "%IW0.2:X15", uppercased with the invariant culture.
                List<string> addresses = new List<string>();
                for (int i = 0; i < 16; i++)
                {
                    addresses.Add(string.Format(CultureInfo.InvariantCulture, "{0}:X{1}", Address, i).ToUpperInvariant());
                }
                return addresses;
            }
        }

        #endregion

        #region Methods
        public override object Clone()
        {
            // The initializer runs every setter, and each raises a dirty change. Value is not
            // copied, so the clone's live reading starts null.
            AnalogIO newObject = new AnalogIO
                            {
                                Address = this.Address,
                                Maximum = this.Maximum,
                                Minimum = this.Minimum,
                                R = this.R,
                                T = this.T,
                                B = this.B,
                                Activation = this.Activation,
                                Reactivation = this.Reactivation,
                                Sampling = this.Sampling,
                                Scope = this.Scope,
                                Type = this.Type,
                                Comment = this.Comment,
                                Symbol = this.Symbol,
                                Index = this.Index,
                                Units = this.Units,
                                FallbackValue = this.FallbackValue,
                                R1 = this.R1,
                                R2 = this.R2,
                                T1 = this.T1,
                                T2 = this.T2,
                                ChartCalculation = this.ChartCalculation,
                                InputFilter = this.InputFilter,
                                IsInput = this.IsInput,
                            };
            // Usages are rebuilt on the clone through AddUsage after the initializer has run.
            foreach (string usage in this.Usages.DeepCopy())
            {
                newObject.AddUsage(usage);
            }
            // Called last so the copy starts clean after all the setter and AddUsage calls above.
            newObject.SetClean();
            return newObject;
        }

        public override void SetDeepClean()
        {
            // No nested entities are held, so a deep clean is the same as clearing this object's
            // own flag.
            this.SetClean();
        }
        public override bool IsDeepDirty()
        {
            return this.Dirty;
        }

        public override bool IsLocalDeepDirty()
        {
            return this.LocalDirty;
        }

        public override void SetLocalDeepClean()
        {
            this.SetLocalClean();
        }
        /// <summary>
        /// Load an IO from a source skeleton
        /// </summary>
        /// <param name="source">skeleton</param>
        public override void Load(BaseEntity source)
        {
            // Shares SpecificLoad with RestoreFromMetadatas, so both paths copy exactly the same
            // data.
            SpecificLoad(source);
        }

        /// <summary>
        /// Load an IO from a source skeleton
        /// </summary>
        /// <param name="source">skeleton</param>
        private void SpecificLoad(BaseEntity source)
        {
            // A source of any other type, or null, is ignored entirely: neither base fields nor
            // configuration are copied.
            var other = source as AnalogIO;
            if (other != null)
            {
                // Base fields are loaded first, then the analog configuration on top of them.
                base.Load(other);
                LoadConfiguration(other);
            }
        }

        public override void RestoreFromMetadatas(BasePlcObject metadatas)
        {
            SpecificLoad(metadatas);
        }

        public void LoadConfiguration(BaseEntity source)
        {
            // Copies configuration only, not Address, Comment, Symbol, Index or usages, so it can
            // reapply settings to an object that keeps its own identity. A non-AnalogIO source
            // changes nothing.
            var other = source as AnalogIO;
            if (other != null)
            {
                Maximum = other.Maximum;
                Minimum = other.Minimum;
                R = other.R;
                T = other.T;
                B = other.B;
                Activation = other.Activation;
                Reactivation = other.Reactivation;
                Sampling = other.Sampling;
                Scope = other.Scope;
                Type = other.Type;
                Units = other.Units;
                FallbackValue = other.FallbackValue;
                R1 = other.R1;
                R2 = other.R2;
                T1 = other.T1;
                T2 = other.T2;
                ChartCalculation = other.ChartCalculation;
                InputFilter = other.InputFilter;
                IsInput = other.IsInput;
            }
        }

        /// <summary>
        /// Check if the I/O is configured by default
        /// </summary>
        /// <returns>true for %IW0.0 and %IW0.1</returns>
        public override bool IsConfigurationByDefault()
        {
            // Decided by the address alone, by exact and case-sensitive match. Range, units and
            // parameters do not affect the result, so "%IW0.0" counts as default even after
            // reconfiguration, while "%IW0.2" never does.
            if (Address.Equals("%IW0.0") || Address.Equals("%IW0.1"))
            {
                return true;
            }
            return false;
        }

        public override bool IsConfigurationByDefaultLevel1()
        {
            // Always false for analog I/O, whatever the address or settings.
            return false;
        }
        #endregion
    }
    #endregion
}
