using System;
using System.Xml.Serialization;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile
{
    /// <summary>
    /// This class represent the different value of attribute type in UMAS
    /// </summary>
    public class AttributeType : StructureUInt16<UmasAttributeTypeStruct>
    {
        #region properties
        /// <summary>
        /// get or set the current attribute type
        /// </summary>
        /// <returns>An AttributeTypeEnum</returns>
        /// <remarks>This is an XmlAttribute</remarks>
        /// <seealso cref="JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile.Enum.AttributeTypeEnum"/>
        [XmlAttribute]
        public AttributeTypeEnum TypeAttribute { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// initialize a new instance of attribute type
        /// </summary>
        public AttributeType()
        {
        }

        /// <summary>
        /// intitalize a new instance of attribute type
        /// </summary>
        /// <param name="data">The raw data</param>
        /// <param name="position">the position in the raw data of the ScreenLabel</param>
        public AttributeType(byte[] data, int position)
            : base(data, position)
        {
        }
        #endregion

        #region internal
        /// <summary>
        /// The attribute type is a big-endian 16-bit word, so it is swapped before being cast to
        /// AttributeTypeEnum.
        /// </summary>
        protected internal override void setData(UmasAttributeTypeStruct umasObject)
        {
            TypeAttribute = (AttributeTypeEnum)EndianSwap(umasObject.attributeType);
        }

        /// <summary>
        /// The enum value is written as a swapped 16-bit word, the reverse of setData.
        /// </summary>
        protected internal override byte[] getExportData()
        {
            var attributeStruct = new UmasAttributeTypeStruct
            {
                attributeType = EndianSwap((ushort)TypeAttribute)
            };
            return serializer.RawSerialize(attributeStruct);
        }

        /// <summary>
        /// Check if the attribute has a given attribute defined
        /// </summary>
        /// <param name="attr">The attribute to check</param>
        /// <returns>True if the attribute is defined, otherwise false</returns>
        public bool HasAttributeDefined(AttributeTypeEnum attr)
        {
            return (TypeAttribute & attr) == attr;
        }

        #endregion
    }
}
