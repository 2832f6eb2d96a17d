using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Validation;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com.Validation;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.LanguageModel;
using PlcObjects = JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.PlcObjects;
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com
{
    /// <summary>
    /// Class WriteVarBasic
    /// </summary>
    [Serializable]
    [XmlRoot("WriteVarBasic")]
    public class WriteVarBasic : ComFunctionBlockBase
    {
        #region Constant

        /// <summary>
        /// The constructor writes these to FbTypeId, AddressId and ProgramElementType to identify
        /// the block as WriteVar.
        /// </summary>
        private const string TypeId = "WriteVar";
        private const string AddressIdentifier = "WRITE_VAR";
        private const ProgramElementTypes ProgramElement = ProgramElementTypes.WriteVarBasic;

        #endregion

        #region Private Members

        /// <summary>
        /// Parameter elements that stay null until BuildParameters or a setter assigns them;
        /// UpdateMemoryObjectsUsage reads ObjType, Quantity and IndexData once Used is true.
        /// </summary>
        private FbParameterElementBase<FBComObjTypeParameterEnums> _objType;
        private FbParameterElementBase<int> _firstObj;
        private FbParameterElementBase<int> _quantity;
        private FbParameterElementBase<int> _indexData;

        #endregion Private Members

        #region Constructor method

        /// <summary>
        /// Creates a new <see cref="WriteVarBasic"/> instance.
        /// </summary>
        public WriteVarBasic()
        {
            FbTypeId = TypeId;
            AddressId = AddressIdentifier;
            ProgramElementType = ProgramElement;
        }

        #endregion Constructor method

        #region properties

        /// <summary>
        /// type object functionBlock
        /// </summary>
        public FbParameterElementBase<FBComObjTypeParameterEnums> ObjType
        {
            get { return _objType; }
            set { _objType = value; }
        }
        /// <summary>
        /// Gets or sets the first obj pointed by the block ( %MW or %IW for example).
        /// </summary>
        public FbParameterElementBase<int> FirstObj
        {
            get { return _firstObj; }
            set { _firstObj = value; }
        }
        /// <summary>
        /// Gets or sets the quantity.
        /// </summary>
        /// <value>
        /// The quantity.
        /// </value>
        public FbParameterElementBase<int> Quantity
        {
            get { return _quantity; }
            set { _quantity = value; }
        }
        /// <summary>
        /// Gets or sets the index data.
        /// </summary>
        /// <value>
        /// The index data.
        /// </value>
        public FbParameterElementBase<int> IndexData
        {
            get { return _indexData; }
            set { _indexData = value; }
        }
        #endregion properties

        #region Protected Methods

        /// <summary>
        /// Builds the parameters.
        /// </summary>
        protected override void BuildParameters()
        {
            // Must run first: it creates RemoteDeviceId with range 1..247, which the next lines
            // overwrite with a 0..247 version, so moving this call after them would undo that
            // change.
            base.BuildParameters();
            var remoteDeviceIdAttribute = new FunctionBlockParameterAttribute<int>(FbParameterElementType.Range, TypeClass.UINT, "Id", "", "",
                AccessRight.ReadWrite, AccessRight.ReadWrite, true, 1, 0, 247, false,
                new FbParameterContextualValidationDelegate(ComFbParameterValidation.IsValidComId));
            RemoteDeviceId = ParameterFactory.Create<int>("RemoteDeviceId", remoteDeviceIdAttribute);

            var objTypeAttribute = new FunctionBlockParameterAttribute<FBComObjTypeParameterEnums>(FbParameterElementType.Enumeration, TypeClass.UINT, "", "", "",
                AccessRight.ReadWrite, AccessRight.ReadWrite, true, FBComObjTypeParameterEnums.MW, FBComObjTypeParameterEnums.MW, FBComObjTypeParameterEnums.MW, false,
                new FbParameterContextualValidationDelegate(ComFbParameterValidation.IsValidComObjectType));
            ObjType = ParameterFactory.Create<FBComObjTypeParameterEnums>("ObjType", objTypeAttribute);

            // First local %MW word marked by UpdateMemoryObjectsUsage; a WORD ranging 0..65535
            // with default 0.
            var indexDataAttribute = new FunctionBlockParameterAttribute<int>(FbParameterElementType.Range, TypeClass.WORD, "", "", "",
                AccessRight.ReadWrite, AccessRight.ReadWrite, true, 0, 0, 65535, false,
                new FbParameterContextualValidationDelegate(ComFbParameterValidation.IsValidComIndexData));
            IndexData = ParameterFactory.Create<int>("IndexData", indexDataAttribute);

            var quantityAttribute = new FunctionBlockParameterAttribute<int>(FbParameterElementType.Range, TypeClass.UINT, "", "", "",
                AccessRight.ReadWrite, AccessRight.ReadWrite, true, 1, 1, 1968, false,
                new FbParameterContextualValidationDelegate(ComFbParameterValidation.IsValidQuantity));
            Quantity = ParameterFactory.Create<int>("Quantity", quantityAttribute);

            // FirstObj has no contextual validator and plays no part in marking local words.
            var firstObjAttribute = new FunctionBlockParameterAttribute<int>(FbParameterElementType.Range, TypeClass.WORD, "", "", "",
                AccessRight.ReadWrite, AccessRight.ReadWrite, true, 0, 0, 65535, false, null);
            FirstObj = ParameterFactory.Create<int>("FirstObj", firstObjAttribute);
        }

        #endregion Protected Methods

        #region public Methods

        /// <summary>
        /// Updates the memory objects usage.
        /// </summary>
        /// <param name="plcObjects">The PLC objects.</param>
        /// <returns></returns>
        public override IConsumedMemoryObjectDescription[] UpdateMemoryObjectsUsage(PlcObjects plcObjects)
        {
            // Keyed by %MW identifier; the single contiguous range below never repeats an
            // identifier, so the ContainsKey test never skips a word here.
            var consumedObjects = new Dictionary<string, IConsumedMemoryObjectDescription>();
            // An unused block marks nothing and returns an empty array without changing
            // UsedMemoryObjects.
            if(!Used)
            {
                return consumedObjects.Values.ToArray();
            }
            int length = Quantity.Value;

            // Calcul number of mw to write
            if(ObjType.Value == FBComObjTypeParameterEnums.I ||
                ObjType.Value == FBComObjTypeParameterEnums.Q)
            {
                // Result is rounded to superior integer
                length = Quantity.Value/16 + (Quantity.Value%16 == 0 ? 0 : 1);
            }

            // The function block uses the memory object.
            // From IndexData to IndexData + quantity
            var usingParameters = new IFunctionBlockParameterElement[]
            {
                IndexData, Quantity
            };
            // Walks IndexData up to IndexData + length; with ObjType I, Quantity 20 and IndexData
            // 5, length is 20/16 = 1 plus 1 for the remainder 4, giving %MW5 and %MW6, while
            // Quantity 32 gives exactly 2 words.
            for(int indexOffset = IndexData.Value; indexOffset < IndexData.Value + length; indexOffset++)
            {
                string memoryObjectId = string.Format("%MW{0}", indexOffset);
                // Words for which the lookup returns null are skipped, so there can be fewer
                // descriptions than length.
                var memObject = plcObjects.GetPlcObject(memoryObjectId, false, true);
                if(memObject != null && !consumedObjects.ContainsKey(memoryObjectId))
                {
                    // Marked with Address, the key CleanMemoryObjectsUsage later passes to
                    // RemoveUsage; nothing here clears older marks, so the base cleans before
                    // updating.
                    memObject.AddUsage(Address);
                    // Every word shares the same IndexData and Quantity pair, linking it back to
                    // the parameters that placed it.
                    consumedObjects.Add(memoryObjectId, new MemoryObjectUsedByFbCom(memObject, usingParameters));
                }
            }

            // Saved through the protected setter so the base can undo exactly these marks; callers
            // get a new array.
            UsedMemoryObjects = consumedObjects.Values.ToArray();
            return UsedMemoryObjects;
        }

        /// <summary>
        /// Gets the localized name.
        /// </summary>
        /// <returns></returns>
        public override string GetLocalizedName()
        {
            // Returns the localized tooltip resource for this block.
            return LocalizationResources.tooltipWriteVarBasic;
        }

        #endregion public Methods
    }
}
