using System.Xml.Serialization;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile
{
    /// <summary>
    /// This class represent a foreground zone of a screen
    /// </summary>
    public class ForegroundZone : StructureUInt16<UmasForegroundZoneStruct>
    {
        #region properties
        /// <summary>
        /// Get the horizontal position in pixel of the zone
        /// </summary>
        /// <returns>an integer which represent the horizontal position in pixel of the foreground zone</returns>
        [XmlAttribute]
        public int HorizontalPosition { get; set; }
        /// <summary>
        /// Get the vertical position in pixel of the zone
        /// </summary>
        /// <returns>an integer which represent the vertical position in pixel of the foreground zone</returns>
        [XmlAttribute]
        public int VerticalPosition { get; set; }
        /// <summary>
        /// Getthe width in pixel of the zone
        /// </summary>
        /// <returns>an integer</returns>
        [XmlAttribute]
        public int Width { get; set; }
        /// <summary>
        /// Get the height in pixel of the zone
        /// </summary>
        /// <returns>an integer</returns>
        [XmlAttribute]
        public int Height { get; set; }
        /// <summary>
        /// Get the text origin in pixel of the zone
        /// </summary>
        /// <returns>an integer</returns>
        [XmlAttribute]
        public int Origin { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Initialize a new instance of foreground zone
        /// </summary>
        public ForegroundZone()
        {
        }
        /// <summary>
        /// Initialize a new instance of foreground zone
        /// </summary>
        public ForegroundZone(int horizontalPosition, int verticalPosition, int width, int height, int originPosition)
        {
            HorizontalPosition = horizontalPosition;
            VerticalPosition = verticalPosition;
            Width = width;
            Height = height;
            Origin = originPosition;
        }
        /// <summary>
        /// Initialize a new instance of foreground zone
        /// </summary>
        public ForegroundZone(byte[] data, int position)
            : base(data, position)
        {
        }
        #endregion

        #region internal
        /// <summary>
        /// Every field is a single byte, so it is copied directly without swapping.
        /// </summary>
        protected internal override void setData(UmasForegroundZoneStruct umasObject)
        {
            HorizontalPosition = umasObject.horizontalPosition;
            VerticalPosition = umasObject.verticalPosition;
            Width = umasObject.width;
            Height = umasObject.height;
            Origin = umasObject.originPosition;
        }

        /// <summary>
        /// Each of the five fields must fit in one byte. The first field above 255 throws, in the
        /// order Height, HorizontalPosition, VerticalPosition, Width, Origin.
        /// </summary>
        protected internal override byte[] getExportData()
        {
            var foregroundZoneStruct = new UmasForegroundZoneStruct();
            if (byte.MaxValue < Height)
            {
                throw getOverflowException("Height", byte.MaxValue);
            }
            foregroundZoneStruct.height = (byte)Height;
            if (byte.MaxValue < HorizontalPosition)
            {
                throw getOverflowException("HorizontalPosition", byte.MaxValue);
            }
            foregroundZoneStruct.horizontalPosition = (byte)HorizontalPosition;
            if (byte.MaxValue < VerticalPosition)
            {
                throw getOverflowException("VerticalPosition", byte.MaxValue);
            }
            foregroundZoneStruct.verticalPosition = (byte)VerticalPosition;
            if (byte.MaxValue < Width)
            {
                throw getOverflowException("Width", byte.MaxValue);
            }
            foregroundZoneStruct.width = (byte)Width;
            if (byte.MaxValue < Origin)
            {
                throw getOverflowException("Origin", byte.MaxValue);
            }
            foregroundZoneStruct.originPosition = (byte)Origin;
            return serializer.RawSerialize(foregroundZoneStruct);
        }
        #endregion
    }
}
