namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring
{
    /// <summary>
    /// Writable bit extraction interface
    /// </summary>
    public interface IWritableBitExtraction<in T> : IWritableBit, IWordBitExtraction
    {
        /// <summary>
        /// Writes the monitorable value.
        /// </summary>
        /// <param name="value">The value.</param>
        void WriteMonitorableValue(T value);
    } 
}
