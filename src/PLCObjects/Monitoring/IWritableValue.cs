namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring
{
    /// <summary>
    /// Writable value limited to value types; Value is nullable, so it can be null.
    /// </summary>
    public interface IWritableValue<T> : IWritableObject where T : struct
    {
        T? Value { get; }
    }
}
