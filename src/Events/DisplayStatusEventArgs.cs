/*
 * Event data reporting the DeviceMessageLevel of a display status; the level can only be set
 * through the constructor.
 */
using System;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Events
{
    public class DisplayStatusEventArgs : EventArgs
    {
        public DeviceMessageLevel MessageLevel { get; private set; }
        public DisplayStatusEventArgs(DeviceMessageLevel messageLevel)
        {
            MessageLevel = messageLevel;
        }
    }
}
