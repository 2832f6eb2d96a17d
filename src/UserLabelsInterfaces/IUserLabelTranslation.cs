namespace JaldeMex.Automation.SoMachineBasic.Display.UserLabelsInterfaces
{
    /// <summary>
    /// One user label: its mnemonic and its text in each language.
    /// </summary>
    public interface IUserLabelTranslation
    {
        /// <summary>
        /// Gets the mnemonic of the label.
        /// </summary>
        IUserLabelMnemonic Mnemonic { get; }

        /// <summary>
        /// Gets the text of the label in a language, or null when the label has no entry for
        /// that language.
        /// </summary>
        /// <param name="languageCode">The language code.</param>
        string this[UserLabelLanguageCode languageCode] { get; }
    }
}
