/*
 * Describes a PTO function block that reads one axis parameter. An enumeration parameter selects
 * the parameter to read, and a read-only integer parameter holds the value read. The constructor
 * sets only the type and address identifiers. The overridden build methods create the enable
 * input, the valid output and both parameters, and the output and parameter builds first run their
 * base versions.
 */
using System;
using System.Xml.Serialization;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.LanguageModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto {
    [Serializable]
    [XmlRoot("McReadParameterPto")]
    public class McReadParameterPto : PtoFunctionBlockBase {
        private const string TypeId = "McReadParameterPto";
        private const string AddressIdentifier = "MC_READPAR_PTO";
        private const Program.ProgramElementTypes ProgramElement = Program.ProgramElementTypes.McReadParameterPto;

        private FbInputElement enableInput;
        private FbOutputElement validOutput;
        /// <summary>
        /// Selects the parameter to read, using values of the PtoParameter enumeration.
        /// </summary>
        private FbParameterElementBase<PtoParameter> parameterNumber;
        /// <summary>
        /// Receives the value read, as an integer that the user can only read.
        /// </summary>
        private FbParameterElementBase<int> parameterValue;

        /// <summary>
        /// The element fields remain null until the build methods are called.
        /// </summary>
        public McReadParameterPto() {
            FbTypeId = TypeId;
            AddressId = AddressIdentifier;
            ProgramElementType = Program.ProgramElementTypes.McReadParameterPto;
        }

        public FbInputElement Enable {
            get { return enableInput; }
            set { enableInput = value; }
        }

        public FbOutputElement Valid {
            get { return validOutput; }
            set { validOutput = value; }
        }

        public FbParameterElementBase<PtoParameter> ParameterNumber {
            get { return parameterNumber; }
            set { parameterNumber = value; }
        }

        public FbParameterElementBase<int> ParameterValue {
            get { return parameterValue; }
            set { parameterValue = value; }
        }

        /// <summary>
        /// Builds Enable from the EN member's enum name and string value, without a base call.
        /// </summary>
        protected override void BuildInputs() {
            Enable = new FbInputElement(Enum.GetName(typeof(PtoFunctionBlockInputs), PtoFunctionBlockInputs.EN), 
                                        StringEnum.GetStringValue(PtoFunctionBlockInputs.EN), true);
        }

        protected override void BuildOutputs() {
            // The base outputs are set up before Valid is added.
            base.BuildOutputs();
            Valid = new FbOutputElement(Enum.GetName(typeof(PtoFunctionBlockOutputs), PtoFunctionBlockOutputs.Valid), StringEnum.GetStringValue(PtoFunctionBlockOutputs.Valid));
        }

        protected override void BuildParameters() {
            base.BuildParameters();

            // ParameterNumber is a user-editable literal enumeration with the string ParNumber
            // that starts at CommandedPosition. Both of its other enum arguments are
            // default(PtoParameter), the enum's zero value.
            ParameterNumber =
                ParameterFactory.Create<PtoParameter>(
                    "ParameterNumber",
                    new FunctionBlockParameterAttribute<PtoParameter>(FbParameterElementType.Enumeration,
                                                     TypeClass.Literal, "ParNumber", string.Empty, string.Empty,
                                                     AccessRight.ReadWrite, AccessRight.ReadWrite,
                                                     true, PtoParameter.CommandedPosition,
                                                     default(PtoParameter), default(PtoParameter), false, null));

            // ParameterValue is a variable with the string Value and read-only access on both
            // rights. Its element type is None, all numbers are 0, and no validator is passed.
            ParameterValue =
                ParameterFactory.Create<int>(
                    "ParameterValue",
                    new FunctionBlockParameterAttribute<int>(
                        FbParameterElementType.None, TypeClass.Variable, "Value", string.Empty, string.Empty,
                        AccessRight.Read, AccessRight.Read, true, 0, 0, 0, false, null));
        }
        
        /// <summary>
        /// Returns the read-parameter tooltip text as the localized name.
        /// </summary>
        public override string GetLocalizedName() {
            return LocalizationResources.tooltipReadParameterPto;
        }
    }
}
