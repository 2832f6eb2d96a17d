using JaldeMex.Automation.SoMachineBasic.Display.UserLabelsInterfaces;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.UserLabels
{
    /// <summary>
    /// Wraps the key string that identifies one translation row.
    /// </summary>
    public class UserLabelMnemonic : BaseEntity, IUserLabelMnemonic
    {
        public const string ValuePropertyName = "Value";

        private string _value;

        public UserLabelMnemonic()
        {
        }

        public UserLabelMnemonic(string value)
        {
            // Goes through the setter, so a non-null value raises a change notification during
            // construction.
            Value = value;
        }

        #region IUndoRedo Implementation
        /// <summary>
        /// Mark all the object tree as clean
        /// </summary>
        public override void SetDeepClean()
        {
            SetClean();
        }

        /// <summary>
        /// Returns whether the global object tree is dirty
        /// </summary>
        public override bool IsDeepDirty()
        {
            return Dirty;
        }

        /// <summary>
        /// Returns whether the local object tree is dirty
        /// </summary>
        public override bool IsLocalDeepDirty()
        {
            return LocalDirty;
        }

        /// <summary>
        /// Clean the whole object tree associate to the local dirty flags
        /// </summary>
        public override void SetLocalDeepClean()
        {
            SetLocalClean();
        }

        /// <summary>
        /// Iterates over the tree source to load all information to this
        /// </summary>
        /// <param name="source"></param>
        public override void Load(BaseEntity source)
        {
            // A source of another type is ignored.
            var tmp = source as UserLabelMnemonic;
            if (tmp == null)
                return;
            Value = tmp.Value;
        }
        #endregion

        #region IUserLabelMnemonic
        public string Value
        {
            get { return _value; }
            set
            {
                // Null and equal strings short-circuit; changing to null still notifies.
                if (_value == value)
                    return;
                _value = value;
                RaisePropertyChanged(ValuePropertyName);
            }
        }
        #endregion
    }
}
