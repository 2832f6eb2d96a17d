/*
 * Event data carrying the MessageLevel of a hardware status; the level can only be set in the
 * constructor.
 */
using System;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Events
{
    public class HardwareStatusEventArgs : EventArgs
    {
        public MessageLevel MessageLevel { get; private set; }
        public HardwareStatusEventArgs(MessageLevel messageLevel)
        {
            MessageLevel = messageLevel;
        }
    }
}
