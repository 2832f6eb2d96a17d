/*
 * Holds the PLC's CPU behavior settings: starting mode, run/stop address, RAM-to-EEPROM autosave,
 * watchdog period, fallback retention and string end character. Each property setter stores the
 * value and raises a change notification through BaseEntity, even when the value has not changed.
 * The constructor fills in defaults. Clone and Load copy all six settings through those same
 * setters. The class has no child entities, so its deep dirty/clean overrides only consult or
 * reset this object's own flags.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Program
{
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;

    public class CpuBehaviorConfiguration : BaseEntity, ICloneable
    {
        /// <summary>
        /// Bounds for the watchdog period; the constructor's default of 250 lies between them.
        /// </summary>
        public const int MinWatchdogPeriod = 10;
        public const int MaxWatchdogPeriod = 500;
        /// <summary>
        /// Same starting mode that the constructor assigns to a new instance.
        /// </summary>
        public const PLCObjects.PlcBehavior.StartingModes DefaultStartingMode = PLCObjects.PlcBehavior.StartingModes.StartAsPreviousState;
        private PLCObjects.PlcBehavior.StartingModes _startingMode;
        private bool _autoSaveRamOnEeprom;
        /// <summary>
        /// Starts as an empty string so a new configuration never exposes a null address.
        /// </summary>
        private string _runStopAddress = string.Empty;
        private int _watchdogPeriod;
        private bool _maintainOnFallback;
        private PLCObjects.PlcBehavior.StringEndChars _stringEndChar;

        public PLCObjects.PlcBehavior.StartingModes StartingMode
        {
            get
            {
                return this._startingMode;
            }
            set
            {
                this._startingMode = value;
                base.RaisePropertyChanged("StartingMode", true, true);
            }
        }

        public string RunStopAddress
        {
            get
            {
                return this._runStopAddress;
            }
            set
            {
                this._runStopAddress = value;
                base.RaisePropertyChanged("RunStopAddress", true, true);
            }
        }

        public bool AutoSaveRamOnEeprom
        {
            get
            {
                return this._autoSaveRamOnEeprom;
            }
            set
            {
                this._autoSaveRamOnEeprom = value;
                base.RaisePropertyChanged("AutoSaveRamOnEeprom", true, true);
            }
        }

        public int WatchdogPeriod
        {
            get
            {
                return this._watchdogPeriod;
            }
            set
            {
                this._watchdogPeriod = value;
                base.RaisePropertyChanged("WatchdogPeriod", true, true);
            }
        }

        /// <summary>
        /// Matches the constructor default, so serializers that honor DefaultValue, such as
        /// XmlSerializer, may omit this value when it is false.
        /// </summary>
        [DefaultValue(false)]
        public bool MaintainOnFallback
        {
            get
            {
                return this._maintainOnFallback;
            }
            set
            {
                this._maintainOnFallback = value;
                base.RaisePropertyChanged("MaintainOnFallback", true, true);
            }
        }

        public PLCObjects.PlcBehavior.StringEndChars StringEndChar
        {
            get
            {
                return this._stringEndChar;
            }
            set
            {
                this._stringEndChar = value;
                base.RaisePropertyChanged("StringEndChar", true, true);
            }
        }

        /// <summary>
        /// Example: a fresh instance has watchdog 250, autosave on, StartAsPreviousState,
        /// MaintainOnFallback off, end character CR and an empty RunStopAddress.
        /// </summary>
        public CpuBehaviorConfiguration()
        {
            this._watchdogPeriod = 250;
            this._autoSaveRamOnEeprom = true;
            this._startingMode = PLCObjects.PlcBehavior.StartingModes.StartAsPreviousState;
            this._maintainOnFallback = false;
            this._stringEndChar = PLCObjects.PlcBehavior.StringEndChars.CR;
        }

        public object Clone()
        {
            // Each assignment goes through a property setter, so the new object raises one change
            // notification per setting while it is being built.
            CpuBehaviorConfiguration configuration = new CpuBehaviorConfiguration {
                AutoSaveRamOnEeprom = this.AutoSaveRamOnEeprom,
                StartingMode = this.StartingMode,
                RunStopAddress = this.RunStopAddress,
                WatchdogPeriod = this.WatchdogPeriod,
                MaintainOnFallback = this.MaintainOnFallback,
                StringEndChar = this.StringEndChar
            };
            // Called after all copies are made, so the notifications raised while building the
            // clone do not leave its state marked as changed.
            configuration.SetClean();
            return configuration;
        }

        public override void SetDeepClean()
        {
            this.SetClean();
        }

        /// <summary>
        /// With no child entities, the deep dirty state is just this object's own Dirty flag.
        /// </summary>
        public override bool IsDeepDirty()
        {
            return base.Dirty;
        }

        public override bool IsLocalDeepDirty()
        {
            return base.LocalDirty;
        }

        public override void SetLocalDeepClean()
        {
            this.SetLocalClean();
        }

        /// <summary>
        /// A source of another type, or null, is ignored and leaves every setting unchanged. Unlike
        /// Clone, the assignments are not followed by SetClean, so their notifications stand.
        /// </summary>
        public override void Load(BaseEntity source)
        {
            CpuBehaviorConfiguration configuration = source as CpuBehaviorConfiguration;
            if (configuration != null)
            {
                this.AutoSaveRamOnEeprom = configuration.AutoSaveRamOnEeprom;
                this.StartingMode = configuration.StartingMode;
                this.RunStopAddress = configuration.RunStopAddress;
                this.WatchdogPeriod = configuration.WatchdogPeriod;
                this.MaintainOnFallback = configuration.MaintainOnFallback;
                this.StringEndChar = configuration.StringEndChar;
            }
        }
    }
}
