using System.Xml.Serialization;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile
{
    /// <summary>
    /// This class represent the font attribute possible value in umas
    /// </summary>
    public class AttributeFont : StructureUInt16<UmasAttributeFontStruct>
    {
        #region properties
        /// <summary>
        /// Get the font size for a display attribute
        /// </summary>
        /// <returns>a font size</returns>
        /// <remarks>this is an xml attribute</remarks>
        [XmlAttribute]
        public FontSize FontSize { get; set; }
        #endregion
        #region Constructors
        /// <summary>
        /// initialize a new instance of attribute font
        /// </summary>
        public AttributeFont()
        {
        }

        /// <summary>
        /// initialize a new instance of attribute font
        /// </summary>
        /// <param name="fontSize">the font size for the attribute</param>
        public AttributeFont(FontSize fontSize)
        {
            FontSize = fontSize;
        }
        public AttributeFont(byte[] data, int position)
            : base(data, position)
        {
        }
        #endregion

        #region internals
        /// <summary>
        /// The font is stored as a single byte, so the raw value is cast straight to FontSize with
        /// no byte-order swap.
        /// </summary>
        protected internal override void setData(UmasAttributeFontStruct umasObject)
        {
            FontSize = (FontSize)umasObject.attributeFont;
        }

        /// <summary>
        /// Only the low byte of FontSize is written. An enum value above 255 would lose its high
        /// bits and would not read back the same.
        /// </summary>
        protected internal override byte[] getExportData()
        {
            var attributeStruct = new UmasAttributeFontStruct
            {
                attributeFont = (byte)FontSize
            };
            return serializer.RawSerialize(attributeStruct);
        }
        #endregion
    }
}
