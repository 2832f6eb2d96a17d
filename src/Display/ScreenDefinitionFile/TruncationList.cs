using System.Xml.Serialization;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile
{
    /// <summary>
    /// This class represent a truncation list
    /// </summary>
    public class TruncationList : StructureUInt16<UmasTruncationListStruct>
    {
        #region private fields

        /// <summary>
        /// There is one entry per font, indexed 0 to 3 in the order Small, Medium1, Medium2, Big,
        /// which matches the export order.
        /// </summary>
        private Truncation[] _truncationInfo;
        #endregion

        #region public properties

        /// <summary>
        /// Get or set the smaller font truncation info
        /// </summary>
        /// <returns>A truncation</returns>
        /// <seealso cref="JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile.Truncation"/>
        public Truncation SmallFontTruncationInfo
        {
            get { return _truncationInfo[0]; }
            set { _truncationInfo[0] = value; }
        }
        /// <summary>
        /// Get or set the medium 1 font truncation info
        /// </summary>
        /// <returns>A truncation</returns>
        /// <seealso cref="JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile.Truncation"/>
        public Truncation Medium1FontTruncationInfo
        {
            get { return _truncationInfo[1]; }
            set { _truncationInfo[1] = value; }
        }
        /// <summary>
        /// Get or set the medium 2 font truncation info
        /// </summary>
        /// <returns>A truncation</returns>
        /// <seealso cref="JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile.Truncation"/>
        public Truncation Medium2FontTruncationInfo
        {
            get { return _truncationInfo[2]; }
            set { _truncationInfo[2] = value; }
        }
        /// <summary>
        /// Get or set the big font truncation info
        /// </summary>
        /// <returns>A truncation</returns>
        /// <seealso cref="JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile.Truncation"/>
        public Truncation BigFontTruncationInfo
        {
            get { return _truncationInfo[3]; }
            set { _truncationInfo[3] = value; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Initialize a new instance of truncation list
        /// </summary>
        public TruncationList()
        {
            // Every font entry starts with 230 as the limit for all seven sizes. This value fits
            // the one-byte field checked in Truncation.getStruct.
            _truncationInfo = new Truncation[4];
            for (var i = 0; i < 4; i++)
            {
                _truncationInfo[i] = new Truncation
                {
                    NumberAttributeMaxSize = 230,
                    DefinitionAttributeMaxSize = 230,
                    ValueAttributeMaxSize = 230,
                    UnitAttributeMaxSize = 230,
                    MinAttributeMaxSize = 230,
                    MaxAttributeMaxSize = 230,
                    DefaultAttributeMaxSize = 230
                };
            }
        }

        /// <summary>
        /// Initialize a new instance of Wtruncation list
        /// </summary>
        /// <param name="data">The raw data</param>
        /// <param name="position">the position in the raw data for this instance</param>
        /// <param name="nbAttributes">the number of attribute. Use xMaxIndex</param>
        /// <seealso cref="JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile.StructureUInt16`1"/>
        public TruncationList(byte[] data, int position, int nbAttributes)
            : this()
        {
            // load runs after this() has filled the four default entries.
            load(data, position);
        }
        #endregion

        #region internal

        protected internal override void setData(UmasTruncationListStruct umasObject)
        {
            SmallFontTruncationInfo.setData(umasObject.smallFontTrunctationInfo);
            Medium1FontTruncationInfo.setData(umasObject.medium1FontTrunctationInfo);
            Medium2FontTruncationInfo.setData(umasObject.medium2FontTrunctationInfo);
            BigFontTruncationInfo.setData(umasObject.bigFontTrunctationInfo);
        }

        /// <summary>
        /// The four font entries are embedded in the order Small, Medium1, Medium2, Big. Each one
        /// throws if any of its sizes is above 255.
        /// </summary>
        protected internal override byte[] getExportData()
        {
            var truncationListStruct = new UmasTruncationListStruct();
            truncationListStruct.smallFontTrunctationInfo = SmallFontTruncationInfo.getStruct();
            truncationListStruct.medium1FontTrunctationInfo = Medium1FontTruncationInfo.getStruct();
            truncationListStruct.medium2FontTrunctationInfo = Medium2FontTruncationInfo.getStruct();
            truncationListStruct.bigFontTrunctationInfo = BigFontTruncationInfo.getStruct();

            return serializer.RawSerialize(truncationListStruct);
        }
        #endregion
    }
}
