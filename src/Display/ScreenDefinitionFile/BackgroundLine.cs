using System.Xml.Serialization;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile
{
    /// <summary>
    /// This class represent the background line of a screen
    /// </summary>
    public class BackgroundLine : StructureUInt16<UmasBackgroundLineStruct>
    {
        #region properties
        /// <summary>
        /// Get teh horizontal position in pixel of the background line
        /// </summary>
        /// <returns>An integer</returns>
        [XmlAttribute]
        public int HorizontalPosition { get; set; }

        /// <summary>
        /// Get the vertical position in pixel of the bakground line
        /// </summary>
        /// <returns>an integer</returns>
        [XmlAttribute]
        public int VerticalPosition { get; set; }

        /// <summary>
        /// get the width in pixel of the background line
        /// </summary>
        /// <returns>an integer</returns>
        [XmlAttribute]
        public int Width { get; set; }

        /// <summary>
        /// Get the hright  in pixels of the backgorund line
        /// </summary>
        /// <returns>an integer</returns>
        [XmlAttribute]
        public int Height { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Initialize a new instance of backgorund line
        /// </summary>
        public BackgroundLine()
        {
        }
        /// <summary>
        /// Initialize a new instance of backgorund line
        /// </summary>
        /// <param name="data">The data</param>
        /// <param name="position">the position in the raw data</param>
        public BackgroundLine(byte[] data, int position)
            : base(data, position)
        {
        }
        #endregion

        #region internal
        /// <summary>
        /// All four fields are single bytes, so no byte-order swap is needed.
        /// </summary>
        protected internal override void setData(UmasBackgroundLineStruct umasObject)
        {
            HorizontalPosition = umasObject.horizontalPosition;
            VerticalPosition = umasObject.verticalPosition;
            Width = umasObject.width;
            Height = umasObject.height;
        }

        /// <summary>
        /// Each field is one byte on export. A value above 255 throws instead of being truncated by
        /// the cast.
        /// </summary>
        protected internal override byte[] getExportData()
        {
            var backgroundLineStruct = new UmasBackgroundLineStruct();
            if (byte.MaxValue < Height)
            {
                throw getOverflowException("Height", byte.MaxValue);
            }
            backgroundLineStruct.height = (byte)Height;
            if (byte.MaxValue < HorizontalPosition)
            {
                throw getOverflowException("HorizontalPosition", byte.MaxValue);
            }
            backgroundLineStruct.horizontalPosition = (byte)HorizontalPosition;
            if (byte.MaxValue < VerticalPosition)
            {
                throw getOverflowException("VerticalPosition", byte.MaxValue);
            }
            backgroundLineStruct.verticalPosition = (byte)VerticalPosition;
            if (byte.MaxValue < Width)
            {
                throw getOverflowException("Width", byte.MaxValue);
            }
            backgroundLineStruct.width = (byte)Width;
            return serializer.RawSerialize(backgroundLineStruct);
        }
        #endregion
    }
}
