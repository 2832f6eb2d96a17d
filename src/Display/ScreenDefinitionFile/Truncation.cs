using System.Xml.Serialization;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile
{
    /// <summary>
    /// This class represent a truncation in UMAS
    /// </summary>
    public class Truncation : StructureUInt16<UmasTruncationStruct>
    {
        #region Properties
        /// <summary>
        /// Get the number attribute max size 
        /// </summary>
        /// <remarks>Not XmlSerialize</remarks>
        public int NumberAttributeMaxSize { get; set; }
        /// <summary>
        /// Get the defintion attribute max size 
        /// </summary>
        /// <remarks>Not XmlSerialize</remarks>
        public int DefinitionAttributeMaxSize { get; set; }
        /// <summary>
        /// Get the value attribute max size 
        /// </summary>
        /// <remarks>Not XmlSerialize</remarks>
        public int ValueAttributeMaxSize { get; set; }
        /// <summary>
        /// Get the unit attribute max size 
        /// </summary>
        /// <remarks>Not XmlSerialize</remarks>
        public int UnitAttributeMaxSize { get; set; }
        /// <summary>
        /// Get the minimal attribute max size 
        /// </summary>
        /// <remarks>Not XmlSerialize</remarks>
        public int MinAttributeMaxSize { get; set; }
        /// <summary>
        /// Get the maximal attribute max size 
        /// </summary>
        /// <remarks>Not XmlSerialize</remarks>
        public int MaxAttributeMaxSize { get; set; }
        /// <summary>
        /// Get the defaut attribute max size 
        /// </summary>
        /// <remarks>Not XmlSerialize</remarks>
        public int DefaultAttributeMaxSize { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Initialize a new instance of truncation
        /// </summary>
        public Truncation()
        {
            
        }
        /// <summary>
        /// Initialize a new instance of truncation
        /// </summary>
        /// <param name="data">The raw data</param>
        /// <param name="position">The position in the raw data of this instance</param>
        /// <param name="nbAttributes">the number of attribute, xMaxIndex.</param>
        /// <remarks>Used only for NumberAttribute</remarks>
        public Truncation(byte[] data, int position, int nbAttributes)
            : this()
        {
            load(data, position);
        }
        #endregion

        #region internals
        /// <summary>
        /// All seven limits are single bytes, copied without swapping.
        /// </summary>
        protected internal override void setData(UmasTruncationStruct umasObject)
        {
            NumberAttributeMaxSize = umasObject.numberAttributeMaxSize;
            DefinitionAttributeMaxSize = umasObject.definitionAttributeMaxSize;
            ValueAttributeMaxSize = umasObject.valueAttributeMaxSize;
            UnitAttributeMaxSize = umasObject.unitAttributeMaxSize;
            MinAttributeMaxSize = umasObject.minAttributeMaxSize;
            MaxAttributeMaxSize = umasObject.maxAttributeMaxSize;
            DefaultAttributeMaxSize = umasObject.defaultAttributeMaxSize;
        }

        /// <summary>
        /// The struct is built by getStruct, so the range checks are the same as when this is
        /// embedded in TruncationList.
        /// </summary>
        protected internal override byte[] getExportData()
        {
            var trunctationStruct = getStruct();
            return serializer.RawSerialize(trunctationStruct);
        }

        /// <summary>
        /// Each of the seven limits must be at most 255. The first one that is too large throws
        /// StructureSerializerException, which carries no field name, unlike the overflow
        /// exceptions in the other classes.
        /// </summary>
        internal UmasTruncationStruct getStruct()
        {
            var trunctationStruct = new UmasTruncationStruct();
            if (byte.MaxValue < NumberAttributeMaxSize)
            {
                throw new StructureSerializerException();
            }
            trunctationStruct.numberAttributeMaxSize = (byte)NumberAttributeMaxSize;
            if (byte.MaxValue < DefinitionAttributeMaxSize)
            {
                throw new StructureSerializerException();
            }
            trunctationStruct.definitionAttributeMaxSize = (byte)DefinitionAttributeMaxSize;
            if (byte.MaxValue < ValueAttributeMaxSize)
            {
                throw new StructureSerializerException();
            }
            trunctationStruct.valueAttributeMaxSize = (byte)ValueAttributeMaxSize;
            if (byte.MaxValue < UnitAttributeMaxSize)
            {
                throw new StructureSerializerException();
            }
            trunctationStruct.unitAttributeMaxSize = (byte)UnitAttributeMaxSize;
            if (byte.MaxValue < MinAttributeMaxSize)
            {
                throw new StructureSerializerException();
            }
            trunctationStruct.minAttributeMaxSize = (byte)MinAttributeMaxSize;
            if (byte.MaxValue < MaxAttributeMaxSize)
            {
                throw new StructureSerializerException();
            }
            trunctationStruct.maxAttributeMaxSize = (byte)MaxAttributeMaxSize;
            if (byte.MaxValue < DefaultAttributeMaxSize)
            {
                throw new StructureSerializerException();
            }
            trunctationStruct.defaultAttributeMaxSize = (byte)DefaultAttributeMaxSize;
            return trunctationStruct;
        }
        #endregion
    }
}
