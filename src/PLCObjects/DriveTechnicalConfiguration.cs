/*
 * Holds seven index limits, one for each Motion Control operation, read from a device's catalog
 * entry or copied from another instance. Parse first zeroes every limit and then walks the nested
 * catalog dictionaries, replacing only the limits that are present and parse as integers. Every
 * setter raises a change notification unconditionally, so Reset, Parse and Load notify for each
 * limit they write, even when the value is unchanged.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    /// <summary>
    /// Per-drive index limits for the Motion Control blocks, filled from the device catalog by
    /// Parse or loaded from another configuration. This object has no child entities, so the deep
    /// dirty and clean checks only use its own flags.
    /// </summary>
    public class DriveTechnicalConfiguration : BaseEntity
    {
        /// <summary>
        /// A drive is declared in the catalog_ext with these fields
        /// </summary>
        private const string CustomConfigurationFieldName = "Configuration";
        /// <summary>
        /// These are the keys of the two nested dictionaries Parse walks through: devdesc.Custom
        /// holds Configuration, whose dictionary in turn holds DriveTechnicalConfiguration.
        /// </summary>
        private const string DriveTechnicalConfigurationFieldName = "DriveTechnicalConfiguration";

        /// <summary>
        /// The Motion Control functions use an index for each ATV to store diagnotic data
        /// This index can be defined by the application by using these properties:
        /// </summary>
        private const string McPowerAtvMaxPropertyName = "McPowerAtvMax";
        /// <summary>
        /// Each name is both a key in the inner catalog dictionary and the property name passed to
        /// RaisePropertyChanged, so renaming one changes the catalog key and the notification
        /// together.
        /// </summary>
        private const string McJogAtvMaxPropertyName = "McJogAtvMax";
        private const string McMoveVelAtvMaxPropertyName = "McMoveVelAtvMax";
        private const string McStopAtvMaxPropertyName = "McStopAtvMax";
        private const string McReadStatusAtvMaxPropertyName = "McReadStatusAtvMax";
        private const string McReadMotionStateAtvMaxPropertyName = "McReadMotionStateAtvMax";
        private const string McResetAtvMaxPropertyName = "McResetAtvMax";

        /// <summary>
        /// All limits start at 0, the same value Reset writes when the catalog gives none.
        /// </summary>
        private int _mcPowerAtvMax;
        private int _mcJogAtvMax;
        private int _mcMoveVelAtvMax;
        private int _mcStopAtvMax;
        private int _mcReadStatusAtvMax;
        private int _mcReadMotionStateAtvMax;
        private int _mcResetAtvMax;

        public int McPowerAtvMax
        {
            get { return _mcPowerAtvMax; }
            set
            {
                // There is no equality check: every assignment, including one with the same value,
                // raises a notification.
                _mcPowerAtvMax = value;
                RaisePropertyChanged(McPowerAtvMaxPropertyName);
            }
        }

        public int McJogAtvMax
        {
            get { return _mcJogAtvMax; }
            set
            {
                _mcJogAtvMax = value;
                RaisePropertyChanged(McJogAtvMaxPropertyName);
            }
        }

        public int McMoveVelAtvMax
        {
            get { return _mcMoveVelAtvMax; }
            set
            {
                _mcMoveVelAtvMax = value;
                RaisePropertyChanged(McMoveVelAtvMaxPropertyName);
            }
        }

        public int McStopAtvMax
        {
            get { return _mcStopAtvMax; }
            set
            {
                _mcStopAtvMax = value;
                RaisePropertyChanged(McStopAtvMaxPropertyName);
            }
        }

        public int McReadStatusAtvMax
        {
            get { return _mcReadStatusAtvMax; }
            set
            {
                _mcReadStatusAtvMax = value;
                RaisePropertyChanged(McReadStatusAtvMaxPropertyName);
            }
        }

        public int McReadMotionStateAtvMax
        {
            get { return _mcReadMotionStateAtvMax; }
            set
            {
                _mcReadMotionStateAtvMax = value;
                RaisePropertyChanged(McReadMotionStateAtvMaxPropertyName);
            }

        }

        public int McResetAtvMax
        {
            get { return _mcResetAtvMax; }
            set
            {
                _mcResetAtvMax = value;
                RaisePropertyChanged(McResetAtvMaxPropertyName);
            }
        }

        /// <summary>
        /// Parse expects devdesc.Custom, and each nested entry it reads, to be a dictionary with
        /// string keys and object values.
        /// </summary>
        public void Parse(Device devdesc)
        {
            // Reset the fields which are not provided in this custom field
            Reset();

            // Fetch DriveManager specific data from the catalog
            IDictionary<string, object> custom = devdesc.Custom;

            // If either the Configuration key or the DriveTechnicalConfiguration key is missing,
            // parsing ends with all limits left at 0.
            if (custom.ContainsKey(CustomConfigurationFieldName))
            {
                // It is a Dictionary<string, object> in fact
                custom = custom[CustomConfigurationFieldName] as IDictionary<string, object>;
                if (custom.ContainsKey(DriveTechnicalConfigurationFieldName))
                {
                    custom = custom[DriveTechnicalConfigurationFieldName] as IDictionary<string, object>;
                    int tempInt;

                    // Each value goes through ToString before TryParse, so both a boxed integer
                    // and a numeric string work; for example {McJogAtvMax: "4", McStopAtvMax: "x"}
                    // sets McJogAtvMax to 4 and leaves McStopAtvMax at 0 from Reset, as an absent
                    // key also does.
                    if (custom.ContainsKey(McJogAtvMaxPropertyName) && int.TryParse(custom[McJogAtvMaxPropertyName].ToString(), out tempInt))
                    {
                        McJogAtvMax = tempInt;
                    }
                    if (custom.ContainsKey(McMoveVelAtvMaxPropertyName) && int.TryParse(custom[McMoveVelAtvMaxPropertyName].ToString(), out tempInt))
                    {
                        McMoveVelAtvMax = tempInt;
                    }
                    if (custom.ContainsKey(McPowerAtvMaxPropertyName) && int.TryParse(custom[McPowerAtvMaxPropertyName].ToString(), out tempInt))
                    {
                        McPowerAtvMax = tempInt;
                    }
                    if (custom.ContainsKey(McReadMotionStateAtvMaxPropertyName) && int.TryParse(custom[McReadMotionStateAtvMaxPropertyName].ToString(), out tempInt))
                    {
                        McReadMotionStateAtvMax = tempInt;
                    }
                    if (custom.ContainsKey(McReadStatusAtvMaxPropertyName) && int.TryParse(custom[McReadStatusAtvMaxPropertyName].ToString(), out tempInt))
                    {
                        McReadStatusAtvMax = tempInt;
                    }
                    if (custom.ContainsKey(McResetAtvMaxPropertyName) && int.TryParse(custom[McResetAtvMaxPropertyName].ToString(), out tempInt))
                    {
                        McResetAtvMax = tempInt;
                    }
                    if (custom.ContainsKey(McStopAtvMaxPropertyName) && int.TryParse(custom[McStopAtvMaxPropertyName].ToString(), out tempInt))
                    {
                        McStopAtvMax = tempInt;
                    }
                }
            }
        }

        /// <summary>
        /// Zeroes every limit so that values from a previously parsed device do not survive when
        /// the new catalog entry omits them.
        /// </summary>
        private void Reset()
        {
            McJogAtvMax = 0;
            McMoveVelAtvMax = 0;
            McPowerAtvMax = 0;
            McReadMotionStateAtvMax = 0;
            McReadStatusAtvMax = 0;
            McResetAtvMax = 0;
            McStopAtvMax = 0;
        }

        /// <summary>
        /// Deep clean and local deep clean clear separate flags: this one clears Dirty through
        /// SetClean, while SetLocalDeepClean clears LocalDirty.
        /// </summary>
        public override void SetDeepClean()
        {
            SetClean();
        }

        public override bool IsDeepDirty()
        {
            return Dirty;
        }

        /// <summary>
        /// Copies the limits of another drive configuration; any other source is ignored.
        /// </summary>
        public override void Load(BaseEntity source)
        {
            // Copying goes through the setters, so each of the seven limits raises a notification
            // on this object even when it equals the source.
            var src = source as DriveTechnicalConfiguration;
            if (src != null)
            {
                McPowerAtvMax = src.McPowerAtvMax;
                McJogAtvMax = src.McJogAtvMax;
                McMoveVelAtvMax = src.McMoveVelAtvMax;
                McStopAtvMax = src.McStopAtvMax;
                McReadStatusAtvMax = src.McReadStatusAtvMax;
                McReadMotionStateAtvMax = src.McReadMotionStateAtvMax;
                McResetAtvMax = src.McResetAtvMax;
            }
        }

        /// <summary>
        /// Reports LocalDirty, the flag SetLocalDeepClean clears, separately from the Dirty flag
        /// used by IsDeepDirty.
        /// </summary>
        public override bool IsLocalDeepDirty()
        {
            return LocalDirty;
        }

        public override void SetLocalDeepClean()
        {
            SetLocalClean();
        }
    }
}
