/*
 * Holds one bit entry made of an index, an Outputs string stored in upper case, and a collection
 * of Step children, eight of which the constructor creates. The dirty checks and clean methods
 * look at the entity's own flag and then recurse into each step. Load and Clone replace the whole
 * Steps collection with a DeepCopy of the source's steps. IsDefault reports true only when Outputs
 * is empty and every step reports its own default state.
 */
using System;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper.Exceptions;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    public class BitForDrum : BaseEntity, ICloneable
    {
        #region Members

        private uint _index;
        private ObservableCollection<Step> _steps;
        private string _outputs;

        /// <summary>
        /// Bit Index
        /// </summary>
        public uint Index
        {
            get { return _index; }
            set
            {
                _index = value;
                RaisePropertyChanged("Index", true, true);
            }
        }

        /// <summary>
        /// Steps
        /// </summary>
        public ObservableCollection<Step> Steps
        {
            get { return _steps; }
            set
            {
                _steps = value;
                RaisePropertyChanged("Steps", true, true);
            }
        }

        /// <summary>
        /// Bits managed by drum
        /// </summary>
        [DefaultValue("")]
        public string Outputs
        {
            get { return _outputs; }
            set
            {

                // The comparison uses the raw incoming value. Assigning "q0" when "Q0" is stored
                // therefore still stores "Q0" again and raises a change.
                if (_outputs != value)
                {
                    // A null or empty input becomes string.Empty, so Outputs never holds null once
                    // set. Any other input is upper-cased, for example "q0.1" becomes "Q0.1".
                    _outputs = !string.IsNullOrEmpty(value) ? value.ToUpperInvariant() : string.Empty;
                    RaisePropertyChanged("Outputs", true, true);
                }
            }
        }
        #endregion

        /// <summary>
        /// Default Constructor 
        /// </summary>
        public BitForDrum()
        {
            _outputs = string.Empty;
            _steps = new ObservableCollection<Step>();
            // A new bit always starts with exactly eight default steps. Load and Clone replace
            // this collection as a whole.
            for (int i = 0; i < 8; i++)
            {
                _steps.Add(new Step());
            }
        }

        #region DEEP

        public override void SetDeepClean()
        {
            SetClean();
            foreach (Step obj in Steps.ToArray())
            {
                obj.SetDeepClean();
            }
        }

        public override bool IsDeepDirty()
        {
            if (!Dirty)
            {
                // When the own flag is clean, the answer depends only on the steps. An empty Steps
                // collection gives false.
                return Steps.Any(a => a.IsDeepDirty());
            }
            return true;
        }

        public override bool IsLocalDeepDirty()
        {
            if (!LocalDirty)
            {
                return Steps.Any(a => a.IsLocalDeepDirty());
            }
            return true;
        }

        /// <summary>
        /// Set clean the current entity and its children relying on composition relationship
        /// </summary>
        public override void SetLocalDeepClean()
        {
            SetLocalClean();

            foreach (var obj in Steps)
            {
                obj.SetLocalDeepClean();
            }         
        }


        public override void Load(BaseEntity source)
        {
            var src = source as BitForDrum;
            if (src != null)
            {
                Index = src.Index;
                Outputs = src.Outputs;
                // Replaces the collection through the setter, which raises "Steps". The existing
                // Step objects are dropped rather than updated.
                Steps = src.Steps.DeepCopy();
            }
        }

        #endregion

        /// <summary>
        /// Is the entity default
        /// </summary>
        /// <returns>True if the entity is default</returns>
        public bool IsDefault()
        {
            // An empty or null Outputs alone is not enough. All must also hold for every step, and
            // on an empty Steps collection All is true.
            if (String.IsNullOrEmpty(_outputs))
            {
                return _steps.All(step => step.IsDefault());
            }

            return false;
        }

        #region ICloneable Members

        /// <summary>
        /// Clone the entity
        /// </summary>
        /// <returns>The cloned entity</returns>
        public object Clone()
        {
            var clonedBit = new BitForDrum();
            clonedBit.Index = this._index;
            clonedBit.Outputs = this._outputs;

            // Overwrites the eight steps the constructor created with DeepCopy of this bit's
            // steps.
            clonedBit.Steps = this._steps.DeepCopy();
            return clonedBit;
        }

        #endregion

    }
}
