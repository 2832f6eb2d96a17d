/*
 * Abstract attribute base that stores which item is monitored and with what access right; derived
 * attributes, such as the array attribute, pass both values through the protected constructor.
 */
using System;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring
{
    /// <summary>
    ///  Base attribute for monitorable feature.
    /// </summary>
    public abstract class MonitorableAttribute : Attribute
    {
        /// <summary>
        /// The private setters mean both values are fixed once the constructor has run.
        /// </summary>
        public AccessRight AccessRight { get; private set; }
        public MonitoredItem MonitoredItem { get; private set; }

        protected MonitorableAttribute(MonitoredItem monitoredItem, AccessRight accessRight)
        {
            this.AccessRight = accessRight;
            this.MonitoredItem = monitoredItem;
        }
    }
}
