/*
 * Describes a PTO function block that reports the axis actual position. The constructor sets the
 * type and address identifiers, and the overridden build methods create the enable input, the
 * valid output and a read-only integer parameter. The output and parameter builds first run their
 * base versions.
 */
using System;
using System.Xml.Serialization;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.LanguageModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto {
    [Serializable]
    [XmlRoot("McReadActualPositionPto")]
    public class McReadActualPositionPto : PtoFunctionBlockBase {
        /// <summary>
        /// Type identifier copied into FbTypeId; it matches the XmlRoot name.
        /// </summary>
        private const string TypeId = "McReadActualPositionPto";
        private const string AddressIdentifier = "MC_READACTPOS_PTO";
        private const Program.ProgramElementTypes ProgramElement = Program.ProgramElementTypes.McReadActualPositionPto;

        private FbInputElement enableInput;

        private FbOutputElement validOutput;

        private FbParameterElementBase<int> position;

        /// <summary>
        /// The element fields remain null until the build methods are called.
        /// </summary>
        public McReadActualPositionPto() {
            FbTypeId = TypeId;
            AddressId = AddressIdentifier;
            ProgramElementType = Program.ProgramElementTypes.McReadActualPositionPto;
        }

        public FbInputElement Enable {
            get { return enableInput; }
            set { enableInput = value; }
        }

        public FbOutputElement Valid {
            get { return validOutput; }
            set { validOutput = value; }
        }

        /// <summary>
        /// XmlIgnore keeps this parameter out of XmlSerializer output and input. Unlike Velocity in
        /// the velocity block, it is neither written nor read with the block.
        /// </summary>
        [XmlIgnore]
        public FbParameterElementBase<int> Position {
            get { return position; }
            set { position = value; }
        }

        /// <summary>
        /// Builds Enable from the EN member's enum name and string value, without a base call.
        /// </summary>
        protected override void BuildInputs() {
            Enable = new FbInputElement(Enum.GetName(typeof(PtoFunctionBlockInputs), PtoFunctionBlockInputs.EN), StringEnum.GetStringValue(PtoFunctionBlockInputs.EN),
                                        true);
        }

        protected override void BuildOutputs() {
            // The base outputs are set up before Valid is added.
            base.BuildOutputs();
            Valid = new FbOutputElement(Enum.GetName(typeof(PtoFunctionBlockOutputs), PtoFunctionBlockOutputs.Valid), StringEnum.GetStringValue(PtoFunctionBlockOutputs.Valid));
        }

        protected override void BuildParameters() {
            base.BuildParameters();

            // Position is a variable with the string Pos and read-only access on both rights. Its
            // element type is None, every numeric argument is 0, and no validator is passed.
            Position =
                ParameterFactory.Create<int>(
                    "Position",
                    new FunctionBlockParameterAttribute<int>(FbParameterElementType.None,
                                                     TypeClass.Variable, "Pos", string.Empty, string.Empty,
                                                     AccessRight.Read, AccessRight.Read,
                                                     true, 0, 0, 0, false, null));

        }
        
        /// <summary>
        /// Returns the read-position tooltip text as the localized name.
        /// </summary>
        public override string GetLocalizedName() {
            return LocalizationResources.tooltipReadActualPositionPto;
        }
    }
}
