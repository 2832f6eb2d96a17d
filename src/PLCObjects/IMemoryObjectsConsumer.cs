namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;

    /// <summary>
    /// This interface must be implemented by any class that consumes some memory objects.
    /// </summary>
    public interface IMemoryObjectsConsumer
    {
         /// <summary>
        /// Gets the memory objects that are used by the FBs.
        /// </summary>
        IConsumedMemoryObjectDescription[] UsedMemoryObjects { get; }

        /// <summary>
        /// Updates the registry of the memory objects used by this function block. 
        /// </summary>
        /// <returns>An array of memory objects usage descriptions</returns>
        IConsumedMemoryObjectDescription[] UpdateMemoryObjectsUsage();

        /// <summary>
        /// Overload that works against the given PlcObjects instead of the default set.
        /// </summary>
        IConsumedMemoryObjectDescription[] UpdateMemoryObjectsUsage(PlcObjects plcObjects);

        /// <summary>
        /// Clears the recorded memory object usage.
        /// </summary>
        void CleanMemoryObjectsUsage();
    }
}
