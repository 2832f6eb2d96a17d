/*
 * Tracks a step's two flags, Used and Available, as an entity whose setters raise change
 * notifications. Clone and Load copy both flags through those setters. IsDefault reports whether
 * the flags still hold their initial values.
 */
using System;
using System.ComponentModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    public class Step: BaseEntity, ICloneable
    {
        #region Properties

        private bool _used;

        [DefaultValue(false)]
        public bool Used
        {
            get
            {
                return _used;
            }
            set
            {
                _used = value;
                RaisePropertyChanged("Used", true, true);
            }
        }

        #endregion
        
        /// <summary>
        /// Starts true to match DefaultValue(true). XmlSerializer omits a true value on write, and
        /// a reload then keeps this initialiser.
        /// </summary>
        private bool _available = true;

        [DefaultValue(true)]
        public bool Available
        {
            get
            {
                return _available;
            }
            set
            {
                _available = value;
                RaisePropertyChanged("Available", true, true);
            }
        }


        #region ICloneable

        /// <summary>
        /// Clone the current instance of Step
        /// </summary>
        public object Clone()
        {
            // Filled through the setters, so the new instance raises its own Used and Available
            // notifications.
            return new Step
            {
                Available = this._available,
                Used = this._used
            };
        }

        #endregion

        #region Others interfaces

        public override void Load(BaseEntity source)
        {
            // A null source, or one that is not a Step, leaves this step unchanged.
            var src = source as Step;
            if (src != null)
            {
                Used = src.Used;
                Available = src.Available;
            }
        }

        public override void SetDeepClean()
        {
            SetClean();
        }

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

        public bool IsDefault()
        {
            // True only when Used is false and Available is true, the two initial values. For
            // example, a step with Used set to true is not default.
            return !_used && _available;
        }

        #endregion
    }
}
