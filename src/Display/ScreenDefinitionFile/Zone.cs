using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Serialization;

using JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile
{
    /// <summary>
    /// Definition of a zone
    /// </summary>
    public class Zone : StructureUInt16<UmasZoneStruct>
    {
        #region Properties

        /// <summary>
        /// Gets or sets zone id.
        /// </summary>
        /// <value>
        /// The zone id.
        /// </value>
        [XmlAttribute]
        public int ZoneId { get; set; }

        /// <summary>
        /// Gets or sets list of ObjectInfo defining all used objects in zone.
        /// </summary>
        /// <value>
        /// List of ObjectInfo.
        /// </value>
        public ObservableCollection<ObjectInfo> ObjectsInfo { get; set; }

        /// <summary>
        /// Gets or sets custom Attributes used on objects.
        /// </summary>
        /// <value>
        /// Definition of custom attributes.
        /// </value>
        public AttributeList Attributes { get; set; }

        /// <summary>
        /// Gets or sets object zone.
        /// </summary>
        /// <value>
        /// Definition of object zone.
        /// </value>
        public ObjectZone ObjectZone { get; set; }

        /// <summary>
        /// Gets or sets display mode.
        /// </summary>
        /// <value>
        /// Definition of display mode.
        /// </value>
        public DisplayMode DisplayMode { get; set; }

        /// <summary>
        /// Gets or sets list values.
        /// </summary>
        /// <value>
        /// Definition of list values.
        /// </value>
        public ListValue ListValue { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Zone"/> class.
        /// </summary>
        public Zone()
        {
            this.ObjectsInfo = new ObservableCollection<ObjectInfo>();
            this.Attributes = new AttributeList();
            this.ObjectZone = null;
            this.DisplayMode = null;
            this.ListValue = null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Zone"/> class.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="position">The position in the data array.</param>
        public Zone(byte[] data, int position)
            : this()
        {
            this.load(data, position);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Loads the specified data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="position">The position in the data array.</param>
        protected internal override void load(byte[] data, int position = 0)
        {
            // Create the zone structure from the raw data
            UmasZoneStruct zone = new UmasZoneStruct();
            zone = this.serializer.RawDeserialize(data, position);

            this.ObjectsInfo.Clear();
            this.ZoneId = (int)zone.id;

            // Retrieve all objects info of the zone
            if (zone.numberObjects > 0)
            {
                // Stored addresses are byte-swapped, so they must be swapped back before they can
                // index into data.
                int objectInfoAddress = (int)Zone.EndianSwap(zone.objectInfoAddress);

                // Create the objects info from the raw data
                for (int i = 0; i < zone.numberObjects; i++)
                {
                    var objectInfo = new ObjectInfo(data, objectInfoAddress);
                    // Object info records are laid out back to back. Record i starts at the first
                    // address plus i times the record size.
                    objectInfoAddress = objectInfoAddress + ObjectInfo.GetInternalStructureSize();

                    this.ObjectsInfo.Add(objectInfo);
                }
            }

            // Not null => create the custom attributes
            if (zone.numberAttribute != 0)
            {
                // Create the list of attributes.
                this.Attributes = new AttributeList(data, (int)Zone.EndianSwap(zone.attributeListAddress), (int)zone.numberAttribute);
            }

            // Not null => retrieve object zone
            if (zone.objectZoneAddress != 0)
            {
                this.ObjectZone = new ObjectZone(data, (int)Zone.EndianSwap(zone.objectZoneAddress));
            }

            // Not null => retrieve the list values
            if (zone.listValueAddress != 0)
            {
                this.ListValue = new ListValue(data, (int)Zone.EndianSwap(zone.listValueAddress));
            }

            // Not null => retrieve the display mode
            if (zone.displayModeAddress != 0)
            {
                this.DisplayMode = new DisplayMode(data, (int)Zone.EndianSwap(zone.displayModeAddress));
            }
        }

        protected internal override void setData(UmasZoneStruct umasObject)
        {
            // Not needed
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets the export data.
        /// </summary>
        /// <returns>The binary data</returns>
        protected internal override byte[] getExportData()
        {
            UmasZoneStruct data = new UmasZoneStruct();

            // The id, the object count and the attribute count are each written as one byte, so
            // values above 255 are rejected instead of being truncated by the cast.
            if (this.ZoneId > byte.MaxValue)
            {
                throw getOverflowException("ZoneId", byte.MaxValue);
            }

            data.id = (byte)this.ZoneId;

            if (this.ObjectsInfo.Count > byte.MaxValue)
            {
                throw getOverflowException("Size of Object Info list", byte.MaxValue);
            }

            data.numberObjects = (byte)this.ObjectsInfo.Count;

            if (this.ObjectsInfo.Count != 0)
            {
                // Only the first record's position is stored. The reader finds the rest by
                // stepping the fixed record size.
                data.objectInfoAddress = this.ObjectsInfo[0].Position;
            }
            else
            {
                data.objectInfoAddress = 0;
            }

            if (this.Attributes == null)
            {
                data.numberAttribute = 0;
                data.attributeListAddress = 0;
            }
            else
            {
                // The count is the number of attribute kinds flagged in Type, from 0 to 5. It is
                // not the size of the list.
                int numberCustomAttributes = 0;

                if (this.Attributes.Type.HasAttributeDefined(AttributeTypeEnum.Definition))
                {
                    ++numberCustomAttributes;
                }

                if (this.Attributes.Type.HasAttributeDefined(AttributeTypeEnum.Value))
                {
                    ++numberCustomAttributes;
                }

                if (this.Attributes.Type.HasAttributeDefined(AttributeTypeEnum.Unit))
                {
                    ++numberCustomAttributes;
                }

                if (this.Attributes.Type.HasAttributeDefined(AttributeTypeEnum.Min))
                {
                    ++numberCustomAttributes;
                }

                if (this.Attributes.Type.HasAttributeDefined(AttributeTypeEnum.Max))
                {
                    ++numberCustomAttributes;
                }

                if (numberCustomAttributes > byte.MaxValue)
                {
                    throw getOverflowException("NumberAttributes", byte.MaxValue);
                }

                data.numberAttribute = (byte)numberCustomAttributes;
                data.attributeListAddress = this.Attributes.Position;
            }

            // A missing structure is written as address 0, which load reads as absent.
            data.objectZoneAddress = this.ObjectZone != null ? this.ObjectZone.Position : (ushort)0;
            data.listValueAddress = this.ListValue != null ? this.ListValue.Position : (ushort)0;
            data.displayModeAddress = this.DisplayMode != null ? this.DisplayMode.Position : (ushort)0;

            return this.serializer.RawSerialize(data);
        }

        public override void addToExportBuffer()
        {
            // Child structures are queued before the zone itself so their buffers exist when
            // addresses are fixed up.
            ObjectInfo.addToExportBuffer<ObjectInfo>(ObjectsInfo);

            if (this.Attributes != null)
            {
                this.Attributes.addToExportBuffer();
            }

            if (this.ObjectZone != null)
            {
                this.ObjectZone.addToExportBuffer();
            }

            if (this.ListValue != null)
            {
                this.ListValue.addToExportBuffer();
            }

            if (this.DisplayMode != null)
            {
                this.DisplayMode.addToExportBuffer();
            }

            base.addToExportBuffer();
        }

        /// <summary>
        /// Rewrites the address fields of every buffered zone so they point at the final export
        /// positions of the referenced structures. It walks the byte layout by fixed offsets, so it
        /// must match UmasZoneStruct field for field.
        /// </summary>
        internal static void UpdateAddressInBuffer()
        {
            int i = 0;
            try
            {
                // Struct by struct inside byte buffer
                foreach (Pair<ulong, byte[]> currentbuffer in structures)
                {
                    // Offset 1 is the object count byte. The object info address is the 2 bytes
                    // after it, at offsets 2 and 3.
                    ushort offset = 1;

                    // Object list address
                    if (currentbuffer.Item2[offset] != 0)
                    {
                        // Reads the stored position, maps it through getAddress for object info
                        // structures, and writes the 2 result bytes back in place.
                        Buffer.BlockCopy(BitConverter.GetBytes(StructureUInt16<UmasObjectInfoStruct>.getAddress(BitConverter.ToUInt16(currentbuffer.Item2, offset + 1))), 0, currentbuffer.Item2, offset + 1, 2);
                    }

                    // Steps over the 2 address bytes and then the next count byte, so offset moves
                    // from 1 to 4, the attribute count.
                    offset += 2;
                    ++offset;

                    // Attributes list
                    if (currentbuffer.Item2[offset] != 0)
                    {
                        Buffer.BlockCopy(BitConverter.GetBytes(StructureUInt16<UmasAttributeStruct>.getAddress(BitConverter.ToUInt16(currentbuffer.Item2, offset + 1))), 0, currentbuffer.Item2, offset + 1, 2);
                    }

                    // Moves from 4 to 7: past the attribute address at offsets 5 and 6, then one
                    // more byte.
                    offset += 2;
                    ++offset;

                    // Object zone
                    Buffer.BlockCopy(BitConverter.GetBytes(StructureUInt16<UmasObjectZoneStruct>.getAddress(BitConverter.ToUInt16(currentbuffer.Item2, offset))), 0, currentbuffer.Item2, offset, 2);

                    // The list value address sits at offsets 9 and 10.
                    offset += 2;

                    // List value
                    Buffer.BlockCopy(BitConverter.GetBytes(StructureUInt16<UmasListValueStruct>.getAddress(BitConverter.ToUInt16(currentbuffer.Item2, offset))), 0, currentbuffer.Item2, offset, 2);

                    // The display mode address sits at offsets 11 and 12.
                    offset += 2;

                    // Display Mode
                    Buffer.BlockCopy(BitConverter.GetBytes(StructureUInt16<UmasDisplayModeStruct>.getAddress(BitConverter.ToUInt16(currentbuffer.Item2, offset))), 0, currentbuffer.Item2, offset, 2);

                    ++i;
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion
    }
}
