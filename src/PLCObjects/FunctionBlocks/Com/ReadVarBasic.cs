/*
 * Describes the read-variable communication block and works out which %MW words it occupies. The
 * constructor sets its type, address and program-element identifiers. BuildParameters creates the
 * base parameters first, then ObjType, IndexData, Quantity and FirstObj. UpdateMemoryObjectsUsage
 * turns IndexData, Quantity and ObjType into a run of %MW addresses. For each word that exists in
 * plcObjects, it adds the block's Address to that word's usage and keeps a record, then stores the
 * records in UsedMemoryObjects. BuildParameters must have run before the usage method reads the
 * Value of these parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com.Validation;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.LanguageModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com
{
    #region ReadVarBasic

    /// <summary>
    /// Standard function block to read variable inside the remote device.
    /// </summary>
    [Serializable]
    [XmlRoot("ReadVarBasic")]
    public class ReadVarBasic : ComFunctionBlockBase
    {
        #region private constants

        /// <summary>
        /// The constructor copies these three constants into FbTypeId, AddressId and
        /// ProgramElementType.
        /// </summary>
        private const string TypeId = "ReadVar";
        private const string AddressIdentifier = "READ_VAR";
        private const ProgramElementTypes ProgramElement = ProgramElementTypes.ReadVarBasic;

        #endregion

        #region Private members

        /// <summary>
        /// Backing fields for the four block-specific parameters, filled by BuildParameters.
        /// </summary>
        private FbParameterElementBase<FBComObjTypeParameterEnums> _objType;

        private FbParameterElementBase<int> _firstObj;

        private FbParameterElementBase<int> _quantity;

        private FbParameterElementBase<int> _indexData;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ReadVarBasic" /> class.
        /// </summary>
        public ReadVarBasic()
        {
            FbTypeId = TypeId;
            AddressId = AddressIdentifier;
            ProgramElementType = ProgramElement;
        }

        #endregion

        #region public Properties

        /// <summary>
        /// Type for Objects to read.
        /// </summary>
        public FbParameterElementBase<FBComObjTypeParameterEnums> ObjType
        {
            get
            {
                return _objType;
            }
            set
            {
                _objType = value;
            }
        }

        /// <summary>
        /// First Data to read in the remote device.
        /// </summary>
        public FbParameterElementBase<int> FirstObj
        {
            get
            {
                return _firstObj;
            }
            set
            {
                _firstObj = value;
            }
        }

        /// <summary>
        /// Quantity of Objects to read.
        /// </summary>
        public FbParameterElementBase<int> Quantity
        {
            get
            {
                return _quantity;
            }
            set
            {
                _quantity = value;
            }
        }

        /// <summary>
        /// Index of the first buffer of variables.
        /// </summary>
        public FbParameterElementBase<int> IndexData
        {
            get
            {
                return _indexData;
            }
            set
            {
                _indexData = value;
            }
        }

        #endregion

        #region PrivateMethods

        /// <summary>
        /// Create each parameters 
        /// </summary>
        protected override void BuildParameters()
        {
            // The base parameters are created first, so the parameters below are added on top of
            // them.
            base.BuildParameters();

            // ObjType is an Enumeration-kind parameter over FBComObjTypeParameterEnums, checked by
            // IsValidComObjectType. Its value later decides whether Quantity is read as words or
            // packed 16 to a word.
            FunctionBlockParameterAttribute<FBComObjTypeParameterEnums> objTypeParamAttribute = new FunctionBlockParameterAttribute<FBComObjTypeParameterEnums>(
                FbParameterElementType.Enumeration, TypeClass.TINT, "", "", "",
                AccessRight.ReadWrite, AccessRight.ReadWrite, true,
                FBComObjTypeParameterEnums.MW, FBComObjTypeParameterEnums.MW, FBComObjTypeParameterEnums.MW,
                false, ComFbParameterValidation.IsValidComObjectType);
            ObjType = ParameterFactory.Create("ObjType", objTypeParamAttribute);

            // IndexData is the first %MW index of the buffer, checked by IsValidComIndexData, and
            // is where the usage scan starts.
            FunctionBlockParameterAttribute<int> indexDataParamAttribute = new FunctionBlockParameterAttribute<int>(
                FbParameterElementType.Range, TypeClass.TUINT, "", "", "",
                AccessRight.ReadWrite, AccessRight.ReadWrite, true,
                0, 0, 65535,
                false, ComFbParameterValidation.IsValidComIndexData);
            IndexData = ParameterFactory.Create("IndexData", indexDataParamAttribute);

            // Quantity is checked by IsValidQuantity and sets how long the scanned %MW run is.
            FunctionBlockParameterAttribute<int> quantityParamAttribute = new FunctionBlockParameterAttribute<int>(
                FbParameterElementType.Range, TypeClass.TINT, "", "", "",
                AccessRight.ReadWrite, AccessRight.ReadWrite, true,
                1, 1, 2000,
                false, ComFbParameterValidation.IsValidQuantity);
            Quantity = ParameterFactory.Create("Quantity", quantityParamAttribute);

            // FirstObj passes null where the other three pass a validation method, and
            // UpdateMemoryObjectsUsage never reads it.
            FunctionBlockParameterAttribute<int> firstObjParamAttribute = new FunctionBlockParameterAttribute<int>(
                FbParameterElementType.Range, TypeClass.TUINT, "", "", "",
                AccessRight.ReadWrite, AccessRight.ReadWrite, true,
                0, 0, 65535,
                false, null);
            FirstObj = ParameterFactory.Create("FirstObj", firstObjParamAttribute);
        }

        #endregion

        #region Overrides of FunctionBlockBase

        /// <param name="plcObjects">Refers to SoMachine Entities PLCObjectFlatList</param>
        /// <returns>Memory objects description used by a function block instance.</returns>
        public override IConsumedMemoryObjectDescription[] UpdateMemoryObjectsUsage(PlcObjects plcObjects)
        {
            Dictionary<string, IConsumedMemoryObjectDescription> usedMemoryObjects = new Dictionary<string, IConsumedMemoryObjectDescription>();

            // A block that is not Used reports no words and returns an empty array. It leaves
            // UsedMemoryObjects and the usage of every PLC object unchanged.
            if (!Used)
            {
                return usedMemoryObjects.Values.ToArray();
            }

            // This pair goes into every usage record, linking each occupied word back to the two
            // parameters that place it.
            IFunctionBlockParameterElement[] indexDataParameters = new IFunctionBlockParameterElement[]
            {
                IndexData, Quantity
            };

            // By default each requested object takes one %MW word.
            int numberOfMW = Quantity.Value;

            if ((this.ObjType.Value == FBComObjTypeParameterEnums.I) || (this.ObjType.Value == FBComObjTypeParameterEnums.Q))
            {
                numberOfMW = Quantity.Value / 16 + (Quantity.Value % 16 == 0 ? 0 : 1);
            }

            // Scans IndexData up to but not including IndexData + numberOfMW. For example,
            // IndexData 100 with 2 words covers %MW100 and %MW101, and a word count of 0 scans
            // nothing.
            for (int i = IndexData.Value; i < IndexData.Value + numberOfMW; i++)
            {
                string address = string.Format("%MW{0}", i);
                BasePlcObject plcObject = plcObjects.GetPlcObject(address, false, true);
                // Addresses with no PLC object are skipped. The key check keeps Dictionary.Add
                // from throwing on a repeated address and stops AddUsage from being called twice
                // for one word.
                if ((plcObject != null) && !usedMemoryObjects.ContainsKey(address))
                {
                    plcObject.AddUsage(Address);
                    usedMemoryObjects.Add(address, new MemoryObjectUsedByFbCom(plcObject, indexDataParameters));
                }
            }

            // The stored array is replaced on every call for a used block, so words from an
            // earlier configuration drop out of it.
            UsedMemoryObjects = usedMemoryObjects.Values.ToArray();
            return UsedMemoryObjects;
        }

        #region Overrides of FunctionBlockBase

        /// <summary>
        /// Gets the localized name.
        /// </summary>
        /// <returns></returns>
        public override string GetLocalizedName()
        {
            return LocalizationResources.tooltipReadVarBasic;
        }

        #endregion

        #endregion
    }

    #endregion
}
