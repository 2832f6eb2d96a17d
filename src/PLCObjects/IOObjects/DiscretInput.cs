/*
 * Models a discrete input as a PLC object with filtering, latch, run/stop, deactivation trigger,
 * priority and subroutine settings, and each setter raises a change with isDirty true. The
 * read-only live Value and the Force state raise changes with isDirty false instead. CanWrite is
 * always false, and forcing is refused when any usage begins with the run/stop usage text, "%HSC"
 * or "%PTO". Clone, Load and RestoreFromMetadatas copy the settings through the setters.
 * IsConfigurationByDefault compares every setting against its initial value.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using System.Windows;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper.Exceptions;
using JaldeMex.Automation.SoMachineBasic.Common.CommonUtility;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.LanguageModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects
{
    /// <summary>
    /// Holds no child entities, so the deep dirty and deep clean overrides reduce to this object's
    /// own flags.
    /// </summary>
    [Serializable]
    public class DiscretInput : BasePlcObject, IWritableValue<bool>, IForcableValue
    {
        #region private members
        /// <summary>
        /// Used as the field's start value, in [DefaultValue] on Priority and in
        /// IsConfigurationByDefault, so these three stay aligned through one constant.
        /// </summary>
        public const int DefaultPriority = 7;
        public const Enums.DIFilterings DefaultDiFiltering = Enums.DIFilterings.DIFilterings4ms;
        public const Enums.DILatch DefaultDiLatch = Enums.DILatch.DILatchNo;
        /// <summary>
        /// IsConfigurationByDefault checks against these same start values, with Filterings3Ms
        /// written out literally there. A new default here needs the matching change in that
        /// method.
        /// </summary>
        private Enums.Filterings _filtering = Enums.Filterings.Filterings3Ms;
        private Enums.DIFilterings _difiltering = Enums.DIFilterings.DIFilterings4ms;
        private Enums.DILatch _diLatch = Enums.DILatch.DILatchNo;
        private Enums.TriggerEventTypeEnum _deactivation = Enums.TriggerEventTypeEnum.NotUsed;
        private bool _latched = false;
        private bool _runStop = false;
        private int _priority = DefaultPriority;
        /// <summary>
        /// Starts null, which IsConfigurationByDefault treats as the unset state.
        /// </summary>
        private string _subroutineNumber;

        public const string ValuePropertyName = "Value";

        /// <summary>
        /// Read access only, consistent with CanWrite returning false.
        /// </summary>
        [MonitorableField(MonitoredItem.Program, AccessRight.Read, ValuePropertyName, null, TypeClass.BOOL)]
        private Nullable<bool> _value;

        /// <summary>
        /// Runtime force state; Clone and SpecificLoad do not copy it, so copies and loaded objects
        /// keep their own.
        /// </summary>
        private Enums.ForceIoEnum _force = Enums.ForceIoEnum.NotForced;

        public const string ForcePropertyName = "Force";

        #endregion

        #region public members
        /// <summary>
        /// Get / Set Filtering of DiscretInput
        /// </summary>
        [DefaultValue(Enums.Filterings.Filterings3Ms)]
        public Enums.Filterings Filtering
        {
            get
            {
                return _filtering;
            }
            set
            {
                _filtering = value;
                // Raises a dirty change on every assignment, even when the value is unchanged.
                RaisePropertyChanged("Filtering", true);
            }
        }
        /// <summary>
        /// Get / Set DIFiltering of DiscretInput
        /// </summary>
        [DefaultValue(Enums.DIFilterings.DIFilterings4ms)]
        public Enums.DIFilterings DIFiltering
        {
            get
            {
                return _difiltering;
            }
            set
            {
                _difiltering = value;
                RaisePropertyChanged("DIFiltering", true);
            }
        }
        /// <summary>
        /// Get / Set DILatch Flag of DiscretInput
        /// </summary>
        [DefaultValue(Enums.DILatch.DILatchNo)]
        public Enums.DILatch DILatch
        {
            get
            {
                return _diLatch;
            }
            set
            {
                _diLatch = value;
                RaisePropertyChanged("DILatch", true);
            }
        }
        /// <summary>
        /// Get / Set Latched Flag of DiscretInput
        /// </summary>
        [DefaultValue(false)]
        public bool Latched
        {
            get
            {
                return _latched;
            }
            set
            {
                _latched = value;
                RaisePropertyChanged("Latched", true);
            }
        }
        /// <summary>
        /// Get / Set RunStop Flag of DiscretInput 
        /// </summary>
        [DefaultValue(false)]
        public bool RunStop
        {
            get
            {
                return _runStop;
            }
            set
            {
                _runStop = value;
                RaisePropertyChanged("RunStop", true);
            }
        }
        /// <summary>
        /// Get / Set Deactivation of DiscretInput
        /// </summary>
        [DefaultValue(Enums.TriggerEventTypeEnum.NotUsed)]
        public Enums.TriggerEventTypeEnum Deactivation
        {
            get
            {
                return _deactivation;
            }
            set
            {
                _deactivation = value;
                RaisePropertyChanged("Deactivation", true);
            }
        }
        /// <summary>
        /// Get / Set Priority of DiscretInput 
        /// </summary>
        [DefaultValue(DefaultPriority)]
        public int Priority
        {
            get
            {
                return _priority;
            }
            set
            {
                _priority = value;
                RaisePropertyChanged("Priority", true);
            }
        }
        /// <summary>
        /// Get / Set String value of SubroutineNum  of DiscretInput 
        /// </summary>
        public string SubroutineNumber
        {
            get
            {
                return _subroutineNumber;
            }
            set
            {
                _subroutineNumber = value;
                RaisePropertyChanged("SubroutineNumber", true);
            }
        }

        /// <summary>
        /// The SubroutineNumber setter accepts any string and does not apply this bound.
        /// </summary>
        public const int MaxValueForSubroutineNumber = 63;
        #endregion
        
        #region Default Constructor
        /// <summary>
        /// Constructor of DiscretInput
        /// </summary>
        public DiscretInput()
            : base()
        {
            // Reassigns values the field initializers already set. _latched, _runStop and
            // _priority rely on their initializers alone.
            this._filtering = Enums.Filterings.Filterings3Ms;
            this._deactivation = Enums.TriggerEventTypeEnum.NotUsed ;
            this._force = Enums.ForceIoEnum.NotForced;
            this._difiltering = Enums.DIFilterings.DIFilterings4ms;
            this._diLatch = Enums.DILatch.DILatchNo;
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

        [MonitorableValue(MonitoredItem.Program, AccessRight.Read, ValuePropertyName, null, TypeClass.BOOL)]
        public Nullable<bool> Value
        {
            get
            {
                return this._value;
            }
            set
            {
                var oldValue = this._value;
                // Nullable comparison, so null to false counts as a change, while null to null
                // does not.
                if (oldValue != value)
                {
                    this._value = value;
                    RaisePropertyChanged(ValuePropertyName, isDirty: false);
                }
            }
        }
        #endregion

        #region localMethods
        // Methods
        #region IWritableObject Members
        public bool CanWrite
        {
            get
            {
                // Discrete inputs cannot be written from monitoring, whatever their address or
                // usages.
                return false;
            }
        }
        #endregion


        public void ResetRuntimeValues(string param = null)
        {
            // Passes the whole object to the helper; param is not used.
            MonitorableValueHelper.ResetMonitorableValues(this);
        }

        public string GetRuntimeValue()
        {
            // Looks the runtime value up by the "Value" name used on _value and Value.
            return MonitorableValueHelper.GetMonitorableValue(this, ValuePropertyName);
        }

        #region Force Management

        /// <summary>
        /// XmlIgnore keeps the force state out of XML serialization, and the change is raised with
        /// isDirty false like a live value.
        /// </summary>
        [XmlIgnore]
        public Enums.ForceIoEnum Force
        {
            get
            {
                return this._force;
            }

            set
            {
                // Raises only on an actual change of force state.
                if (this._force != value)
                {
                    this._force = value;
                    RaisePropertyChanged(ForcePropertyName, false);
                }
            }
        }

        public bool CanForce
        {
            get
            {
                // True when no usage matches. E.g. Usages {"%TM0"} allow forcing, {"%HSC0"} or
                // {"%PTO1"} block it, and an empty Usages allows it.
                return !this.Usages.Any(u => u.StartsWith(LocalizationResources.RunStopUsage) || u.StartsWith("%HSC") || u.StartsWith("%PTO"));
            }
        }

        public bool SetForce(Enums.ForceIoEnum forceIoEnum)
        {
            // Returns whatever the helper reports for this object and the requested force state.
            return MonitorableValueHelper.SetValueWithAction(this, forceIoEnum);
        }
        #endregion

        #endregion localMethods

        #region Methods
        public override object Clone()
        {
            // Force and Value are not copied, so the clone starts NotForced from the constructor
            // with a null reading.
            DiscretInput newObject = new DiscretInput
                                    {
                                        Address = this.Address,
                                        Comment = this.Comment,
                                        Symbol = this.Symbol,
                                        Index = this.Index,
                                        Deactivation = this.Deactivation,
                                        Filtering = this.Filtering,
                                        DIFiltering = this.DIFiltering,
                                        DILatch = this.DILatch,
                                        Priority = this.Priority,
                                        Latched = this.Latched,
                                        RunStop = this.RunStop,
                                        SubroutineNumber = this.SubroutineNumber
                                   };
            foreach (string usage in this.Usages.DeepCopy())
            {
                newObject.AddUsage(usage);
            }
            // Called last so the copy starts clean after the setter and AddUsage calls.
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
        /// Load a discret input from a source
        /// </summary>
        /// <param name="source">source skeleton</param>
        public override void Load(BaseEntity source)
        {
            SpecificLoad(source);
        }
        
        /// <summary>
        /// Load a discret input from a source
        /// </summary>
        /// <param name="source">source skeleton</param>
        private void SpecificLoad(BaseEntity source)
        {
            // A source of any other type, or null, is ignored: neither base fields nor settings
            // are copied.
            var other = source as DiscretInput;
            if (other != null)
            {
                // Base fields first, then each discrete-input setting through its dirty-raising
                // setter.
                base.Load(other);
                this.Filtering = other.Filtering;
                this.DIFiltering = other.DIFiltering;
                this.DILatch = other.DILatch;
                this.Latched = other.Latched;
                this.RunStop = other.RunStop;
                this.Deactivation = other.Deactivation;
                this.Priority = other.Priority;
                this.SubroutineNumber = other.SubroutineNumber;
            }
        }

        public override void RestoreFromMetadatas(BasePlcObject metadatas)
        {
            SpecificLoad(metadatas);
        }

        /// <summary>
        /// Any non-null subroutine string, even an empty one, does not count as default.
        /// </summary>
        public override bool IsConfigurationByDefault()
        {
            // A fresh instance returns true. Setting Priority to 6, Latched to true or
            // SubroutineNumber to "1" makes it false. Force and Value take no part in the check.
            return _filtering == Enums.Filterings.Filterings3Ms &&
                    _difiltering == DefaultDiFiltering &&
                    _diLatch == DefaultDiLatch &&
                    !_latched &&
                    !_runStop &&
                    _deactivation == Enums.TriggerEventTypeEnum.NotUsed &&
                    _priority == DefaultPriority &&
                    _subroutineNumber == null;
        }
        #endregion
    }
}
