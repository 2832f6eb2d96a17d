namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums
{
    /// <summary>
    /// enumeration for type DIO
    /// </summary>
    public enum DIOFunctionalMode
    {
        /// <summary>
        /// The second mode is implicitly 1.
        /// </summary>
        DIOFunctionalModeNormal = 0,        
        DIOFunctionalModeLatchFilterFallback,
    }
}
