/*
 * Keeps the set of languages and the mnemonic translations for user labels, and exposes them
 * through IUserLabelConfiguration. Construction adds one UserLabelLanguage for each
 * UserLabelLanguageCode value, named after the enum member, and creates an empty translation
 * collection. Dirty checks and cleaning walk down into every language and translation. Load merges
 * another configuration into this one: languages are updated in place by matching code, while the
 * translation collection is emptied and refilled from the source.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Display.UserLabelsInterfaces;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.UserLabels
{
    public class DisplayUserLabelsConfiguration : BaseEntity, IUserLabelConfiguration
    {
        public const string LanguagesPropertyName = "Languages";
        public const string TranslationsPropertyName = "Translations";

        private UserLabelTranslationCollection _translations;
        /// <summary>
        /// Initialized here rather than in the constructor, so it already exists when the
        /// constructor calls FillDefaultLanguages to add to it.
        /// </summary>
        private ObservableCollection<UserLabelLanguage> _languages = new ObservableCollection<UserLabelLanguage>();

        /// <summary>
        /// Gets the languages available
        /// </summary>
        public ObservableCollection<UserLabelLanguage> Languages
        {
            get { return _languages; }
            set
            {
                // Unlike Translations, there is no equality check, so assigning the same
                // collection again still raises the notification.
                _languages = value;
                RaisePropertyChanged(LanguagesPropertyName);
            }
        }

        /// <summary>
        /// Gets or sets mnemonics assigned to the translations
        /// </summary>
        public UserLabelTranslationCollection Translations
        {
            get { return _translations; }
            set
            {
                // Reference comparison: assigning the collection already held raises no
                // notification.
                if (_translations == value)
                    return;
                _translations = value;
                RaisePropertyChanged(TranslationsPropertyName);
            }
        }

        public DisplayUserLabelsConfiguration()
        {
            FillDefaultLanguages();
            _translations = new UserLabelTranslationCollection();
        }

        public static IEnumerable<UserLabelLanguageCode> AllLanguageCodes
        {
            // Enumerates the enum again on each access; UserLabelTranslation uses it to give every
            // new translation an empty text for each code.
            get { return System.Enum.GetValues(typeof(UserLabelLanguageCode)).Cast<UserLabelLanguageCode>(); }
        }

        /// <summary>
        /// Fills the languages available by default.
        /// </summary>
        private void FillDefaultLanguages()
        {
            foreach (UserLabelLanguageCode languageCode in System.Enum.GetValues(typeof(UserLabelLanguageCode)))
            {
                // The display name is the enum member's own identifier, so a language's Name
                // starts out matching its Code.
                _languages.Add(new UserLabelLanguage(languageCode, System.Enum.GetName(typeof(UserLabelLanguageCode), languageCode)));
            }
        }

        #region IUndoRedo Implementation

        /// <summary>
        /// Mark all the object tree as clean
        /// </summary>
        public override void SetDeepClean()
        {
            SetClean();
            Languages.ToList().ForEach(item => item.SetDeepClean());
            Translations.ToList().ForEach(item => item.SetDeepClean());
        }

        /// <summary>
        /// Returns whether the global object tree is dirty
        /// </summary>
        public override bool IsDeepDirty()
        {
            // Any stops at the first dirty language or translation; only the global flags are
            // looked at here, and the local ones are handled by IsLocalDeepDirty.
            return Dirty
                || Languages.Cast<BaseEntity>().Any(a => a.IsDeepDirty())
                || Translations.Cast<BaseEntity>().Any(a => a.IsDeepDirty());
        }

        /// <summary>
        /// Returns whether the local object tree is dirty
        /// </summary>
        public override bool IsLocalDeepDirty()
        {
            return LocalDirty
                || Languages.Cast<BaseEntity>().Any(a => a.IsLocalDeepDirty())
                || Translations.Cast<BaseEntity>().Any(a => a.IsLocalDeepDirty());
        }

        /// <summary>
        /// Clean the whole object tree associate to the local dirty flags
        /// </summary>
        public override void SetLocalDeepClean()
        {
            SetLocalClean();
            foreach (var lang in Languages)
            {
                lang.SetLocalDeepClean();
            }
            foreach (var tr in Translations)
            {
                tr.SetLocalDeepClean();
            }
        }

        /// <summary>
        /// Iterates over the tree source to load all information to this
        /// </summary>
        /// <param name="source"></param>
        public override void Load(BaseEntity source)
        {
            var tmp = source as DisplayUserLabelsConfiguration;
            if (tmp == null)
                return;
            foreach (var languageToLoad in tmp.Languages)
            {
                UserLabelLanguage currentLanguageToLoad = languageToLoad;
                // Matching is by Code only, so codes must be unique in Languages or
                // SingleOrDefault throws; a source language whose code has no counterpart here is
                // skipped.
                var currentLanguage = Languages.SingleOrDefault(item => item.Code == currentLanguageToLoad.Code);
                if (currentLanguage != null)
                    currentLanguage.Load(languageToLoad);
            }
            // Clearing first means Translations.Load finds no existing mnemonics, so each source
            // translation object is added as is rather than copied; if a mnemonic value repeats in
            // the source, the later entry is loaded into the one added first.
            Translations.Clear();
            Translations.Load(tmp.Translations);
        }
        #endregion

        #region IUserLabelConfiguration

        /// <summary>
        /// Gets the activated languages
        /// </summary>
        public IUserLabelLanguage[] ActivatedLanguages
        {
            // Builds a new array on each read, keeping the order of Languages.
            get { return Languages.Where(item => item.IsActivated).ToArray(); }
        }

        /// <summary>
        /// Gets the list of mnemonics
        /// </summary>
        public IUserLabelMnemonic[] Mnemonics
        {
            get
            {
                // Keeps one mnemonic for each distinct Value, the first one met: translations with
                // mnemonics "A", "B", "A" give two entries, the first "A" object and "B".
                return Translations.Select(translation => translation.Mnemonic)
                                   .GroupBy(mnemonic => mnemonic.Value)
                                   .Select(grp => grp.First()).ToArray();
            }
        }

        /// <summary>
        /// Gets the translations
        /// </summary>
        IUserLabelTranslation[] IUserLabelConfiguration.Translations
        {
            // Returns a snapshot array, so adding or removing translations afterwards does not
            // change an array already handed out.
            get { return _translations.ToArray(); }
        }
        #endregion
    }
}
