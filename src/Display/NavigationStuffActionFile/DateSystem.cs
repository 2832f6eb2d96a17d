/*
 * Describes a date/time display object. DateFormat and TimeFormat are data members, while
 * DateTimeText is excluded from XML and holds the text buffer. KP_DateSystemSerializer writes the
 * two formats as bytes and exports DateTimeText as a sub-object.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    public class DateSystem : KP_DataObject
    {
        private DateFormat _dateFormat;

        [DataMember]
        public DateFormat DateFormat
        {
            get { return _dateFormat; }
            set { _dateFormat = value; }
        }

        private TimeFormat _timeFormat;

        [DataMember]
        public TimeFormat TimeFormat
        {
            get { return _timeFormat; }
            set { _timeFormat = value; }
        }

        [XmlIgnore]
        public AllocatedMemory DateTimeText { get; set; }

        /// <summary>
        /// Each instance gets its own AllocatedMemory, built with 28, so DateTimeText is non-null
        /// unless it is replaced later.
        /// </summary>
        public DateSystem()
        {
            this.DateTimeText = new AllocatedMemory(28);
        }

        public override DataObjectType Type
        {
            get { return DataObjectType.DATE_VALUE; }
        }

        public override void UpdateTemporaryVariableId(System.Collections.Generic.Dictionary<string, int> tempVarIds)
        {
        }
    }
}
