/*
 * Models a discrete output as a PLC object with two settings, Status and FallbackValue, plus a
 * writable live Value and a Force state that raise changes with isDirty false. Writing and forcing
 * both depend on CanForce, which refuses when any usage begins with one of several listed prefixes
 * or the alarm usage text. Clone, Load and RestoreFromMetadatas copy the two settings through
 * their setters. The configuration counts as default only when both settings are false.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper.Exceptions;
using JaldeMex.Automation.SoMachineBasic.Common.CommonUtility;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
using JaldeMex.Automation.SoMachineBasic.LanguageModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects
{
    /// <summary>
    /// Holds no child entities, so the deep dirty and deep clean overrides reduce to this object's
    /// own flags.
    /// </summary>
    [Serializable]
    public class DiscretOutput : BasePlcObject, IWritableValue<bool>, IForcableValue
    {
        #region Private Members
        public const string ValuePropertyName = "Value";

        private bool _status;
        private bool _fallbackValue;

        /// <summary>
        /// Read-write at the attribute level, but writes are gated by CanWrite, which follows
        /// CanForce.
        /// </summary>
        [MonitorableField(MonitoredItem.Program, AccessRight.ReadWrite, ValuePropertyName, null, TypeClass.BOOL)]
        private Nullable<bool> _value;

        /// <summary>
        /// Runtime force state, set to NotForced in the constructor and not copied by Clone or
        /// SpecificLoad.
        /// </summary>
        private Enums.ForceIoEnum _force;
        #endregion

        #region Default Constructor
        /// <summary>
        /// Constructor of DiscretOutput
        /// </summary>
        public DiscretOutput()
            : base()
        {
            this._force = Enums.ForceIoEnum.NotForced;
        }
        #endregion

        #region PublicMembers
        /// <summary>
        /// Get/ Set Discret Output Status
        /// </summary>
        [DefaultValue(false)]
        public bool Status
        {
            get
            {
                return _status;
            }
            set
            {
                // Raises a dirty change on every assignment, even when unchanged.
                _status = value;
                RaisePropertyChanged("Status", true);
            }
        }
        /// <summary>
        /// Get/ Set Discret Output Fallback Value
        /// </summary>
        [DefaultValue(false)]
        public bool FallbackValue
        {
            get
            {
                return _fallbackValue;
            }
            set
            {
                // Raises only when the fallback actually changes.
                if (_fallbackValue != value)
                {
                    _fallbackValue = value;
                    RaisePropertyChanged("FallbackValue", true);
                }
            }
        }
        #endregion

        #region ValueMonitoring

        public string MonitorableObjectPropertyName
        {
            get
            {
                return ValuePropertyName;
            }
        }

        [MonitorableValue(MonitoredItem.Program, AccessRight.ReadWrite, ValuePropertyName, null, TypeClass.BOOL)]
        public Nullable<bool> Value
        {
            get
            {
                return this._value;
            }
            set
            {
                var oldValue = this._value;
                // Nullable comparison, so null to false counts as a change.
                if (oldValue != value)
                {
                    this._value = value;
                    RaisePropertyChanged(ValuePropertyName, isDirty: false);
                }
            }
        }
        #endregion

        #region IWritableObject Members

        public bool CanWrite
        {
            get
            {
                // Same rule as forcing, so an output whose usage blocks forcing can't be written
                // either.
                return this.CanForce; 
            }
        }
        #endregion

        public void ResetRuntimeValues(string param = null)
        {
            MonitorableValueHelper.ResetMonitorableValues(this);
        }

        public string GetRuntimeValue()
        {
            return MonitorableValueHelper.GetMonitorableValue(this, ValuePropertyName);
        }

        #region Methods
        public override object Clone()
        {
            // Force and Value are not copied; the clone starts NotForced with a null reading.
            DiscretOutput newObject = new DiscretOutput
                            {
                                Address = this.Address,
                                Comment = this.Comment,
                                Symbol = this.Symbol,
                                Index = this.Index,
                                Status = this.Status ,
                                FallbackValue = this.FallbackValue 
                            };

            foreach (string usage in this.Usages.DeepCopy())
            {
                newObject.AddUsage(usage);
            }
            // Called last so the copy starts clean after the setters and AddUsage calls.
            newObject.SetClean();
            return newObject;
        }
        public override void SetDeepClean()
        {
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
        /// Load a discret output from a source
        /// </summary>
        /// <param name="source">source skeleton</param>
        public override void Load(BaseEntity source)
        {
            SpecificLoad(source);
        }

        /// <summary>
        /// Load a discret output from a source
        /// </summary>
        /// <param name="source">source skeleton</param>
        private void SpecificLoad(BaseEntity source)
        {
            // A source of any other type, or null, is ignored, with no base fields or settings
            // copied.
            var other = source as DiscretOutput;
            if (other != null)
            {
                base.Load(other);
                this.Status = other.Status;
                this.FallbackValue = other.FallbackValue;
            }
        }

        public override void RestoreFromMetadatas(BasePlcObject metadatas)
        {
            SpecificLoad(metadatas);
        }

        #endregion

        #region Force Management

        [XmlIgnore]
        public Enums.ForceIoEnum Force
        {
            get
            {
                return this._force;
            }

            set
            {
                // Raises only on an actual change, with isDirty false. XmlIgnore keeps the force
                // state out of XML serialization.
                if (this._force != value)
                {
                    this._force = value;
                    RaisePropertyChanged("Force", false);
                }
            }
        }

        public bool CanForce
        {
            get
            {
                // True when no usage matches any listed prefix. E.g. Usages {"%PWM0"} or
                // {"%FREQGEN1"} block forcing and writing, while an empty Usages allows both.
                return !this.Usages.Any(
                    u =>
                        u.StartsWith("%HSC") || u.StartsWith("%PLS/%PWM") || u.StartsWith("%PLS") || u.StartsWith("%PWM") || u.StartsWith("%PTO") || u.StartsWith("%FREQGEN") || u.StartsWith(LocalizationResources.AlarmUsage));
            }
        }

        public bool SetForce(Enums.ForceIoEnum forceIoEnum)
        {
            // Returns whatever the helper reports for this object and the requested force state.
            return MonitorableValueHelper.SetValueWithAction(this, forceIoEnum);
        }
        #endregion

        #region Methods
        public override bool IsConfigurationByDefault()
        {
            // Example: Status false and FallbackValue false give true; either set to true gives
            // false.
            return !_status && !_fallbackValue;
        }

        public override bool IsConfigurationByDefaultLevel1()
        {
            // Always false for discrete outputs, whatever their settings.
            return false;
        }
        #endregion

    }
}
