using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Events
{

    /// <summary>
    /// Event arguments carrying a value together with its validity status
    /// </summary>
    public class ValueStatusEventArgs : EventArgs
    {
        /// <summary>
        /// Validity of the value
        /// </summary>
        private readonly bool _isValid;

        /// <summary>
        /// Changed value
        /// </summary>
        private readonly string _value;

        /// <summary>
        /// Initializes a new instance with a value and its validity
        /// </summary>
        public ValueStatusEventArgs(string value, bool isValid)
        {
            // The value is stored as given, so a null string stays null and consumers of Value
            // must allow for it.
            _value = value;
            // Validity is fixed at construction; both fields are readonly, so a handler cannot
            // change what later handlers see.
            _isValid = isValid;
        }

        /// <summary>
        /// The value passed with the event arguments
        /// </summary>
        public string Value
        {
            get { return _value; }
        }

        /// <summary>
        /// Indicates if the value is valid
        /// </summary>
        public bool IsValid
        {
            get { return _isValid; }
        }

    }
}
