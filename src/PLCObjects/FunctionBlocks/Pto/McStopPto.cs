/*
 * Describes a PTO stop function block with an execute input, done, busy and command-aborted
 * outputs, and integer deceleration and jerk ratio parameters. The constructor sets only the type
 * and address identifiers. The overridden build methods create the elements, and the output and
 * parameter builds run their base versions first. Compared with the halt block, this block has no
 * active output and no buffer mode parameter.
 */
using System;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Validation;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto.Validation;
using JaldeMex.Automation.SoMachineBasic.LanguageModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto {
    [Serializable]
    [System.Xml.Serialization.XmlRoot("McStopPto")]
    public class McStopPto : PtoFunctionBlockBase {
        /// <summary>
        /// Type identifier copied into FbTypeId; it matches the XmlRoot name.
        /// </summary>
        private const string TypeId = "McStopPto";
        private const string AddressIdentifier = "MC_STOP_PTO";
        private const Program.ProgramElementTypes ProgramElement = Program.ProgramElementTypes.McStopPto;
            
        private FbInputElement executeInput;

        private FbOutputElement doneOutput;
        private FbOutputElement busyOutput;
        private FbOutputElement cmdAbortedOutput;

        private FbParameterElementBase<int> deceleration;
        private FbParameterElementBase<int> jerkRatio;

        /// <summary>
        /// The element fields remain null until the build methods are called.
        /// </summary>
        public McStopPto() {
            FbTypeId = TypeId;
            AddressId = AddressIdentifier;
            ProgramElementType = Program.ProgramElementTypes.McStopPto;
        }

        public FbInputElement Execute {
            get { return executeInput; }
            set { executeInput = value; }
        }

        public FbOutputElement Done {
            get { return doneOutput; }
            set { doneOutput = value; }
        }

        public FbOutputElement Busy {
            get { return busyOutput; }
            set { busyOutput = value; }
        }

        public FbOutputElement CmdAborted {
            get { return cmdAbortedOutput; }
            set { cmdAbortedOutput = value; }
        }

        /// <summary>
        /// Both parameter properties carry Cloneable, but the input and output properties do not.
        /// </summary>
        [Cloneable]
        public FbParameterElementBase<int> Deceleration {
            get { return deceleration; }
            set { deceleration = value; }
        }

        [Cloneable]
        public FbParameterElementBase<int> JerkRatio {
            get { return jerkRatio; }
            set { jerkRatio = value; }
        }

        /// <summary>
        /// Builds Execute from the EX member's enum name and string value, without a base call.
        /// </summary>
        protected override void BuildInputs() {
            Execute = new FbInputElement(Enum.GetName(typeof(PtoFunctionBlockInputs), PtoFunctionBlockInputs.EX), StringEnum.GetStringValue(PtoFunctionBlockInputs.EX),
                                         true);
        }

        protected override void BuildOutputs() {
            // The base outputs are set up before Done, Busy and CmdAborted are added.
            base.BuildOutputs();
            Done = new FbOutputElement(Enum.GetName(typeof(PtoFunctionBlockOutputs), PtoFunctionBlockOutputs.Done), StringEnum.GetStringValue(PtoFunctionBlockOutputs.Done));
            Busy = new FbOutputElement(Enum.GetName(typeof(PtoFunctionBlockOutputs), PtoFunctionBlockOutputs.Busy), StringEnum.GetStringValue(PtoFunctionBlockOutputs.Busy));
            CmdAborted =
                new FbOutputElement(Enum.GetName(typeof(PtoFunctionBlockOutputs), PtoFunctionBlockOutputs.CmdAborted),
                                    StringEnum.GetStringValue(PtoFunctionBlockOutputs.CmdAborted));
        }

        protected override void BuildParameters() {
            base.BuildParameters();

            // Deceleration is a variable range parameter with the string Dec, a value of 1 in the
            // range 1 to 100000, and IsValidDeceleration as an extra check. Unlike the halt block,
            // the boolean just before the validator is false.
            Deceleration =
                ParameterFactory.Create<int>(
                    "Deceleration",
                    new FunctionBlockParameterAttribute<int>(
                        FbParameterElementType.Range,
                        TypeClass.Variable, "Dec", string.Empty, string.Empty,
                        AccessRight.ReadWrite, AccessRight.ReadWrite, true, 1, 1, 100000, false,
                        PtoFbParameterValidation.IsValidDeceleration));

            // JerkRatio is a literal range parameter with a value of 0 in the range 0 to 100 and
            // no validator. As with Deceleration, its last boolean is false where the halt block
            // passes true.
            JerkRatio =
                ParameterFactory.Create<int>(
                    "JerkRatio",
                    new FunctionBlockParameterAttribute<int>(
                        FbParameterElementType.Range,
                        TypeClass.Literal, string.Empty, string.Empty, string.Empty,
                        AccessRight.ReadWrite, AccessRight.ReadWrite, true, 0, 0, 100, false, null));
        }

        /// <summary>
        /// Returns the stop tooltip text as the localized name.
        /// </summary>
        public override string GetLocalizedName() {
            return LocalizationResources.tooltipStopPto;
        }
    }
}
