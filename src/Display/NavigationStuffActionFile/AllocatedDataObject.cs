/*
 * Describes a data object whose value lives in a block of reserved space rather than being stored
 * inline. The constructor uses the allocated zone type to choose how that space is represented,
 * and Length reads and writes the size of that space directly. Create and
 * ResetPositionWithoutEvent let the serializers build blank instances and clear export positions
 * on the object and its space. Type reports whatever TypeDataObject holds, so the data type is
 * chosen by whoever builds the object rather than being fixed by the class.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    public class AllocatedDataObject : KP_DataObject
    {
        /// <summary>
        /// The parameterless form gives a zero-length TEXT object in the Memory zone; XmlSerializer
        /// also goes through this constructor, so a deserialized object starts out with an
        /// AllocatedMemory of length 0.
        /// </summary>
        public AllocatedDataObject() : this(DataObjectType.TEXT, MemorySpace.Memory, MemorySpace.Memory, 0)
        {
        }

        public AllocatedDataObject(DataObjectType type, MemorySpace dataObjectZoneType, MemorySpace allocatedZoneType, uint size)
        {
            AllocatedZoneType = allocatedZoneType;
            DataObjectZoneType = dataObjectZoneType;
            // Only Configuration selects AllocatedConf; Memory and any other MemorySpace value
            // fall through to AllocatedMemory.
            if (MemorySpace.Configuration == allocatedZoneType)
            {
                AllocatedSpace = new AllocatedConf(size);
            }
            else
            {
                AllocatedSpace = new AllocatedMemory(size);
            }
            TypeDataObject = type;
        }

        #region Properties

        /// <summary>
        /// Type has no setter, so XmlSerializer does not write it; the settable TypeDataObject is
        /// what carries the data type through XML.
        /// </summary>
        public override DataObjectType Type
        {
            get { return TypeDataObject; }
        }

        public DataObjectType TypeDataObject { get; set; }

        /// <summary>
        /// Length is read and written through AllocatedSpace, so setting it before AllocatedSpace
        /// exists would throw; both constructors assign it first.
        /// </summary>
        public uint Length
        {
            get
            {
                return AllocatedSpace.Length;
            }
            set
            {
                AllocatedSpace.Length = value;
            }
        }

        public MemorySpace AllocatedZoneType
        {
            get;
            private set;
        }

        public MemorySpace DataObjectZoneType
        {
            get;
            private set;
        }
        /// <summary>
        /// Left out of XML; only Length, which is public and settable, is written, and on reading
        /// it is pushed into the space the parameterless constructor made.
        /// </summary>
        [XmlIgnore]
        internal AllocatedBase AllocatedSpace
        {
            get;
            set;
        }
        #endregion properties

        #region method

        internal KP_Base Create()
        {
            return new AllocatedDataObject();
        }

        /// <summary>
        /// Does nothing because this object holds no reference to a temporary variable that would
        /// need renumbering.
        /// </summary>
        public override void UpdateTemporaryVariableId(Dictionary<string, int> tempVarIds)
        {
        }


        public override void ResetPositionWithoutEvent()
        {
            // The allocated space carries its own export position, so it is cleared before the
            // base class clears this object's own positions.
            if (AllocatedSpace != null)
                AllocatedSpace.ResetPositionWithoutEvent();

            base.ResetPositionWithoutEvent();
        }
        #endregion method
    }
}
