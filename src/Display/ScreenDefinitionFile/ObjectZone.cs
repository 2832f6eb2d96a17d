using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile
{
    /// <summary>
    /// This class represent the 'ObjectZone' structure contained in 'WListObect' structure
    /// </summary>
    public class ObjectZone : StructureUInt16<UmasObjectZoneStruct>
    {
        #region private fields
        /// <summary>
        /// The offsets live in a separate AttributeOffset structure. It is exported on its own, and
        /// this zone refers to it by address.
        /// </summary>
        private AttributeOffset _objectZoneOffset;
        #endregion

        #region properties
        /// <summary>
        /// Get the width of object zone in pixel 
        /// </summary>
        /// <returns>an integer</returns>
        /// <remarks>this is an XmlAttribute</remarks>
        [XmlAttribute]
        public int Width { get; set; }

        /// <summary>
        /// Get the height  of object zone in pixel
        /// </summary>
        /// <returns>an integer</returns>
        [XmlAttribute]
        public int Height { get; set; }

        /// <summary>
        /// Get the horizontal offset of object zone in pixel
        /// </summary>
        /// <returns>an integer</returns>
        [XmlAttribute]
        public int HorizontalOffset
        {
            get { return _objectZoneOffset.HorizontalOffset; }
            set { _objectZoneOffset.HorizontalOffset = value; }
        }

        /// <summary>
        /// Get the vertical offset of object zone in pixel
        /// </summary>
        /// <returns>an integer</returns>
        [XmlAttribute]
        public int VerticalOffset
        {
            get { return _objectZoneOffset.VerticalOffset; }
            set { _objectZoneOffset.VerticalOffset = value; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Initialize a new instance of object zone
        /// </summary>
        public ObjectZone()
        {
            _objectZoneOffset = new AttributeOffset();
        }

        /// <summary>
        /// Initialize a new instance of object zone
        /// </summary>
        /// <param name="data">The raw data</param>
        /// <param name="position">the position in the raw data of the ScreenLabel</param>
        public ObjectZone(byte[] data, int position)
            : this()
        {
            load(data, position);
        }
        #endregion

        #region internal
        /// <summary>
        /// Loads the zone and its offsets, which are held in a separate structure at the address
        /// the zone stores.
        /// </summary>
        /// <param name="data">The raw data</param>
        /// <param name="position">the position in the raw data of the object zone</param>
        protected internal override void load(byte[] data, int position = 0)
        {
            var objectZoneStruct = serializer.RawDeserialize(data, position);
            setData(objectZoneStruct);
            _objectZoneOffset = new AttributeOffset(data, EndianSwap(objectZoneStruct.offsetListAddress));
        }

        /// <summary>
        /// Width and height are big-endian 16-bit words. The offset pointer is followed by load.
        /// </summary>
        protected internal override void setData(UmasObjectZoneStruct umasObject)
        {
            Width = EndianSwap(umasObject.width);
            Height = EndianSwap(umasObject.height);
        }

        protected internal override byte[] getExportData()
        {
            var objectZoneStruct = new UmasObjectZoneStruct();
            if (ushort.MaxValue < Width)
            {
                throw getOverflowException("Width", ushort.MaxValue);
            }
            objectZoneStruct.width = EndianSwap((ushort)Width);
            if (ushort.MaxValue < Height)
            {
                throw getOverflowException("Height", ushort.MaxValue);
            }
            objectZoneStruct.height = EndianSwap((ushort)Height);
            // The offset object's Position is stored as a placeholder. UpdateAddressInBuffer later
            // swaps it for the resolved address.
            objectZoneStruct.offsetListAddress = _objectZoneOffset.Position;
            
            return serializer.RawSerialize(objectZoneStruct);
        }

        /// <summary>
        /// The offset structure is queued before the zone, so it has a position by the time the
        /// zone's pointer is rewritten.
        /// </summary>
        public override void addToExportBuffer()
        {
            Structure<UmasAttributeOffsetStruct>.addToExportBuffer(new ObservableCollection<AttributeOffset>() { _objectZoneOffset });
            base.addToExportBuffer();

        }
        /// <summary>
        /// In each queued zone buffer, bytes 0 to 1 hold the offset placeholder. They are replaced
        /// in place with the address returned by getAddress.
        /// </summary>
        static internal void UpdateAddressInBuffer()
        {
            foreach (var s in structures)
            {
                var address = StructureUInt16<UmasAttributeOffsetStruct>.getAddress(BitConverter.ToUInt16(s.Item2, 0));
                System.Buffer.BlockCopy(BitConverter.GetBytes(address), 0, s.Item2, 0, 2);
            }
        }
        #endregion
    }
}
