namespace JaldeMex.Automation.SoMachineBasic.Display.UserLabelsInterfaces
{
    /// <summary>
    /// A display language for user labels.
    /// </summary>
    public interface IUserLabelLanguage
    {
        /// <summary>
        /// Gets the language code.
        /// </summary>
        UserLabelLanguageCode Code { get; }

        /// <summary>
        /// Gets the language name shown to the user.
        /// </summary>
        string Name { get; }
    }
}
