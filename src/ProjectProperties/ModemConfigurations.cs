using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;

namespace JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties
{
    /// <summary>
    /// Represents the modem configurations (List of configuration)
    /// </summary>
    public class ModemConfigurations : BaseEntity
    {
        #region Fields

        /// <summary>
        /// Created once and never replaced, so the CollectionChanged handler attached in the
        /// constructor covers every later change to the list.
        /// </summary>
        private readonly ObservableCollection<SerialLineConfigurationEntity> _modemConfigurationEntities;

        #endregion Fields

        #region Properties

        public ObservableCollection<SerialLineConfigurationEntity> ModemConfigurationEntities
        {
            get { return _modemConfigurationEntities; }
        }

        #endregion Properties

        #region Constructor and Destructor

        /// <summary>
        /// Constructor
        /// </summary>
        public ModemConfigurations()
        {
            _modemConfigurationEntities = new ObservableCollection<SerialLineConfigurationEntity>();

            //add events
            ModemConfigurationEntities.CollectionChanged += ModemConfigurationsEntitiesCollectionChanged;
        }

        #endregion Constructor and Destructor

        #region Method

        /// <summary>
        /// Sends a signal to all included aggregated or composed entities to set the status to not modified.
        /// </summary>
        public override void SetDeepClean()
        {
            // Additions, removals and resets of the list reach Dirty through the CollectionChanged
            // handler; changes inside an entry are the entry's own.
            SetClean();
            foreach (SerialLineConfigurationEntity entity in ModemConfigurationEntities)
            {
                entity.SetDeepClean();
            }
        }

        /// <summary>
        /// Identifies if this entity is changed.
        /// </summary>
        /// <returns>True if the entity is changed, false otherwise.</returns>
        public override Boolean IsDeepDirty()
        {
            return Dirty || ModemConfigurationEntities.Any(entity => entity.IsDeepDirty());
        }

        /// <summary>
        /// Identifies if this entity is out of sync with database.
        /// </summary>
        /// <returns>True if the entity is not synchronized with database, false otherwise.</returns>
        public override Boolean IsLocalDeepDirty()
        {
            return LocalDirty || ModemConfigurationEntities.Any(entity => entity.IsLocalDeepDirty());
        }

        /// <summary>
        /// Sends a signal to all included aggregated or composed entities to set the status to synchronized with database.
        /// </summary>
        public override void SetLocalDeepClean()
        {
            SetLocalClean();
            foreach (SerialLineConfigurationEntity entity in ModemConfigurationEntities)
            {
                entity.SetLocalDeepClean();
            }
        }

        /// <summary>
        /// Updates the property from the source object.
        /// </summary>
        /// <param name="source">The object from which to update the property</param>
        public override void Load(BaseEntity source)
        {
            // A null source or one of another type leaves the list unchanged.
            var modemConfigurationsToLoad = source as ModemConfigurations;
            if (modemConfigurationsToLoad != null)
            {
                // Clear and each Add raise CollectionChanged, so one Load reports one reset plus
                // one change per added entry.
                ModemConfigurationEntities.Clear();
                foreach (SerialLineConfigurationEntity serialLineConfigurationEntity in modemConfigurationsToLoad.ModemConfigurationEntities)
                {
                    // Entries the source holds more than once, by their Equals, are added only
                    // once.
                    if (!ModemConfigurationEntities.Contains(serialLineConfigurationEntity))
                    {
                        ModemConfigurationEntities.Add(serialLineConfigurationEntity);
                    }
                }
            }
        }

        #endregion Method

        #region Event for Sub-Component

        /// <summary>
        /// child entity is changed
        /// </summary>
        private void ModemConfigurationsEntitiesCollectionChanged(Object sender, NotifyCollectionChangedEventArgs e)
        {
            // Every list change, including those made by Load, is reported as a change of
            // ModemConfigurationEntities.
            RaisePropertyChanged("ModemConfigurationEntities", true, true);
        }

        #endregion Event for Sub-Component
    }
}
