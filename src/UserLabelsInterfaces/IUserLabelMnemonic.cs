namespace JaldeMex.Automation.SoMachineBasic.Display.UserLabelsInterfaces
{
    /// <summary>
    /// The key that identifies one user label, referenced by the display application.
    /// </summary>
    public interface IUserLabelMnemonic
    {
        /// <summary>
        /// Gets the mnemonic text.
        /// </summary>
        string Value { get; }
    }
}
