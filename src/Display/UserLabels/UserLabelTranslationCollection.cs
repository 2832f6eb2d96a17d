using System.Collections.ObjectModel;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.UserLabels
{
    /// <summary>
    /// Translations keyed by mnemonic value, which Add keeps unique.
    /// </summary>
    public class UserLabelTranslationCollection : ObservableCollection<UserLabelTranslation>
    {
        /// <summary>
        /// Checks to see if an existing mnemonic value is present in the collection
        /// </summary>
        /// <param name="mnemonicValue"></param>
        /// <returns></returns>
        public bool IsExist(string mnemonicValue)
        {
            string mnemonicToFind = mnemonicValue;
            // Throws if any stored translation has a null Mnemonic.
            return Items.Any(item => item.Mnemonic.Value == mnemonicToFind);
        }

        internal void Load(UserLabelTranslationCollection userLabelTranslationCollection)
        {
            foreach (var translationToLoad in userLabelTranslationCollection)
            {
                UserLabelTranslation translation;

                // Existing mnemonics are loaded into place; new ones are added to Items directly,
                // which bypasses collection change notifications.
                if (IsExist(translationToLoad.Mnemonic.Value))
                {
                    translation = Items.Single(item => item.Mnemonic.Value == translationToLoad.Mnemonic.Value);
                    translation.Load(translationToLoad);
                }
                else
                    Items.Add(translationToLoad);
            }
        }

        /// <summary>
        /// Adds a new mnemonic, will throw an exception if a mnemonic already exist
        /// </summary>
        /// <param name="mnemonicValue"></param>
        /// <returns></returns>
        public UserLabelTranslation Add(string mnemonicValue)
        {
            // check if mnemonic already exist
            if (IsExist(mnemonicValue))
            {
                // Duplicate mnemonic values are refused, keeping Single lookups valid.
                throw new System.InvalidOperationException(string.Format("The mnemonic \"{0}\" already exist and cannot be added to the collection", mnemonicValue));
            }

            var mnemonic = new UserLabelMnemonic(mnemonicValue);
            var translation = new UserLabelTranslation(mnemonic);
            base.Add(translation);
            return translation;
        }

        /// <summary>
        /// Removes a mnemonic from the collection
        /// </summary>
        /// <param name="mnemonicValue"></param>
        /// <returns></returns>
        public bool Remove(string mnemonicValue)
        {
            if (!IsExist(mnemonicValue))
                return false;

            // Removing through the base collection raises CollectionChanged, so observers are told
            // of the removal.
            var itemValue = Items.SingleOrDefault(item => item.Mnemonic.Value == mnemonicValue);
            base.Remove(itemValue);
            return true;
        }
    }
}
