using System.Xml.Serialization;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile
{
    /// <summary>
    /// This class represent the list value for an attribute and is use to configure where the numerical value in message "memory" will appear in pixel
    /// </summary>
    public class ListValue : StructureUInt16<UmasListValueStruct>
    {
        #region properties 
        /// <summary>
        /// Get the alignment type of the value
        /// </summary>
        /// <returns>an AlignmentType</returns>
        /// <remarks>This is an XmlAttribute</remarks>
        [XmlAttribute]
        public AlignmentType Alignment { get; set; }
        /// <summary>
        /// get the horizontal offset in pixels 
        /// </summary>
        /// <returns>An integer which represent the horizontal offset in pixel</returns>
        /// <remarks>This is an XmlAttribute</remarks>
        [XmlAttribute]
        public int HorizontalOffset { get; set; }

        /// <summary>
        /// get the vertical offset in pixels 
        /// </summary>
        /// <returns>An integer which represent the vertical offset in pixel</returns>
        /// <remarks>This is an XmlAttribute</remarks>
        [XmlAttribute]
        public int VerticalOffset { get; set; }
        #endregion

        #region constructors
        /// <summary>
        /// Initialize a new instance of list value
        /// </summary>
        public ListValue()
        {
        }

        /// <summary>
        /// Initialize a new instance of list value
        /// </summary>
        /// <param name="data">The raw data</param>
        /// <param name="position">the position in the raw data of the ScreenLabel</param>
        public ListValue(byte[] data, int position)
            : base(data, position)
        {
        }
        #endregion

        #region internal
        /// <summary>
        /// Alignment is a single byte. The two offsets are big-endian 16-bit words and are swapped.
        /// </summary>
        protected internal override void setData(UmasListValueStruct umasObject)
        {
            Alignment = (AlignmentType)umasObject.alignment;
            HorizontalOffset = EndianSwap(umasObject.horizontalOffset);
            VerticalOffset = EndianSwap(umasObject.verticalOffset);
        }

        /// <summary>
        /// The offsets must fit in 16 bits and are written in big-endian order. Alignment is cast
        /// to a byte without a check.
        /// </summary>
        protected internal override byte[] getExportData()
        {
            var listValuestruct = new UmasListValueStruct();
            listValuestruct.alignment = (byte)Alignment;
            if (ushort.MaxValue < HorizontalOffset)
            {
                throw getOverflowException("HorizontalOffset", ushort.MaxValue);
            }
            listValuestruct.horizontalOffset = EndianSwap((ushort)HorizontalOffset);
            if (ushort.MaxValue < VerticalOffset)
            {
                throw getOverflowException("VerticalOffset", ushort.MaxValue);
            }
            listValuestruct.verticalOffset = EndianSwap((ushort)VerticalOffset);
            return serializer.RawSerialize(listValuestruct);
        }
        #endregion
    }
}
