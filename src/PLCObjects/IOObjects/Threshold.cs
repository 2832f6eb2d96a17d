using System;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
using JaldeMex.Automation.SoMachineBasic.LanguageModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects
{
    /// <summary>
    /// This Class Represents an PTO Threshold
    /// </summary>
    [Serializable]
    public class Threshold : BaseEntity, ICloneable
    {
        #region Fields

        /// <summary>
        /// threshold value
        /// </summary>
        private uint  _thresholdValue;

        /// <summary>
        /// index of PTO threshold
        /// </summary>
        private uint _index;

        /// <summary>
        /// ThresholdType index
        /// </summary>
        private TriggerEventTypeEnum _thresholdType;

        /// <summary>
        /// priority of threshold, the bigger priority will be triggered before the smaller.
        /// </summary>
        private int _priority;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets or sets the threshold value.
        /// </summary>
        /// <value>
        /// The threshold value.
        /// </value>
        public uint ThresholdValue
        {
            get
            {
                return this._thresholdValue;
            }

            set
            {
                if (this._thresholdValue != value)
                {
                    this._thresholdValue = value;
                    this.RaisePropertyChanged("ThresholdValue", true);
                }
            }
        }

        /// <summary>
        /// Gets or sets the index.
        /// </summary>
        /// <value>
        /// The index.
        /// </value>
        public uint Index
        {
            get
            {
                return this._index;
            }

            set
            {
                if (this._index != value)
                {
                    this._index = value;
                    this.RaisePropertyChanged("Index", true);
                }
            }
        }

        /// <summary>
        /// Gets or sets the type of the threshold.
        /// </summary>
        /// <value>
        /// The type of the threshold.
        /// </value>
        public TriggerEventTypeEnum ThresholdType
        {
            get
            {
                return this._thresholdType;
            }

            set
            {
                if (this._thresholdType != value)
                {
                    this._thresholdType = value;
                    this.RaisePropertyChanged("ThresholdType", true);
                }
            }
        }

        /// <summary>
        /// Gets or sets the priority.
        /// </summary>
        /// <value>
        /// The priority.
        /// </value>
        public int Priority
        {
            get
            {
                return this._priority;
            }

            set
            {
                if (this._priority != value)
                {
                    this._priority = value;
                    this.RaisePropertyChanged("Priority", true);
                }
            }
        }

        /// <summary>
        /// Gets or sets the subroutine number.
        /// </summary>
        /// <value>
        /// The subroutine number.
        /// </value>
        public string SubroutineNumber
        {
            get
            {
                return this._subroutineNumber;
            }

            set
            {
                if (this._subroutineNumber != value)
                {
                    this._subroutineNumber = value;
                    this.RaisePropertyChanged("SubroutineNumber", true);
                }
            }
        }

        /// <summary>
        /// Constant for the maximum value of the subroutineNumber
        /// </summary>
        public const int MaxValueForSubroutineNumber = 63;
        /// <summary>
        /// This prefix is kept separately from the other threshold constants.
        /// </summary>
        public const string PrefixAddress = "TH";

        /// <summary>
        /// Constant for the Threshold S0 default value in word mode
        /// </summary>
        public const uint ThresholdS0DefaultWordValue = 65534;

        /// <summary>
        /// Constant for the Threshold S1 default value in word mode
        /// </summary>
        public const uint ThresholdS1DefaultWordValue = 65535;

        /// <summary>
        /// Constant for the Threshold S0 default value in Double word mode
        /// </summary>
        public const uint ThresholdS0DefaultDoubleWordValue = 4294967294;

        /// <summary>
        /// Constant for the Threshold S1 default value in Double word mode
        /// </summary>
        public const uint ThresholdS1DefaultDoubleWordValue = 4294967295;

        /// <summary>
        /// Default Threshold S0 value
        /// </summary>
        public const uint ThresholdS0DefaultValue = 0x00000001;

        /// <summary>
        /// Default Threshold S1 value
        /// </summary>
        public const uint ThresholdS1DefaultValue = 0x00000002;

        /// <summary>
        /// Default Priority for a Dynamic Threshold
        /// </summary>
        public const int DefaultPriority = 7;

        #endregion Properties

        /// <summary>
        /// Starting from an empty string, rather than null, lets the setter compare values without
        /// a null case.
        /// </summary>
        private string _subroutineNumber = string.Empty;

        public Threshold()
        {
            // Bigger values fire first, so priority 7 sets the default ordering between
            // thresholds.
            this._priority = DefaultPriority;
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="index">pto threshold index</param>
        /// <param name="thresholdValue">the value of the this threshold</param>
        public Threshold(uint index, uint thresholdValue)
            : this(index)
        {
            this._thresholdValue = thresholdValue;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Threshold"/> class.
        /// </summary>
        /// <param name="index">The index.</param>
        public Threshold(uint index)
            : this()
        {
            this._index = index;
        }

        /// <summary>
        /// Sets the deep clean.
        /// </summary>
        public override void SetDeepClean()
        {
            this.SetClean();
        }

        /// <summary>
        /// Determines whether [is deep dirty].
        /// </summary>
        /// <returns><c>true</c> if [is deep dirty]; otherwise, <c>false</c>.</returns>
        public override bool IsDeepDirty()
        {
            return this.Dirty;
        }

        /// <summary>
        /// Determines whether [is local deep dirty].
        /// </summary>
        /// <returns><c>true</c> if [is local deep dirty]; otherwise, <c>false</c>.</returns>
        public override bool IsLocalDeepDirty()
        {
            return this.LocalDirty;
        }

        /// <summary>
        /// Sets the local deep clean.
        /// </summary>
        public override void SetLocalDeepClean()
        {
            this.SetLocalClean();
        }

        public override void Load(BaseEntity source)
        {
            var src = source as Threshold;
            if (src != null)
            {
                Index = src.Index;
                ThresholdType = src.ThresholdType;
                Priority = src.Priority;
                SubroutineNumber = src.SubroutineNumber;
                ThresholdValue = src.ThresholdValue;
            }
        }

        /// <summary>
        /// Clone a new threshold object
        /// </summary>
        /// <returns>The clone threshold object</returns>
        public Object Clone()
        {
            // The clone is built through setters, so it starts dirty whenever any value differs
            // from its constructor defaults. Priority differs only if it isn't 7.
            return new Threshold
                {
                    Index = this._index,
                    ThresholdType = this._thresholdType,
                    Priority = this.Priority,
                    SubroutineNumber = this._subroutineNumber,
                    ThresholdValue = this._thresholdValue
                };
        }
    }
}
