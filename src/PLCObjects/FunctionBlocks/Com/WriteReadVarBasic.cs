/*
 * Describes the WriteReadVar communication block, which adds to the shared COM block parameters an
 * object type, a write window and a read window, each given by a first object, a start index into
 * local %MW words and a quantity. BuildParameters lets the base create the common parameters
 * first, then adds these seven. UpdateMemoryObjectsUsage turns both windows into %MW word
 * identifiers, marks each word found with this block's Address, and stores the result in
 * UsedMemoryObjects, which the base's CleanMemoryObjectsUsage later walks to undo the marks. The
 * base reruns clean then update whenever the Used property changes.
 */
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
    /// Class WriteReadVarBasic
    /// </summary>
    [Serializable]
    [XmlRoot("WriteReadVarBasic")]
    public class WriteReadVarBasic : ComFunctionBlockBase
    {
        #region Constant

        /// <summary>
        /// The constructor writes these three constants to FbTypeId, AddressId and
        /// ProgramElementType, which identify the block as WriteReadVar to the inherited members
        /// that read them.
        /// </summary>
        private const string TypeId = "WriteReadVar";
        private const string AddressIdentifier = "WRITE_READ_VAR";
        private const ProgramElementTypes ProgramElement = ProgramElementTypes.WriteReadVarBasic;

        #endregion

        #region Private Members

        /// <summary>
        /// Parameter elements that stay null until BuildParameters or a setter assigns them;
        /// UpdateMemoryObjectsUsage dereferences IndexDataOut, WriteQuantity, IndexDataIn and
        /// ReadQuantity once Used is true.
        /// </summary>
        private FbParameterElementBase<FBComObjTypeParameterEnums> _objType;
        private FbParameterElementBase<int> _firstWriteObj;
        private FbParameterElementBase<int> _writeQuantity;
        private FbParameterElementBase<int> _indexDataOut;
        private FbParameterElementBase<int> _firstReadObj;
        private FbParameterElementBase<int> _readQuantity;
        private FbParameterElementBase<int> _indexDataIn;

        #endregion Private Members

        #region Constructor method

        /// <summary>
        /// Creates a new <see cref="WriteReadVarBasic"/> instance.
        /// </summary>
        public WriteReadVarBasic()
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
        /// Gets or sets the index data out.
        /// </summary>
        /// <value>
        /// The index data out.
        /// </value>
        public FbParameterElementBase<int> IndexDataOut
        {
            get { return _indexDataOut; }
            set { _indexDataOut = value; }
        }
        /// <summary>
        /// Gets or sets the first write obj.
        /// </summary>
        /// <value>
        /// The first write obj.
        /// </value>
        public FbParameterElementBase<int> FirstWriteObj
        {
            get { return _firstWriteObj; }
            set { _firstWriteObj = value; }
        }
        /// <summary>
        /// Gets or sets the write quantity.
        /// </summary>
        /// <value>
        /// The write quantity.
        /// </value>
        public FbParameterElementBase<int> WriteQuantity
        {
            get { return _writeQuantity; }
            set { _writeQuantity = value; }
        }

        /// <summary>
        /// Gets or sets the read quantity.
        /// </summary>
        /// <value>
        /// The read quantity.
        /// </value>
        public FbParameterElementBase<int> ReadQuantity
        {
            get { return _readQuantity; }
            set { _readQuantity = value; }
        }

        /// <summary>
        /// Gets or sets the index data in.
        /// </summary>
        /// <value>
        /// The index data in.
        /// </value>
        public FbParameterElementBase<int> IndexDataIn
        {
            get { return _indexDataIn; }
            set { _indexDataIn = value; }
        }

        /// <summary>
        /// Gets or sets the first obj pointed by the block ( %MW or %IW for example).
        /// </summary>
        public FbParameterElementBase<int> FirstReadObj
        {
            get { return _firstReadObj; }
            set { _firstReadObj = value; }
        }

        #endregion properties

        #region Protected Methods

        /// <summary>
        /// Builds the parameters.
        /// </summary>
        protected override void BuildParameters()
        {
            // Runs first so Link, RemoteDeviceId, Timeout, CommError and OperError exist before
            // the block-specific parameters are added.
            base.BuildParameters();
            // ObjType is an enumeration whose value and both bounds are MW; IsValidComObjectType
            // checks it against its context.
            var objTypeAttribute = new FunctionBlockParameterAttribute<FBComObjTypeParameterEnums>(FbParameterElementType.Enumeration, TypeClass.UINT, "", "", "",
                AccessRight.ReadWrite, AccessRight.ReadWrite, true, FBComObjTypeParameterEnums.MW, FBComObjTypeParameterEnums.MW, FBComObjTypeParameterEnums.MW, false,
                new FbParameterContextualValidationDelegate(ComFbParameterValidation.IsValidComObjectType));
            ObjType = ParameterFactory.Create<FBComObjTypeParameterEnums>("ObjType", objTypeAttribute);

            // Start of the %MW words that UpdateMemoryObjectsUsage pairs with ReadQuantity; a WORD
            // ranging 0..65535 with default 0, checked by IsValidComIndexData.
            var indexDataInAttribute = new FunctionBlockParameterAttribute<int>(FbParameterElementType.Range, TypeClass.WORD, "", "", "",
                AccessRight.ReadWrite, AccessRight.ReadWrite, true, 0, 0, 65535, false,
                new FbParameterContextualValidationDelegate(ComFbParameterValidation.IsValidComIndexData));
            IndexDataIn = ParameterFactory.Create<int>("IndexDataIn", indexDataInAttribute);

            // Start of the %MW words paired with WriteQuantity, with the same range and validator
            // as IndexDataIn.
            var indexDataOutAttribute = new FunctionBlockParameterAttribute<int>(FbParameterElementType.Range, TypeClass.WORD, "", "", "",
                AccessRight.ReadWrite, AccessRight.ReadWrite, true, 0, 0, 65535, false,
                new FbParameterContextualValidationDelegate(ComFbParameterValidation.IsValidComIndexData));
            IndexDataOut = ParameterFactory.Create<int>("IndexDataOut", indexDataOutAttribute);

            // Read window length, default 1 and limited to 1..2000, while the write window below
            // is limited to 1..1936, so the two quantities have different ceilings.
            var readQuantityAttribute = new FunctionBlockParameterAttribute<int>(FbParameterElementType.Range, TypeClass.UINT, "", "", "",
                AccessRight.ReadWrite, AccessRight.ReadWrite, true, 1, 1, 2000, false,
                new FbParameterContextualValidationDelegate(ComFbParameterValidation.IsValidQuantity));
            ReadQuantity = ParameterFactory.Create<int>("ReadQuantity", readQuantityAttribute);

            var writeQuantityAttribute = new FunctionBlockParameterAttribute<int>(FbParameterElementType.Range, TypeClass.UINT, "", "", "",
                AccessRight.ReadWrite, AccessRight.ReadWrite, true, 1, 1, 1936, false,
                new FbParameterContextualValidationDelegate(ComFbParameterValidation.IsValidQuantity));
            WriteQuantity = ParameterFactory.Create<int>("WriteQuantity", writeQuantityAttribute);

            // FirstReadObj and FirstWriteObj have no contextual validator and are not read by
            // UpdateMemoryObjectsUsage, so they mark no local words.
            var firstReadObjAttribute = new FunctionBlockParameterAttribute<int>(FbParameterElementType.Range, TypeClass.WORD, "", "", "",
                AccessRight.ReadWrite, AccessRight.ReadWrite, true, 0, 0, 65535, false, null);
            FirstReadObj = ParameterFactory.Create<int>("FirstReadObj", firstReadObjAttribute);

            var firstWriteObjAttribute = new FunctionBlockParameterAttribute<int>(FbParameterElementType.Range, TypeClass.WORD, "", "", "",
                AccessRight.ReadWrite, AccessRight.ReadWrite, true, 0, 0, 65535, false, null);
            FirstWriteObj = ParameterFactory.Create<int>("FirstWriteObj", firstWriteObjAttribute);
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
            // Keyed by %MW identifier so that a word lying inside both windows is marked and
            // counted once.
            var consumedObjects = new Dictionary<string, IConsumedMemoryObjectDescription>();
            // An unused block marks nothing and returns an empty array without touching
            // UsedMemoryObjects, which is already empty when the base's OnPropertyChanged has just
            // called CleanMemoryObjectsUsage.
            if(!Used)
            {
                return consumedObjects.Values.ToArray();
            }
            // Each description records the parameter pair that produced its word, so a word can be
            // traced back to the write or the read window.
            IFunctionBlockParameterElement[] usingParametersOut = new IFunctionBlockParameterElement[] { IndexDataOut, WriteQuantity };
            IFunctionBlockParameterElement[] usingParametersIn = new IFunctionBlockParameterElement[] { IndexDataIn, ReadQuantity };
            // The function block uses the memory object.
            // From IndexData to IndexData + quantity
            for (int indexOffset = IndexDataOut.Value; indexOffset < IndexDataOut.Value + WriteQuantity.Value; indexOffset++)
            {
                // Built from the write loop, which covers IndexDataOut up to but not including
                // IndexDataOut + WriteQuantity; for IndexDataOut 10 and WriteQuantity 3 this
                // yields %MW10, %MW11 and %MW12.
                string memoryObjectId = string.Format("%MW{0}", indexOffset);
                // Words for which the lookup returns null are skipped, so the result can hold
                // fewer entries than the two quantities add up to.
                var memObject = plcObjects.GetPlcObject(memoryObjectId, false, true);
                if (memObject != null && !consumedObjects.ContainsKey(memoryObjectId))
                {
                    // Tagged with this block's Address, the same key CleanMemoryObjectsUsage
                    // passes to RemoveUsage; nothing here removes earlier marks, which is why the
                    // base cleans before calling this again.
                    memObject.AddUsage(Address);
                    consumedObjects.Add(memoryObjectId, new MemoryObjectUsedByFbCom(memObject, usingParametersOut));
                }
            }
            // Read window, same pattern; a word already added by the write loop is skipped and
            // keeps the write parameters. With the write example above plus IndexDataIn 12 and
            // ReadQuantity 2, %MW12 is skipped and only %MW13 is added.
            for (int indexOffset = IndexDataIn.Value; indexOffset < IndexDataIn.Value + ReadQuantity.Value; indexOffset++)
            {
                string memoryObjectId = string.Format("%MW{0}", indexOffset);
                var memObject = plcObjects.GetPlcObject(memoryObjectId, false, true);
                if (memObject != null && !consumedObjects.ContainsKey(memoryObjectId))
                {
                    memObject.AddUsage(Address);
                    consumedObjects.Add(memoryObjectId, new MemoryObjectUsedByFbCom(memObject, usingParametersIn));
                }
            }
            // Stored through the protected setter so CleanMemoryObjectsUsage can later undo
            // exactly these marks; the getter hands back a new array.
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
            return LocalizationResources.tooltipWriteReadVarBasic;
        }
        #endregion public Methods
    }
}
