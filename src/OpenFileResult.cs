namespace JaldeMex.Automation.SoMachineBasic.Entities
{
    /// <summary>
    /// Constants used by OpenFile method
    /// </summary>
    public enum OpenFileResult
    {
        /// <summary>
        /// Open file successfully
        /// </summary>
        Ok,
        /// <summary>
        /// File name does not exist
        /// </summary>
        FileNotFound,
        /// <summary>
        /// File is incompatible with SoMachine Basic
        /// </summary>
        InvalidFile,
        /// <summary>
        /// Denied access to a file
        /// </summary>
        FileAccessDenied,
        /// <summary>
        /// Device have been not identified or name was not found into ressource file
        /// </summary>
        UnknownDevice,
        /// <summary>
        /// OpenFile was interupted by unexpected error
        /// </summary>
        Ko,
        /// <summary>
        /// Fail to open file because the password is invalid or missing
        /// </summary>
        MissingPassword
    }
}
