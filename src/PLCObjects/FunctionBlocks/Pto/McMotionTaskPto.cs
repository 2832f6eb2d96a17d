/*
 * Models the MC_MOTIONTASK_PTO block on a PTO axis. It adds Start, Loop and Pause inputs, plus
 * Ended, Busy, Active and CmdAborted outputs after the inherited Error. It also adds Table,
 * StartStep, EndStep and ActiveStep parameters after the inherited Axis and ErrorId. Pin names
 * come from PtoFunctionBlockInputs and PtoFunctionBlockOutputs through Enum.GetName and
 * StringEnum. Its IsConfigured hides the base property with new and also requires a table, so the
 * result depends on the static type the caller holds.
 */
using System;
using System.Xml.Serialization;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto.Validation;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.LanguageModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto
{
    /// <summary>
    /// This class represents the MC_MOTIONTASK_PTO Function Block.
    /// </summary>
    [Serializable]
    [XmlRoot("McMotionTaskPto")]
    public class McMotionTaskPto : PtoFunctionBlockBase, IConfigurableObject
    {
        #region constants

        /// <summary>
        /// MC_MOTIONTASK_PTO Function Block
        /// </summary>
        private const string TypeId = "McMotionTaskPto";

        /// <summary>
        /// AddressIdentifier becomes AddressId in the constructor.
        /// </summary>
        private const string AddressIdentifier = "MC_MOTIONTASK_PTO";

        /// <summary>
        /// Holds the same enum value that the constructor writes directly into ProgramElementType.
        /// </summary>
        private const ProgramElementTypes ProgramElement = ProgramElementTypes.McMotionTaskPto;

        /// <summary>
        /// Each backing field for the pins and parameters below stays null until the matching Build
        /// method or its setter assigns it.
        /// </summary>
        private FbInputElement _startInput;

        private FbInputElement _loopInput;

        private FbInputElement _pauseInput;

        private FbOutputElement _endedOutput;

        private FbOutputElement _busyOutput;

        private FbOutputElement _activeOutput;

        private FbOutputElement _cmdAbortedOutput;

        /// <summary>
        /// Backing field for Table; IsConfigured requires its value not to be
        /// PtoMotionTaskTable.None.
        /// </summary>
        private FbParameterElementBase<PtoMotionTaskTable> _table;

        private FbParameterElementBase<int> _startStep;

        private FbParameterElementBase<int> _endStep;

        /// <summary>
        /// Backing field for ActiveStep, a read-only parameter created with 0 in all three value
        /// slots.
        /// </summary>
        private FbParameterElementBase<int> _activeStep;

        #endregion

        #region Properties

        /// <summary>
        /// Start input
        /// </summary>
        public FbInputElement Start
        {
            get { return _startInput; }
            set { _startInput = value; }
        }

        /// <summary>
        /// Loop input
        /// </summary>
        public FbInputElement Loop
        {
            get { return _loopInput; }
            set { _loopInput = value; }
        }

        /// <summary>
        /// Pause input
        /// </summary>
        public FbInputElement Pause
        {
            get { return _pauseInput; }
            set { _pauseInput = value; }
        }

        /// <summary>
        /// Ended output
        /// </summary>
        public FbOutputElement Ended
        {
            get { return _endedOutput; }
            set { _endedOutput = value; }
        }

        /// <summary>
        /// Busy output
        /// </summary>
        public FbOutputElement Busy
        {
            get { return _busyOutput; }
            set { _busyOutput = value; }
        }

        /// <summary>
        /// Active output
        /// </summary>
        public FbOutputElement Active
        {
            get { return _activeOutput; }
            set { _activeOutput = value; }
        }

        /// <summary>
        /// Cmd Aborted ouput
        /// </summary>
        public FbOutputElement CmdAborted
        {
            get { return _cmdAbortedOutput; }
            set { _cmdAbortedOutput = value; }
        }

        /// <summary>
        /// Gets/sets the value of the Table Parameter
        /// </summary>
        [Cloneable]
        public FbParameterElementBase<PtoMotionTaskTable> Table
        {
            get { return _table; }
            set { _table = value; }
        }

        /// <summary>
        /// Gets/sets the value of the StartStep Parameter
        /// </summary>
        [Cloneable]
        public FbParameterElementBase<int> StartStep
        {
            get { return _startStep; }
            set { _startStep = value; }
        }

        /// <summary>
        /// Gets/sets the value of the EndStep Parameter
        /// </summary>
        [Cloneable]
        public FbParameterElementBase<int> EndStep
        {
            get { return _endStep; }
            set { _endStep = value; }
        }

        /// <summary>
        /// Gets/sets the value of the ActiveStep Parameter
        /// </summary>
        [Cloneable]
        public FbParameterElementBase<int> ActiveStep
        {
            get { return _activeStep; }
            set { _activeStep = value; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor of Mc Motion Task PTO
        /// </summary>
        public McMotionTaskPto()
        {
            // PtoFunctionBlockBase declares no constructor that takes these values, so the
            // identity fields are assigned here directly.
            FbTypeId = TypeId;
            AddressId = AddressIdentifier;
            ProgramElementType = ProgramElementTypes.McMotionTaskPto;
        }
        #endregion

        /// <summary>
        /// Method for building other function block specific inputs
        /// </summary>
        protected override void BuildInputs()
        {
            // Each input's name is the enum member name (for example, "ST" for
            // PtoFunctionBlockInputs.ST), and its label is the member's StringEnum text. Only
            // Start passes true.
            Start = new FbInputElement(Enum.GetName(typeof(PtoFunctionBlockInputs), PtoFunctionBlockInputs.ST),
                                          StringEnum.GetStringValue(PtoFunctionBlockInputs.ST), true);
            Loop = new FbInputElement(Enum.GetName(typeof(PtoFunctionBlockInputs), PtoFunctionBlockInputs.LO),
                                          StringEnum.GetStringValue(PtoFunctionBlockInputs.LO));
            Pause = new FbInputElement(Enum.GetName(typeof(PtoFunctionBlockInputs), PtoFunctionBlockInputs.PS),
                                          StringEnum.GetStringValue(PtoFunctionBlockInputs.PS));
        }

        /// <summary>
        /// Method for building other function block specific outputs
        /// </summary>
        protected override void BuildOutputs()
        {
            // The base call first creates the shared Error output from
            // PtoFunctionBlockOutputs.Error. The four outputs then follow the same name-and-label
            // scheme.
            base.BuildOutputs();
            Ended = new FbOutputElement(Enum.GetName(typeof(PtoFunctionBlockOutputs), PtoFunctionBlockOutputs.Ended),
                                          StringEnum.GetStringValue(PtoFunctionBlockOutputs.Ended));
            Busy = new FbOutputElement(Enum.GetName(typeof(PtoFunctionBlockOutputs), PtoFunctionBlockOutputs.Busy),
                                          StringEnum.GetStringValue(PtoFunctionBlockOutputs.Busy));
            Active = new FbOutputElement(Enum.GetName(typeof(PtoFunctionBlockOutputs), PtoFunctionBlockOutputs.Active),
                                          StringEnum.GetStringValue(PtoFunctionBlockOutputs.Active));
            CmdAborted = new FbOutputElement(Enum.GetName(typeof(PtoFunctionBlockOutputs), PtoFunctionBlockOutputs.CmdAborted),
                                          StringEnum.GetStringValue(PtoFunctionBlockOutputs.CmdAborted));
        }

        protected override void BuildParameters()
        {
            // The base call first creates Axis and ErrorId, which the inherited IsConfigured
            // dereferences.
            base.BuildParameters();
            // Table is a read-write BYTE enumeration given PtoMotionTaskTable.None, Mt0, Mt0 and
            // PtoFbParameterValidation.IsValidMotionTable. This mirrors how Axis is declared with
            // PtoAxis.None, PTO0, PTO0.
            FunctionBlockParameterAttribute<PtoMotionTaskTable> tableAttribute = new FunctionBlockParameterAttribute<PtoMotionTaskTable>(FbParameterElementType.Enumeration, TypeClass.BYTE,
                                                                                                                             string.Empty,
                                                                                                                             string.Empty,
                                                                                                                             string.Empty,
                                                                                                                             AccessRight.ReadWrite,
                                                                                                                             AccessRight.ReadWrite,
                                                                                                                             true,
                                                                                                                             PtoMotionTaskTable.None,
                                                                                                                             PtoMotionTaskTable.Mt0,
                                                                                                                             PtoMotionTaskTable.Mt0,
                                                                                                                             false,
                                                                                                                             PtoFbParameterValidation.IsValidMotionTable);
            Table = ParameterFactory.Create("Table", tableAttribute);

            // StartStep is read-write BYTE. It passes "StartStep" where the other parameters pass
            // an empty string, takes 1, 1 and 16 as its values, and uses IsValidStartStep as its
            // validator.
            FunctionBlockParameterAttribute<int> startStepAttribute  = new FunctionBlockParameterAttribute<int>(FbParameterElementType.None, TypeClass.BYTE, "StartStep", "", "", AccessRight.ReadWrite, AccessRight.ReadWrite, true, 1, 1, 16, false, PtoFbParameterValidation.IsValidStartStep);
            StartStep = ParameterFactory.Create("StartStep", startStepAttribute);

            // EndStep mirrors StartStep with 16, 1, 16 and IsValidEndStep, so the two first values
            // sit at opposite ends of 1 to 16.
            FunctionBlockParameterAttribute<int> endStepAttribute  = new FunctionBlockParameterAttribute<int>(FbParameterElementType.None, TypeClass.BYTE, "EndStep", "", "", AccessRight.ReadWrite, AccessRight.ReadWrite, true, 16, 1, 16, false, PtoFbParameterValidation.IsValidEndStep);
            EndStep = ParameterFactory.Create("EndStep", endStepAttribute);

            // ActiveStep is read-only, with 0 for all three values and no validator.
            FunctionBlockParameterAttribute<int> activeStepAttribute  = new FunctionBlockParameterAttribute<int>(FbParameterElementType.None, TypeClass.BYTE, "", "", "", AccessRight.Read, AccessRight.Read, true, 0, 0, 0);
            ActiveStep = ParameterFactory.Create("ActiveStep", activeStepAttribute);
        }

        /// <summary>
        /// Gets the localized name, which is also the tooltip text.
        /// </summary>
        /// <returns>The localized tooltip text.</returns>
        public override string GetLocalizedName()
        {
            // Returns the localized tooltip text that serves as this block's name.
            return LocalizationResources.tooltipMotionTaskPto;
        }

        /// <summary>
        /// Returns true if all the inputs are valid.
        /// </summary>
        public new bool IsConfigured
        {
            get
            {
                // For example, Axis PTO0 passing validation with Table None gives false, and Table
                // Mt0 with a false base result also gives false. Because this is new rather than
                // override, code holding a PtoFunctionBlockBase reference calls the base getter
                // and skips the Table check.
                return base.IsConfigured && (Table.Value != PtoMotionTaskTable.None);
            }
        }
    }
}
