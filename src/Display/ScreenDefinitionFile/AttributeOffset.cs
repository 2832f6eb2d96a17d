using System;
using System.Linq;
using System.Xml.Serialization;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile
{
    /// <summary>
    /// This class represent the attribute offset
    /// </summary>
    public class AttributeOffset : StructureUInt16<UmasAttributeOffsetStruct>
    {
        #region properties
        /// <summary>
        /// Get the horizontal offset value
        /// </summary>
        /// <returns>a integer</returns>
        /// <remarks>This is an XmlAttribute</remarks>
        [XmlAttribute]
        public int HorizontalOffset { get; set; }

        /// <summary>
        /// Get the vertical offset value
        /// </summary>
        /// <returns>an integer</returns>
        /// <remarks>This is an XmlAttribute</remarks>
        [XmlAttribute]
        public int VerticalOffset { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// initialize a new instance of attribute offset
        /// </summary>
        public AttributeOffset()
        {
        }

        /// <summary>
        /// initialize a new instance of attribute offset
        /// </summary>
        /// <param name="horizontalOffset">value to set the horizontal offset of the new instancve</param>
        /// <param name="verticalOffset">value to set the vertical offset of the new odvject</param>
        public AttributeOffset(int horizontalOffset, int verticalOffset)
        {
            HorizontalOffset = horizontalOffset;
            VerticalOffset = verticalOffset;
        }

        /// <summary>
        /// initialize a new instance of attribute offset
        /// </summary>
        /// <param name="width">width of the screen</param>
        /// <param name="alignment">alignment of the text</param>
        /// <param name="font">size of the font used in pixel</param>
        /// <param name="horizontalOffset">horizontal offset of the dislayed label in pixel</param>
        /// <param name="verticalOffset">vertical offset of the dislayed label in pixel</param>
        public AttributeOffset(int width, AlignmentType alignment, FontSize font, int horizontalOffset, int verticalOffset)
        {
            // The vertical offset is raised to a minimum that depends on the font: 5 for Big and
            // Medium2, 3 for Medium1 and 2 for Small. For example, Small with verticalOffset 0
            // gives 2, and Big with 7 keeps 7. Any other font leaves VerticalOffset at 0.
            switch (font)
            {
                case FontSize.Big:
                    VerticalOffset = Math.Max(verticalOffset, 5);
                    break;
                case FontSize.Medium2:
                    VerticalOffset = Math.Max(verticalOffset, 5);
                    break;
                case FontSize.Medium1:
                    VerticalOffset = Math.Max(verticalOffset, 3);
                    break;
                case FontSize.Small:
                    VerticalOffset = Math.Max(verticalOffset, 2);
                    break;
            }
            // The horizontal offset depends on the alignment. With width 128 and horizontalOffset
            // 0, Center gives 0 + 64 + 1 = 65, Left and LeftTruncateLeft give 127, and Right gives
            // 1. Any other alignment leaves HorizontalOffset at 0.
            switch (alignment)
            {
                case AlignmentType.Center:
                    HorizontalOffset = horizontalOffset + width / 2 + 1;
                    break;
                case AlignmentType.Left:
                case AlignmentType.LeftTruncateLeft:
                    HorizontalOffset = horizontalOffset + width - 1;
                    break;
                case AlignmentType.Right:
                    // For Right alignment, 0 becomes 1 and any other value is kept unchanged.
                    HorizontalOffset = horizontalOffset == 0 ? 1 : horizontalOffset;
                    break;
            }
        }
        /// <summary>
        /// Initialize a new instance of attribute offset
        /// </summary>
        /// <param name="data">The raw data</param>
        /// <param name="position">The position in the raw data for the struct</param>
        public AttributeOffset(byte[] data, int position)
            : base(data, position)
        {
        }
        #endregion

        #region internal
        /// <summary>
        /// Both offsets are 16-bit big-endian words in the raw data, so they are swapped into host
        /// order here.
        /// </summary>
        protected internal override void setData(UmasAttributeOffsetStruct umasObject)
        {
            HorizontalOffset = EndianSwap(umasObject.horizontalOffset);
            VerticalOffset = EndianSwap(umasObject.verticalOffset);
        }

        /// <summary>
        /// Each offset must fit in 16 bits before it is cast and swapped into big-endian order.
        /// Only the upper bound is checked.
        /// </summary>
        protected internal override byte[] getExportData()
        {
            var offsetStruct = new UmasAttributeOffsetStruct();
            if (ushort.MaxValue < HorizontalOffset)
            {
                throw getOverflowException("HorizontalOffset", ushort.MaxValue);
            }
            offsetStruct.horizontalOffset = EndianSwap((ushort)HorizontalOffset);
            if (ushort.MaxValue < VerticalOffset)
            {
                throw getOverflowException("VerticalOffset", ushort.MaxValue);
            }
            offsetStruct.verticalOffset = EndianSwap((ushort)VerticalOffset);
            return serializer.RawSerialize(offsetStruct);
        }
        #endregion
    }
}
