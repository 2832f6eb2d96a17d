using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects
{
    /// <summary>
    /// Represents an PTO Reflex Output
    /// </summary>
    [Serializable]
    public class ReflexOutput : BaseEntity, ICloneable
    {
        #region Fields

        /// <summary>
        /// _mapping index
        /// </summary>
        private uint _mappingIndex;

        /// <summary>
        /// _index
        /// </summary>
        private uint _index;

        /// <summary>
        /// _activated
        /// </summary>
        private bool _activated;

        /// <summary>
        /// _LessThanS0
        /// </summary>
        private bool _lessThanS0;

        /// <summary>
        /// _GreaterOrEqualThanS0
        /// </summary>
        private bool _greaterOrEqualThanS0;

        /// <summary>
        /// _GreaterOrEqualThanS1
        /// </summary>
        private bool _greaterOrEqualThanS1;

        /// <summary>
        /// bool indicating whether user is allowed to edit bits of this reflex
        /// </summary>
        private bool _editable;

        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets MappingIndex
        /// </summary>
        public uint MappingIndex
        {
            // Every setter in this class compares before it assigns, so loading or cloning equal
            // values leaves the object clean.
            get
            {
                return this._mappingIndex;
            }

            set
            {
                if (this._mappingIndex != value)
                {
                    this._mappingIndex = value;
                    this.RaisePropertyChanged("MappingIndex", true);
                }
            }
        }

        /// <summary>
        /// Gets or sets index
        /// </summary>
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
        /// Gets or sets Activated
        /// </summary>
        public bool Activated
        {
            get
            {
                return this._activated;
            }

            set
            {
                if (this._activated != value)
                {
                    this._activated = value;
                    this.RaisePropertyChanged("Activated", true);
                }
            }
        }

        /// <summary>
        /// Gets or sets LessThanS0
        /// </summary>
        public bool LessThanS0
        {
            get
            {
                return this._lessThanS0;
            }

            set
            {
                if (this._lessThanS0 != value)
                {
                    this._lessThanS0 = value;
                    this.RaisePropertyChanged("LessThanS0", true);
                }
            }
        }

        /// <summary>
        /// Gets or sets GreaterOrEqualThanS0
        /// </summary>
        public bool GreaterOrEqualThanS0
        {
            get
            {
                return this._greaterOrEqualThanS0;
            }

            set
            {
                if (this._greaterOrEqualThanS0 != value)
                {
                    this._greaterOrEqualThanS0 = value;
                    this.RaisePropertyChanged("GreaterOrEqualThanS0", true);
                }
            }
        }

        /// <summary>
        /// Gets or sets GreaterOrEqualThanS1
        /// </summary>
        public bool GreaterOrEqualThanS1
        {
            get
            {
                return this._greaterOrEqualThanS1;
            }

            set
            {
                if (this._greaterOrEqualThanS1 != value)
                {
                    this._greaterOrEqualThanS1 = value;
                    this.RaisePropertyChanged("GreaterOrEqualThanS1", true);
                }
            }
        }

        /// <summary>
        /// Gets or sets Editable Bit for bit editing purpose
        /// </summary>
        public bool Editable
        {
            get
            {
                return this._editable;
            }

            set
            {
                if (_editable != value)
                {
                    _editable = value;
                    RaisePropertyChanged("Editable", true);
                }
            }
        }

        #endregion

        /// <summary>
        /// Clone a new ReflexOutput object
        /// </summary>
        /// <returns>The clone ReflexOutput object</returns>
        public Object Clone()
        {
            // The setters run on a fresh object, so the clone is dirty whenever any copied value
            // differs from its default. No SetClean call follows, unlike the AnalogIoStatus clone.
            return new ReflexOutput
                {
                    Index = this._index,
                    MappingIndex = this._mappingIndex,
                    Activated = this._activated,
                    LessThanS0 = this._lessThanS0,
                    GreaterOrEqualThanS0 = this._greaterOrEqualThanS0,
                    GreaterOrEqualThanS1 = this._greaterOrEqualThanS1,
                    Editable = this._editable,
                };
        }

        /// <summary>
        /// Sets the deep clean.
        /// </summary>
        public override void SetDeepClean()
        {
            SetClean();
        }

        /// <summary>
        /// Determines whether [is deep dirty].
        /// </summary>
        /// <returns><c>true</c> if [is deep dirty]; otherwise, <c>false</c>.</returns>
        public override bool IsDeepDirty()
        {
           return Dirty;
        }

        /// <summary>
        /// Determines whether [is local deep dirty].
        /// </summary>
        /// <returns><c>true</c> if [is local deep dirty]; otherwise, <c>false</c>.</returns>
        public override bool IsLocalDeepDirty()
        {
            return LocalDirty;
        }

        /// <summary>
        /// Sets the local deep clean.
        /// </summary>
        public override void SetLocalDeepClean()
        {
            SetLocalClean();
        }

        /// <summary>
        /// Loads the specified source.
        /// </summary>
        /// <param name="source">The source.</param>
        public override void Load(BaseEntity source)
        {
            // A source that is not a ReflexOutput is ignored silently.
            ReflexOutput loadSource = source as ReflexOutput;

            if (loadSource != null)
            {
                // Assigning in this order raises changes for the fields that differ, one at a
                // time. Listeners may see a partly loaded state in between.
                this.MappingIndex = loadSource.MappingIndex;
                this.Index = loadSource.Index;
                this.Activated = loadSource.Activated;
                this.LessThanS0 = loadSource.LessThanS0;
                this.GreaterOrEqualThanS0 = loadSource.GreaterOrEqualThanS0;
                this.GreaterOrEqualThanS1 = loadSource.GreaterOrEqualThanS1;
                this.Editable = loadSource.Editable;
            }
        }
    }
}
