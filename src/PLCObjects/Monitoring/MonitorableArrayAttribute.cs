using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring
{
    /// <summary>
    /// Attribute to be set to encapsulate monitorable array
    /// These properties are arrays.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Property, AllowMultiple = false, Inherited = false)]
    public sealed class MonitorableArrayAttribute : MonitorableAttribute
    {
        public int Length { get; private set; }
        /// <summary>
        /// Length is stored as given and is not checked, so zero or negative values are accepted
        /// here. AllowMultiple is false, so a property can hold only one of these attributes.
        /// </summary>
        public MonitorableArrayAttribute(MonitoredItem monitoredItem, AccessRight accessRight, int length)
            : base(monitoredItem, accessRight)
        {
            this.Length = length;
        }
    }
}
