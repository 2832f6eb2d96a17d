/*
 * Describes a PTO function block that reports the axis actual velocity. The constructor sets the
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
    [XmlRoot("McReadActualVelocityPto")]
    public class McReadActualVelocityPto : PtoFunctionBlockBase {
        /// <summary>
        /// Type identifier copied into FbTypeId; it matches the XmlRoot name.
        /// </summary>
        private const string TypeId = "McReadActualVelocityPto";
        private const string AddressIdentifier = "MC_READACTVEL_PTO";
        private const Program.ProgramElementTypes ProgramElement = Program.ProgramElementTypes.McReadActualVelocityPto;

        private FbInputElement enableInput;

        private FbOutputElement validOutput;

        private FbParameterElementBase<int> velocity;

        /// <summary>
        /// The element fields remain null until the build methods are called.
        /// </summary>
        public McReadActualVelocityPto() {
            FbTypeId = TypeId;
            AddressId = AddressIdentifier;
            ProgramElementType = Program.ProgramElementTypes.McReadActualVelocityPto;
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
        /// This property has no XmlIgnore, unlike Position in the position block, so XmlSerializer
        /// includes it with the block.
        /// </summary>
        public FbParameterElementBase<int> Velocity {
            get { return velocity; }
            set { velocity = value; }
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

            // Velocity is a variable with the string Vel and read-only access on both rights. Its
            // element type is None, every numeric argument is 0, and no validator is passed.
            Velocity =
                ParameterFactory.Create<int>(
                    "Velocity",
                    new FunctionBlockParameterAttribute<int>(FbParameterElementType.None,
                                                     TypeClass.Variable, "Vel", string.Empty, string.Empty,
                                                     AccessRight.Read, AccessRight.Read,
                                                     true, 0, 0, 0, false, null));

        }
        
        /// <summary>
        /// Returns the read-velocity tooltip text as the localized name.
        /// </summary>
        public override string GetLocalizedName() {
            return LocalizationResources.tooltipReadActualVelocityPto;
        }
    }
}
