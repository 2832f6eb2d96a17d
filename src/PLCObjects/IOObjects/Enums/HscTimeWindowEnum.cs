namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums
{
    /// <summary>
    /// enumerator of Time Window duration of a HSC 
    /// </summary>
    public enum HscTimeWindowEnum
    {
        /// <summary>
        /// OneHundredMilliSeconds is 0 and therefore the default.
        /// </summary>
        OneHundredMilliSeconds,
        OneSecond
    }
}
