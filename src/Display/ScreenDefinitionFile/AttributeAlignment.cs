/*
 * Holds one alignment setting read from or written to a one-byte structure field. The (data,
 * position) constructor leaves loading to the base, and setData copies the decoded byte into
 * Alignment. getExportData builds the structure back from Alignment and serializes it.
 */
using System.Xml.Serialization;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile
{
    public class AttributeAlignment : StructureUInt16<UmasAttributeAlignmentStruct>
    {
        /// <summary>
        /// Serialized as an XML attribute by XmlSerializer.
        /// </summary>
        [XmlAttribute]
        public AlignmentType Alignment { get; set; }


        public AttributeAlignment(AlignmentType alignment)
        {
            Alignment = alignment;
        }

        public AttributeAlignment()
        {
        }

        public AttributeAlignment(byte[] data, int position)
            : base(data, position)
        {
        }

        protected internal override void setData(UmasAttributeAlignmentStruct umasObject)
        {
            this.Alignment = (AlignmentType)umasObject.attributeAlignment;
        }

        protected internal override byte[] getExportData()
        {
            UmasAttributeAlignmentStruct st = new UmasAttributeAlignmentStruct();
            // Only the low byte of the enum value is kept in the structure, so values above 255 do
            // not survive a round trip.
            st.attributeAlignment = (byte)Alignment;
            return serializer.RawSerialize(st);
        }
    }
}
