using System;
using System.Xml.Serialization;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    /// <summary>
    /// An alarm made of a bit that triggers it and the message it shows.
    /// </summary>
    [Serializable]
    public class KP_Alarm : KP_Base
    {
        /// <summary>
        /// Empty constructor for serialization
        /// </summary>
        // ReSharper disable once EmptyConstructor
        public KP_Alarm()
        {
            
        }
        /// <summary>
        /// Gets or sets the bit
        /// </summary>
        /// <value>
        /// The bit.
        /// </value>
        public IDataObject Bit { get; set; }

        /// <summary>
        /// Gets or sets the message
        /// </summary>
        /// <value>
        /// The message.
        /// </value>
        public IDataObject Message { get; set; }

        /// <summary>
        /// Resets all positions of this object
        /// </summary>
        public override void ResetPositionWithoutEvent()
        {
            // Either reference may be null after import, because a zero address leaves it unset.
            if (Bit != null)
                Bit.ResetPositionWithoutEvent();
            if (Message != null)
                Message.ResetPositionWithoutEvent();

            base.ResetPositionWithoutEvent();
        }
    }
}
