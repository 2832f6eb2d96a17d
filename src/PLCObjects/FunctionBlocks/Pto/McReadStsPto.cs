/*
 * Describes a PTO function block that reads axis status. It exposes an enable input, four status
 * outputs plus the inherited Error output, and a read-only AxisState enumeration parameter. The
 * constructor sets the identifiers, and the build methods create the elements, with the output and
 * parameter builds running their base versions first. The Outputs property then gathers the
 * outputs into one array in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.LanguageModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto {
    [Serializable]
    [XmlRoot("McReadStsPto")]
    public class McReadStsPto : PtoFunctionBlockBase {
        /// <summary>
        /// Type identifier copied into FbTypeId; it matches the XmlRoot name.
        /// </summary>
        private const string TypeId = "McReadStsPto";
        private const string AddressIdentifier = "MC_READSTS_PTO";
        private const Program.ProgramElementTypes ProgramElement = Program.ProgramElementTypes.McReadStsPto;
        private FbInputElement enableInput;

        private FbOutputElement validOutput;
        /// <summary>
        /// Backs the IsHomed property.
        /// </summary>
        private FbOutputElement isHomeOutput;
        private FbOutputElement axisWarningOutput;
        private FbOutputElement queueFullOutput;

        private FbParameterElementBase<AxisState> axisState;

        /// <summary>
        /// The element fields remain null until the build methods are called.
        /// </summary>
        public McReadStsPto() {
            FbTypeId = TypeId;
            AddressId = AddressIdentifier;
            ProgramElementType = Program.ProgramElementTypes.McReadStsPto;
        }

        public FbInputElement Enable {
            get { return enableInput; }
            set { enableInput = value; }
        }

        public FbOutputElement Valid {
            get { return validOutput; }
            set { validOutput = value; }
        }

        public FbOutputElement IsHomed {
            get { return isHomeOutput; }
            set { isHomeOutput = value; }
        }

        public FbOutputElement AxisWarning {
            get { return axisWarningOutput; }
            set { axisWarningOutput = value; }
        }

        public FbOutputElement QueueFull {
            get { return queueFullOutput; }
            set { queueFullOutput = value; }
        }

        /// <summary>
        /// AxisState is the only property here marked Cloneable.
        /// </summary>
        [Cloneable()]
        public FbParameterElementBase<AxisState> AxisState {
            get { return axisState; }
            set { axisState = value; }
        }

        /// <summary>
        /// Replaces the base output list with a new array built on every read, in the order Valid,
        /// Error, IsHomed, AxisWarning and QueueFull, where Error is inherited. Because each read
        /// builds a new array, changing a returned array does not change the block. Entries are
        /// null until BuildOutputs has run, and XmlIgnore keeps this computed list out of XML.
        /// </summary>
        [XmlIgnore]
        public override IFunctionBlockElement[] Outputs {
            get {
                return new List<IFunctionBlockElement> {
                                                           Valid, Error, IsHomed, AxisWarning, QueueFull
                                                       }.ToArray();
            }
        }

        protected override void BuildInputs() {
            // Builds Enable from the EN member's enum name and string value, without a base call.
            Enable = new FbInputElement(Enum.GetName(typeof(PtoFunctionBlockInputs), PtoFunctionBlockInputs.EN), StringEnum.GetStringValue(PtoFunctionBlockInputs.EN),
                                        true);
        }

        protected override void BuildOutputs() {
            // The base outputs are set up first, then each status output takes its enum name as
            // the identifier and its string value as the text.
            base.BuildOutputs();
            Valid = new FbOutputElement(Enum.GetName(typeof(PtoFunctionBlockOutputs), PtoFunctionBlockOutputs.Valid), StringEnum.GetStringValue(PtoFunctionBlockOutputs.Valid));
            IsHomed = new FbOutputElement(Enum.GetName(typeof(PtoFunctionBlockOutputs), PtoFunctionBlockOutputs.IsHomed), StringEnum.GetStringValue(PtoFunctionBlockOutputs.IsHomed));
            AxisWarning = new FbOutputElement(Enum.GetName(typeof(PtoFunctionBlockOutputs), PtoFunctionBlockOutputs.AxisWarning), StringEnum.GetStringValue(PtoFunctionBlockOutputs.AxisWarning));
            QueueFull = new FbOutputElement(Enum.GetName(typeof(PtoFunctionBlockOutputs), PtoFunctionBlockOutputs.QueueFull), StringEnum.GetStringValue(PtoFunctionBlockOutputs.QueueFull));
        }

        protected override void BuildParameters() {
            base.BuildParameters();

            // The Pto. prefix is needed because, inside this class, the simple name AxisState
            // binds to the property. The parameter is a read-only literal enumeration whose three
            // enum arguments are all AxisNotConfigured, and no validator is passed.
            AxisState = ParameterFactory.Create<AxisState>(
                "AxisState",
            new FunctionBlockParameterAttribute<AxisState>(
                FbParameterElementType.Enumeration, TypeClass.Literal, string.Empty, string.Empty, string.Empty,
                AccessRight.Read, AccessRight.Read, true, Pto.AxisState.AxisNotConfigured,
                Pto.AxisState.AxisNotConfigured, Pto.AxisState.AxisNotConfigured, false, null));

        }

        /// <summary>
        /// Returns the read-status tooltip text as the localized name.
        /// </summary>
        public override string GetLocalizedName() {
            return LocalizationResources.tooltipReadStsPto;
        }
    }
}
