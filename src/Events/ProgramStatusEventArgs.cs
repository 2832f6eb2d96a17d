/*
 * Event data carrying the MessageLevel of a program status; the level can only be set in the
 * constructor.
 */
using System;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Events
{
    public class ProgramStatusEventArgs : EventArgs
    {
        public MessageLevel MessageLevel { get; private set; }
        public ProgramStatusEventArgs(MessageLevel messageLevel)
        {
            MessageLevel = messageLevel;
        }
    }
}
