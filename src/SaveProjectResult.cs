namespace JaldeMex.Automation.SoMachineBasic.Entities
{
    /// <summary>
    /// Constant used by SaveProject method
    /// </summary>
    public enum SaveProjectResult
    {
        /// <summary>
        /// Save project successfully
        /// </summary>
        Ok,
        /// <summary>
        /// Denied access to a file
        /// </summary>
        FileAccessDenied,
        /// <summary>
        /// A global operation is in progress, cannot save project
        /// </summary>
        OperationInProgress,
        /// <summary>
        /// The file is in readonly status
        /// </summary>
        FileIsReadonly,
    }
}
