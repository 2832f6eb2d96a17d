/*
 * Output pin of a function block that holds a runtime value and reports changes through
 * PropertyChanged. Setting Value raises an event named "<Id>.Value". SetRuntimeValue stores a new
 * value without any event and only tells the caller whether the value changed.
 * RemovePropertyChangedEventHandlers detaches every subscriber, so the element no longer
 * references them.
 */
using System;
using System.ComponentModel;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    [Serializable]
    public class FbOutputElement : FbElementBase, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing store shared by the Value property and SetRuntimeValue.
        /// </summary>
        private object runtimeValue;

        /// <summary>
        /// Special constructor for serialization. SHOULD NOT BE USED OTHERWISE!
        /// </summary>
        private FbOutputElement() : base(KindOfFunctionBlockElement.Output, null)
        {
        }

        public FbOutputElement(string id, string visibleName) : base(KindOfFunctionBlockElement.Output, id)
        {
            VisibleName = visibleName;
        }

        /// <summary>
        /// Unsubscribes each handler taken from a snapshot of the invocation list. A null event
        /// means nothing is subscribed, so the method returns at once.
        /// </summary>
        internal void RemovePropertyChangedEventHandlers()
        {
            if (PropertyChanged == null)
            {
                return;
            }

            var delegates = from item in PropertyChanged.GetInvocationList() where item is PropertyChangedEventHandler select (PropertyChangedEventHandler)item;

            foreach (var item in delegates)
            {
                PropertyChanged -= item;
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public override object Value
        {
            get
            {
                return runtimeValue;
            }
            set
            {
                runtimeValue = value;

                // The property name carries the Id. For example, an element with Id "Done" raises
                // "Done.Value".
                OnPropertyChanged(string.Format("{0}.Value", Id));
            }
        }

        /// <summary>
        /// Returns true only when the stored value changes. Null to null gives false. Null to 5
        /// stores 5 and gives true. 5 to 5 is compared with Equals and gives false. No
        /// PropertyChanged event is raised here, unlike the Value setter.
        /// </summary>
        public override bool SetRuntimeValue(object value)
        {
            if (runtimeValue == null && value == null)
            {
                return false;
            }

            if (runtimeValue == null && value != null || !runtimeValue.Equals(value))
            {
                runtimeValue = value;

                return true;
            }

            return false;
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
