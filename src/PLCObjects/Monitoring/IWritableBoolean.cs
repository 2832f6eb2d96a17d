namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring
{
    /// <summary>
    /// Writable boolean interface
    /// </summary>
	public interface IWritableBoolean : IWritableBit
    {
        /// <summary>
        /// Writes the monitorable value.
        /// </summary>
        /// <param name="value">The value.</param>
        void WriteMonitorableValue(bool value);
    }
}
