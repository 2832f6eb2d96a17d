using System.ComponentModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    /// <summary>
    /// Dedicated input entity class
    /// </summary>
    public class DedicatedInput : BaseEntity, System.ICloneable
    {
        private uint _index;

        private bool _editable;

        private bool _activated;

        /// <summary>
        /// A new input starts out available. Editable, Activated and Index start at their defaults.
        /// </summary>
        private bool _isAvailable = true;

        /// <summary>
        /// Gets and sets the DedicatedInput Property
        /// </summary>
        public uint Index
        {
            get
            {
                return _index;
            }

            set
            {
                // The change event is raised only when the value actually differs, so assigning
                // the same value leaves the entity unchanged.
                if (_index != value)
                {
                    _index = value;
                    RaisePropertyChanged("Index", true, true);
                }
            }
        }

        /// <summary>
        /// Gets and sets the Editable Property
        /// </summary>
        [DefaultValue(false)]
        public bool Editable
        {
            get
            {
                return _editable;
            }

            set
            {
                if (_editable != value)
                {
                    _editable = value;
                    RaisePropertyChanged("Editable", true, true);
                }
            }
        }

        /// <summary>
        /// Gets and sets the Activated Property
        /// </summary>
        [DefaultValue(false)]
        public bool Activated
        {
            get
            {
                return _activated;
            }

            set
            {
                if (_activated != value)
                {
                    _activated = value;
                    RaisePropertyChanged("Activated", true, true);
                }
            }
        }

        /// <summary>
        /// Gets and sets the IsAvailable Property
        /// </summary>
        public bool IsAvailable
        {
            get
            {
                return _isAvailable;
            }

            set
            {
                if (_isAvailable != value)
                {
                    _isAvailable = value;
                    RaisePropertyChanged("IsAvailable", true, true);
                }
            }
        }

        #region IClone implementation

        /// <summary>
        /// Clone this instance of DedicatedInput
        /// </summary>
        /// <returns>An instance of DedicatedInput resulted by the cloning process</returns>
        public object Clone()
        {
            // The copy is built through the property setters, so each value that differs from its
            // default raises a change event on the new instance.
            return new DedicatedInput
            {
                Index = _index,
                Editable = _editable,
                Activated = _activated,
                IsAvailable = _isAvailable
            };
        }

        #endregion

        #region Overrides of BaseEntity

        /// <summary>
        /// Sets all entities returned by GetContainedEntities "Clean"
        /// </summary>
        public override void SetDeepClean()
        {
            // This entity contains no other entities, so cleaning it deeply is the same as
            // cleaning only itself.
            this.SetClean();
        }

        /// <summary>
        /// Checks if this entity or one of its containees is "Dirty"
        /// </summary>
        /// <returns>
        /// true if entity and at least one of its containees is "Dirty"; otherwise false
        /// </returns>
        public override bool IsDeepDirty()
        {
            // With no contained entities, the deep dirty state is just this entity's own flag.
            return this.Dirty;
        }
        #endregion

        #region Overrides of BaseEntity

        /// <summary>
        /// Checks if this entity or one of its containees is local "Dirty".
        /// </summary>
        /// <returns>
        /// true if this entity is local "Dirty"; otherwise false
        /// </returns>
        public override bool IsLocalDeepDirty()
        {
            return this.LocalDirty;
        }

        #endregion

        #region Overrides of BaseEntity

        /// <summary>
        /// This method is used to clean this entity and all containees.
        /// </summary>
        public override void SetLocalDeepClean()
        {
            this.SetLocalClean();
        }

        #endregion

        #region Overrides of BaseEntity

        /// <summary>
        /// Loads the specified source entity and all containees.
        /// </summary>
        /// <param name="source">The source entity.</param>
        public override void Load(BaseEntity source)
        {
            // A source that is null or of another type is ignored and the current values are kept.
            // Loading goes through the setters, so each value that changes raises a change event.
            DedicatedInput sourceDedicatedInput = source as DedicatedInput;
            if (sourceDedicatedInput != null)
            {
                Index = sourceDedicatedInput.Index;
                Editable = sourceDedicatedInput.Editable;
                Activated = sourceDedicatedInput.Activated;
                IsAvailable = sourceDedicatedInput.IsAvailable;
            }
        }

        #endregion
    }
}
