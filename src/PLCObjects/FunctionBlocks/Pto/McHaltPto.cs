/*
 * Describes a PTO halt function block as input, output and parameter elements. The constructor
 * only sets the type and address identifiers. The elements exist only after the overridden build
 * methods have run, and the output and parameter builds first run their base versions.
 * Deceleration and JerkRatio are integer range parameters, and BufferMode is an enumeration whose
 * value arguments all name the same member.
 */
using System;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Validation;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto.Validation;
using JaldeMex.Automation.SoMachineBasic.LanguageModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto {
    [Serializable]
    [System.Xml.Serialization.XmlRoot("McHaltPto")]
    public class McHaltPto : PtoFunctionBlockBase {
        /// <summary>
        /// Type identifier assigned to FbTypeId; it matches the XmlRoot name.
        /// </summary>
        private const string TypeId = "McHaltPto";
        /// <summary>
        /// Address identifier assigned to AddressId in the constructor.
        /// </summary>
        private const string AddressIdentifier = "MC_HALT_PTO";
        private const Program.ProgramElementTypes ProgramElement = Program.ProgramElementTypes.McHaltPto;

        private FbInputElement executeInput;

        private FbOutputElement doneOutput;
        private FbOutputElement busyOutput;
        private FbOutputElement activeOutput;
        private FbOutputElement cmdAbortedOutput;

        private FbParameterElementBase<int> deceleration;
        private FbParameterElementBase<BufferMode> bufferMode;
        private FbParameterElementBase<int> jerkRatio;

        /// <summary>
        /// Only identifiers are set here, so every element field stays null until the build methods
        /// run.
        /// </summary>
        public McHaltPto() {
            FbTypeId = TypeId;
            AddressId = AddressIdentifier;
            ProgramElementType = Program.ProgramElementTypes.McHaltPto;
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

        public FbOutputElement Active {
            get { return activeOutput; }
            set { activeOutput = value; }
        }

        public FbOutputElement CmdAborted {
            get { return cmdAbortedOutput; }
            set { cmdAbortedOutput = value; }
        }

        /// <summary>
        /// The three parameter properties carry Cloneable, but the input and output properties do
        /// not.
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

        [Cloneable]
        public FbParameterElementBase<BufferMode> BufferMode {
            get { return bufferMode; }
            set { bufferMode = value; }
        }

        /// <summary>
        /// Creates Execute from the EX member, using its enum name as the identifier and its string
        /// value as the text. Unlike the output and parameter builds, this method does not call its
        /// base version.
        /// </summary>
        protected override void BuildInputs() {
            Execute = new FbInputElement(Enum.GetName(typeof(PtoFunctionBlockInputs), PtoFunctionBlockInputs.EX), StringEnum.GetStringValue(PtoFunctionBlockInputs.EX),
                                         true);
        }

        protected override void BuildOutputs() {
            // The base outputs are set up before this block adds its four outputs.
            base.BuildOutputs();
            Done = new FbOutputElement(Enum.GetName(typeof(PtoFunctionBlockOutputs), PtoFunctionBlockOutputs.Done), StringEnum.GetStringValue(PtoFunctionBlockOutputs.Done));
            Busy = new FbOutputElement(Enum.GetName(typeof(PtoFunctionBlockOutputs), PtoFunctionBlockOutputs.Busy), StringEnum.GetStringValue(PtoFunctionBlockOutputs.Busy));
            Active = new FbOutputElement(Enum.GetName(typeof(PtoFunctionBlockOutputs), PtoFunctionBlockOutputs.Active), StringEnum.GetStringValue(PtoFunctionBlockOutputs.Active));
            CmdAborted =
                new FbOutputElement(Enum.GetName(typeof(PtoFunctionBlockOutputs), PtoFunctionBlockOutputs.CmdAborted),
                                    StringEnum.GetStringValue(PtoFunctionBlockOutputs.CmdAborted));
        }

        protected override void BuildParameters() {
            base.BuildParameters();

            // Deceleration is a variable range parameter with the string Dec. The numbers give a
            // value of 1 within 1 to 100000, and PtoFbParameterValidation.IsValidDeceleration is
            // passed as an extra check.
            Deceleration =
                ParameterFactory.Create<int>(
                    "Deceleration",
                    new FunctionBlockParameterAttribute<int>(
                        FbParameterElementType.Range,
                        TypeClass.Variable, "Dec", string.Empty, string.Empty,
                        AccessRight.ReadWrite, AccessRight.ReadWrite, true, 1, 1, 100000, true,
                        PtoFbParameterValidation.IsValidDeceleration));

            // JerkRatio is a literal range parameter with a value of 0 in the range 0 to 100 and
            // no extra validator.
            JerkRatio =
                 ParameterFactory.Create<int>(
                     "JerkRatio",
                     new FunctionBlockParameterAttribute<int>(
                         FbParameterElementType.Range,
                         TypeClass.Literal, string.Empty, string.Empty, string.Empty,
                         AccessRight.ReadWrite, AccessRight.ReadWrite, true, 0, 0, 100, true, null));

            // The Pto. prefix is needed because, inside this class, the simple name BufferMode
            // binds to the property rather than to the enum type. All three enum arguments are
            // McAborting, and no validator is passed.
            BufferMode =
                ParameterFactory.Create<BufferMode>(
                    "BufferMode",
                    new FunctionBlockParameterAttribute<BufferMode>(
                        FbParameterElementType.Enumeration,
                        TypeClass.Literal, string.Empty, string.Empty, string.Empty,
                        AccessRight.ReadWrite, AccessRight.ReadWrite, true, Pto.BufferMode.McAborting, Pto.BufferMode.McAborting, Pto.BufferMode.McAborting, false, null));
        }

        /// <summary>
        /// Returns the halt tooltip text from the localization resources.
        /// </summary>
        public override string GetLocalizedName() {
            return LocalizationResources.tooltipHaltPto;
        }

    }
}
