using JaldeMex.Automation.SoMachineBasic.Display.UserLabelsInterfaces;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.UserLabels
{
    /// <summary>
    /// One selectable display language, identified by its code, with flags for activation,
    /// reference and resolved roles.
    /// </summary>
    public class UserLabelLanguage : BaseEntity, IUserLabelLanguage
    {
        public const string NamePropertyName = "Name";
        public const string CodePropertyName = "Code";
        public const string IsActivatedPropertyName = "IsActivated";
        public const string IsReferenceLanguagePropertyName = "IsReferenceLanguage";
        public const string IsResolvedLanguagePropertyName = "IsResolvedLanguage";

        private UserLabelLanguageCode _code;
        private string _name;
        private bool _isActivated;
        private bool _isReferenceLanguage;
        private bool _isResolvedLanguage;

        public UserLabelLanguage()
        {
        }

        public UserLabelLanguage(UserLabelLanguageCode code, string name)
        {
            // Rejects both null and empty names, though the exception type names only null.
            if (string.IsNullOrEmpty(name))
            {
                throw new System.ArgumentNullException("name");
            }

            _code = code;
            _name = name;
        }

        /// <summary>
        /// Gets or sets the flag that indicates if a language is activated
        /// </summary>
        public bool IsActivated
        {
            get { return _isActivated; }
            set
            {
                // Notifies only on a real change, so reassigning the same value does not mark the
                // entity dirty through notification.
                if (_isActivated != value)
                {
                    _isActivated = value;
                    RaisePropertyChanged(IsActivatedPropertyName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the flag that indicates if a language is the reference activated one or not
        /// </summary>
        public bool IsReferenceLanguage
        {
            get { return _isReferenceLanguage; }
            set
            {
                if (_isReferenceLanguage != value)
                {
                    _isReferenceLanguage = value;
                    RaisePropertyChanged(IsReferenceLanguagePropertyName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the flag that indicates if a language is the resolved language or not
        /// </summary>
        /// <remarks>
        /// Resolved language means that the language will be sent
        /// to the user in absence of language translation requested by the user
        /// </remarks>
        public bool IsResolvedLanguage
        {
            get { return _isResolvedLanguage; }
            set
            {
                if (_isResolvedLanguage != value)
                {
                    _isResolvedLanguage = value;
                    RaisePropertyChanged(IsResolvedLanguagePropertyName);
                }
            }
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
            var tmp = source as UserLabelLanguage;
            if (tmp == null)
                return;

            // Code is copied too, so after loading this entry takes the source's code even if it
            // differed.
            Code = tmp.Code;
            Name = tmp.Name;
            // Each setter notifies only on change, so loading identical values raises no
            // notifications.
            IsActivated = tmp.IsActivated;
            IsReferenceLanguage = tmp.IsReferenceLanguage;
            IsResolvedLanguage = tmp.IsResolvedLanguage;
        }
        #endregion

        #region IUserLanguage Implementation

        /// <summary>
        /// Gets or sets the language code
        /// </summary>
        public UserLabelLanguageCode Code
        {
            get { return _code; }
            set
            {
                // Equal codes return early without notification.
                if (_code == value)
                    return;
                _code = value;
                RaisePropertyChanged(CodePropertyName);
            }
        }

        /// <summary>
        /// Gets or sets the language name
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                // String comparison is by value, so an equal but distinct string raises no
                // notification.
                if (_name == value)
                    return;
                _name = value;
                RaisePropertyChanged(NamePropertyName);
            }
        }
        #endregion
    }
}
