namespace JaldeMex.Automation.SoMachineBasic.Entities
{
    /// <summary>
    /// Constants used by CloseProject method
    /// </summary>
    public enum CloseProjectResult
    {
        /// <summary>
        /// Close project successfully
        /// </summary>
        Ok,
        /// <summary>
        /// A global operation is in progress, cannot close project
        /// </summary>
        OperationInProgress,
    }
}
