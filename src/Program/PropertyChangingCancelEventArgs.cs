/*
 * Event data for a property change that handlers may veto, carrying the proposed and current
 * values as strings.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Program
{
    using System.ComponentModel;

    public class PropertyChangingCancelEventArgs : CancelEventArgs
    {
        private readonly string _newValue;
        private readonly string _oldValue;

        /// <summary>
        /// The new value comes first, then the old one; WatchListEntity's Name setter passes them
        /// in this order.
        /// </summary>
        public PropertyChangingCancelEventArgs(string newValue, string oldValue)
        {
            this._newValue = newValue;
            this._oldValue = oldValue;
        }

        public string NewValue
        {
            get
            {
                return this._newValue;
            }
        }

        public string OldValue
        {
            get
            {
                return this._oldValue;
            }
        }
    }
}
