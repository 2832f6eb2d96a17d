using System.Xml.Serialization;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile
{
    /// <summary>
    ///  This class represent the 'objectInfo' contained in 'WLIstObject'
    /// </summary>
    public class ObjectInfo : StructureUInt16<UmasObjectInfoStruct>
    {
        #region properties
        /// <summary>
        /// Get or set the object widget link
        /// </summary>
        /// <returns>An integer, which represent the association between one widget ( in screen list object) to a state ( in ObjectZones)</returns>
        [XmlAttribute]
        public int ObjectWidgetLink { get; set; }

        /// <summary>
        /// Get or set the horizontal offset in pixel 
        /// </summary>
        /// <returns>an integer</returns>
        [XmlAttribute]
        public int HorizontalOffset { get; set; }

        /// <summary>
        /// Get or set the vertical offset in pixel
        /// </summary>
        /// <returns>An integer</returns>
        [XmlAttribute]
        public int VerticalOffset { get; set; }
        #endregion

        #region Constructors

        /// <summary>
        /// Builds a default <see cref="ObjectInfo"/>
        /// </summary>
        public ObjectInfo()
        {
            
        }

        /// <summary>
        /// Build a <see cref="ObjectInfo"/>
        /// </summary>
        /// <param name="horizontalOffset">An integer which represent the horizontal offset in pixels</param>
        /// <param name="verticalOffset">An integer which represent the vertical offset in pixels</param>
        /// <param name="objectWidgetLink">An integer</param>
        public ObjectInfo(int horizontalOffset, int verticalOffset, int objectWidgetLink)
        {
            HorizontalOffset = horizontalOffset;
            VerticalOffset = verticalOffset;
            ObjectWidgetLink = objectWidgetLink;
        }
        /// <summary>
        /// Build a <see cref="ObjectInfo"/>
        /// </summary>
        /// <param name="data">The raw data</param>
        /// <param name="position">the position in the raw data of the ScreenLabel</param>
        public ObjectInfo(byte[] data, int position)
            : base(data, position)
        {
        }
        #endregion

        #region internal
        /// <summary>
        /// All three fields are single bytes and are copied as they are.
        /// </summary>
        protected internal override void setData(UmasObjectInfoStruct umasObject)
        {
            HorizontalOffset = umasObject.horizontalOffset;
            VerticalOffset = umasObject.verticalOffset;
            ObjectWidgetLink = umasObject.objectWidgetLink;
        }

        /// <summary>
        /// Each field must fit in one byte. The first one above 255 throws an overflow exception.
        /// </summary>
        protected internal override byte[] getExportData()
        {
            var objectInfoStruct = new UmasObjectInfoStruct();
            if (byte.MaxValue < HorizontalOffset)
            {
                throw getOverflowException("HorizontalOffset", byte.MaxValue);
            }
            objectInfoStruct.horizontalOffset = (byte)HorizontalOffset;
            if (byte.MaxValue < VerticalOffset)
            {
                throw getOverflowException("VerticalOffset", byte.MaxValue);
            }
            objectInfoStruct.verticalOffset = (byte)VerticalOffset;
            if (byte.MaxValue < ObjectWidgetLink)
            {
                throw getOverflowException("ObjectWidgetLink", byte.MaxValue);
            }
            objectInfoStruct.objectWidgetLink = (byte)ObjectWidgetLink;
            return serializer.RawSerialize(objectInfoStruct);

        }
        #endregion
    }
}
