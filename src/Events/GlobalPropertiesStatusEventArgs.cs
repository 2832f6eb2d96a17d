/*
 * Event data carrying the MessageLevel of a global properties status; the level can only be set in
 * the constructor.
 */
using System;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Events
{
    public class GlobalPropertiesStatusEventArgs : EventArgs
    {
        public MessageLevel MessageLevel { get; private set; }
        public GlobalPropertiesStatusEventArgs(MessageLevel messageLevel)
        {
            MessageLevel = messageLevel;
        }
    }
}
