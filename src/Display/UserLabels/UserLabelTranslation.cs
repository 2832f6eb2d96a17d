using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Display.UserLabelsInterfaces;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.UserLabels
{
    /// <summary>
    /// One mnemonic with a text per language code.
    /// </summary>
    public class UserLabelTranslation : BaseEntity, IUserLabelTranslation
    {
        private UserLabelMnemonic _mnemonic;
        private Dictionary<UserLabelLanguageCode, string> _translationValues;

        /// <summary>
        /// Constructor for the UserLabelTranslation class 
        /// </summary>
        public UserLabelTranslation()
        {
            _translationValues = new Dictionary<UserLabelLanguageCode, string>();
            // Every language code starts with an empty string, so the indexer never finds a
            // missing key for a declared code.
            DisplayUserLabelsConfiguration.AllLanguageCodes.ToList().ForEach(item => _translationValues.Add(item, string.Empty));
        }

        /// <summary>
        /// Constructor for the UserLabelTranslation class with a mnemonic
        /// </summary>
        public UserLabelTranslation(UserLabelMnemonic mnemonic)
            : this()
        {
            // Only this constructor rejects null; the Mnemonic setter accepts it.
            if (mnemonic == null)
            {
                throw new System.ArgumentNullException("mnemonic");
            }

            Mnemonic = mnemonic;
        }

        /// <summary>
        /// Mnemonic property used to get or set the mnemonic in the UserLabelTranslation Class
        /// </summary>
        public UserLabelMnemonic Mnemonic
        {
            get
            {
                return _mnemonic;
            }

            set
            {
                // Assigns without notification, so mnemonic changes do not reach the change
                // tracking through this object.
                _mnemonic = value;
            }
        }

        /// <summary>
        /// TranslationValues holds a dictionary of all the Language Codes and their corresponding
        /// Translation values
        /// </summary>
        public Dictionary<UserLabelLanguageCode, string> TranslationValues
        {
            get { return _translationValues; }
        }

        /// <summary>
        /// Returns a value corresponding to a language code
        /// </summary>
        /// <param name="languageCode"></param>
        public string this[UserLabelLanguageCode languageCode]
        {
            get
            {
                // Unknown codes read as null, distinct from the empty string of an untranslated
                // code.
                if (!_translationValues.ContainsKey(languageCode))
                    return null;

                return _translationValues[languageCode];
            }
            set
            {
                // Writes to unknown codes are silently dropped rather than adding a key.
                if (!_translationValues.ContainsKey(languageCode))
                    return;

                if (_translationValues[languageCode] == value)
                    return;

                _translationValues[languageCode] = value;
                // The property name is the code in brackets, e.g. "[English]" style, matching
                // indexer binding syntax.
                RaisePropertyChanged(string.Format("[{0}]", languageCode));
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
            var tmp = source as UserLabelTranslation;
            if (tmp == null)
                return;
            // The mnemonic object is taken by reference, so this translation and the source share
            // it afterwards; the texts are copied into this translation's own dictionary.
            Mnemonic = tmp.Mnemonic;
            foreach (var pair in tmp._translationValues)
                this[pair.Key] = pair.Value;
        }
        #endregion

        #region Implementation of IUserLabelTranslation

        IUserLabelMnemonic IUserLabelTranslation.Mnemonic
        {
            get { return _mnemonic; }
        }
        #endregion
    }
}
