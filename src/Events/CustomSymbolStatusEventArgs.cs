/*
 * Event data carrying a single address string, fixed when the arguments are created.
 */
using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Events
{
    public class CustomSymbolStatusEventArgs : EventArgs
    {
        private readonly string _address;
        public string Address
        {
            get { return _address; }
        }

        public CustomSymbolStatusEventArgs(string address)
        {
            _address = address;
        }
    }
}
