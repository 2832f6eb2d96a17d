namespace JaldeMex.Automation.SoMachineBasic.Display.UserLabelsInterfaces
{
    /// <summary>
    /// The user labels of a project, as read by the UMS labels file generator.
    /// </summary>
    public interface IUserLabelConfiguration
    {
        /// <summary>
        /// Gets the languages to export, in display order.
        /// </summary>
        IUserLabelLanguage[] ActivatedLanguages { get; }

        /// <summary>
        /// Gets the mnemonics, each value once.
        /// </summary>
        IUserLabelMnemonic[] Mnemonics { get; }

        /// <summary>
        /// Gets the translations; the first one whose mnemonic has a given value holds the texts
        /// of that mnemonic.
        /// </summary>
        IUserLabelTranslation[] Translations { get; }
    }
}
