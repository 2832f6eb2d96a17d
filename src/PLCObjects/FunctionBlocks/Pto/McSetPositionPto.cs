/*
 * Describes a PTO function block that sets the axis position. It has an execute input, a done
 * output and an editable integer position parameter. The constructor sets the identifiers, and the
 * overridden build methods create the elements, with the output and parameter builds running their
 * base versions first.
 */
using System;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.LanguageModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto {
    [Serializable]
    [System.Xml.Serialization.XmlRoot("McSetPositionPto")]
    public class McSetPositionPto : PtoFunctionBlockBase {

        /// <summary>
        /// Type identifier copied into FbTypeId; it matches the XmlRoot name.
        /// </summary>
        private const string TypeId = "McSetPositionPto";
        private const string AddressIdentifier = "MC_SETPOS_PTO";
        private const Program.ProgramElementTypes ProgramElement = Program.ProgramElementTypes.McSetPositionPto;
        private FbInputElement executeInput;
        private FbOutputElement doneOutput;
        private FbParameterElementBase<int> position;

        /// <summary>
        /// The element fields remain null until the build methods are called.
        /// </summary>
        public McSetPositionPto() {
            FbTypeId = TypeId;
            AddressId = AddressIdentifier;
            ProgramElementType = Program.ProgramElementTypes.McSetPositionPto;
        }

        public FbInputElement Execute {
            get { return executeInput; }
            set { executeInput = value; }
        }

        public FbOutputElement Done {
            get { return doneOutput; }
            set { doneOutput = value; }
        }

        /// <summary>
        /// Cloneable marks the position parameter, but the input and output do not carry it.
        /// </summary>
        [Cloneable]
        public FbParameterElementBase<int> Position {
            get { return position; }
            set { position = value; }
        }

        /// <summary>
        /// Builds Execute from the EX member's enum name and string value, without a base call.
        /// </summary>
        protected override void BuildInputs() {
            Execute = new FbInputElement(Enum.GetName(typeof(PtoFunctionBlockInputs), PtoFunctionBlockInputs.EX), StringEnum.GetStringValue(PtoFunctionBlockInputs.EX),
                                         true);
        }

        protected override void BuildOutputs() {
            // The base outputs are set up before Done is added.
            base.BuildOutputs();
            Done = new FbOutputElement(Enum.GetName(typeof(PtoFunctionBlockOutputs), PtoFunctionBlockOutputs.Done), StringEnum.GetStringValue(PtoFunctionBlockOutputs.Done));
        }

        protected override void BuildParameters() {
            base.BuildParameters();

            // Position is a variable range parameter with the string Pos that starts at 0. Its
            // bounds are Int32.MinValue and Int32.MaxValue, so every int value lies inside them,
            // and as 64-bit numbers they are -2147483648 and 2147483647. No extra validator is
            // passed.
            Position =
                ParameterFactory.Create<int>(
                    "Position",
                    new FunctionBlockParameterAttribute<int>(
                        FbParameterElementType.Range,
                        TypeClass.Variable, "Pos", string.Empty,
                        string.Empty, AccessRight.ReadWrite, AccessRight.ReadWrite, true, 0, Int32.MinValue,
                        Int32.MaxValue, true, null));
        }

        /// <summary>
        /// Returns the set-position tooltip text as the localized name.
        /// </summary>
        public override string GetLocalizedName() {
            return LocalizationResources.tooltipSetPositionPto;
        }
    }
}
