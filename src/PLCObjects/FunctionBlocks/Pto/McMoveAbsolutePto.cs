/*
 * Defines a serializable function block type, the McMoveAbsolutePto block, built the same way as
 * McHomePto. The constructor sets its type id, address identifier and program element type. The
 * Build overrides create one Execute input, four status outputs and six parameters from
 * attribute-and-factory pairs. Every parameter except BufferMode also sets
 * isRwInPgIfUsedInMotionTask. The only enumeration parameter, BufferMode, is held to the single
 * value McAborting.
 */
using System.Xml.Serialization;

using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto.Validation;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.LanguageModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto
{
    /// <summary>
    /// MC - MoveAbs is used to perform the Absolute Positioning motion
    /// </summary>
    [System.Serializable]
    [XmlRoot("McMoveAbsolutePto")]
    public class McMoveAbsolutePto : PtoFunctionBlockBase
    {
        /// <summary>
        /// TypeId is McMoveAbsPto, which differs from the XmlRoot name McMoveAbsolutePto. The
        /// constructor copies TypeId into FbTypeId and AddressIdentifier into AddressId.
        /// </summary>
        private const string TypeId = "McMoveAbsPto";
        private const string AddressIdentifier = "MC_MOVEABS_PTO";
        private const ProgramElementTypes ProgramElement = ProgramElementTypes.McMoveAbsolutePto;

        #region New Variable Declaration

        #region Input/Outputs

        /// <summary>
        /// These are the backing fields for the single input and the four outputs. In this class
        /// they are assigned only through the properties, from BuildInputs and BuildOutputs.
        /// </summary>
        private FbInputElement executeInput;
        private FbOutputElement doneOutput;
        private FbOutputElement busyOutput;
        private FbOutputElement activeOutput;
        private FbOutputElement cmdAbortedOutput;

        #endregion

        #region Parameters

        /// <summary>
        /// These are the backing fields for five int parameters and one BufferMode parameter.
        /// BuildParameters assigns all six through the properties.
        /// </summary>
        private FbParameterElementBase<int> position;
        private FbParameterElementBase<int> velocity;
        private FbParameterElementBase<int> acceleration;
        private FbParameterElementBase<int> deceleration;
        private FbParameterElementBase<int> jerkRatio;
        private FbParameterElementBase<BufferMode> bufferMode;

        #endregion
        #endregion

        #region Methods

        /// <summary>
        /// MoveAbs  constructor.
        /// </summary>
        public McMoveAbsolutePto()
        {
            // The constructor sets only these three identity values. The elements themselves come
            // from the Build overrides.
            this.FbTypeId = TypeId;
            AddressId     = AddressIdentifier;
            ProgramElementType = ProgramElement;
        }

        protected override void BuildInputs()
        {
            // Execute is the only input and is flagged as the entry point. base.BuildInputs is not
            // called, so this override alone decides the block's inputs.
            this.Execute = new FbInputElement(PtoFunctionBlockInputs.EX.ToString("g"), PtoFunctionBlockInputs.EX.GetStringValue(), isEntryPoint: true);
        }

        protected override void BuildOutputs()
        {
            // The base outputs come first, then Done, Busy, Active and CmdAborted, each named
            // through the enum's "g" format.
            base.BuildOutputs();
            this.Done = new FbOutputElement(PtoFunctionBlockOutputs.Done.ToString("g"), PtoFunctionBlockOutputs.Done.GetStringValue());
            this.Busy = new FbOutputElement(PtoFunctionBlockOutputs.Busy.ToString("g"), PtoFunctionBlockOutputs.Busy.GetStringValue());
            this.Active = new FbOutputElement(PtoFunctionBlockOutputs.Active.ToString("g"), PtoFunctionBlockOutputs.Active.GetStringValue());
            this.CmdAborted = new FbOutputElement(PtoFunctionBlockOutputs.CmdAborted.ToString("g"), PtoFunctionBlockOutputs.CmdAborted.GetStringValue());
        }

        protected override void BuildParameters()
        {
            // Base parameters are built first. Position, velocity, acceleration and deceleration
            // compile as TDINT, while jerk ratio and buffer mode compile as TINT. The first five
            // attributes pass isRwInPgIfUsedInMotionTask: true, which the McHomePto attributes do
            // not set.
            base.BuildParameters();

            const FbParameterElementType id      = FbParameterElementType.Range;
            const FbParameterElementType fixedId = FbParameterElementType.Enumeration;
            const TypeClass baseTypePos = TypeClass.TDINT;
            const TypeClass baseTypeVelocity = TypeClass.TDINT;
            const TypeClass baseTypeJerkRatio = TypeClass.TINT;

            // Position covers the full int range and defaults to 0, so its bound rejects no int
            // value. Pos fills the first name argument.
            var positionAttribute = new FunctionBlockParameterAttribute<int>(
                id,
                baseTypePos,
                "Pos",
                "",
                "",
                offlineAccessRight: AccessRight.ReadWrite,
                onlineAccessRight: AccessRight.ReadWrite,
                isRuntime: true,
                defaultValue: 0,
                minValue: int.MinValue,
                maxValue: int.MaxValue,
                isRwInPgIfUsedInMotionTask: true);
            this.Position = ParameterFactory.Create<int>("Position", positionAttribute);

            // Velocity ranges from 0 to 100000 with a default of 0. It uses the same
            // IsValidVelocity delegate as McHomePto's HighVelocity, which checks it beyond the
            // plain range.
            var velocityAttribute = new FunctionBlockParameterAttribute<int>(
                parameterType: id,
                compiledType: baseTypeVelocity,
                forcedFieldName: "Vel",
                forcedPropertyName: "",
                forcedRuntimePropertyName: "",
                offlineAccessRight: AccessRight.ReadWrite,
                onlineAccessRight: AccessRight.ReadWrite,
                isRuntime: true,
                defaultValue: 0,
                minValue: 0,
                maxValue: 100000,
                isRwInPgIfUsedInMotionTask: true,
                contextualValidationDelegate: PtoFbParameterValidation.IsValidVelocity);
            this.Velocity = ParameterFactory.Create<int>("Velocity", velocityAttribute);

            // Acceleration, like Deceleration below, has a lower bound and default of 1, so 0 is
            // out of range. Each has its own validation delegate.
            var accelerationAttribute = new FunctionBlockParameterAttribute<int>(
                parameterType: id,
                compiledType: baseTypeVelocity,
                forcedFieldName: "Acc",
                forcedPropertyName: "",
                forcedRuntimePropertyName: "",
                offlineAccessRight: AccessRight.ReadWrite,
                onlineAccessRight: AccessRight.ReadWrite,
                isRuntime: true,
                defaultValue: 1,
                minValue: 1,
                maxValue: 100000,
                isRwInPgIfUsedInMotionTask: true,
                contextualValidationDelegate: PtoFbParameterValidation.IsValidAcceleration);
            this.Acceleration = ParameterFactory.Create<int>("Acceleration", accelerationAttribute);

            var decelerationAttribute = new FunctionBlockParameterAttribute<int>(
                parameterType: id,
                compiledType: baseTypeVelocity,
                forcedFieldName: "Dec",
                forcedPropertyName: "",
                forcedRuntimePropertyName: "",
                offlineAccessRight: AccessRight.ReadWrite,
                onlineAccessRight: AccessRight.ReadWrite,
                isRuntime: true,
                defaultValue: 1,
                minValue: 1,
                maxValue: 100000,
                isRwInPgIfUsedInMotionTask: true,
                contextualValidationDelegate: PtoFbParameterValidation.IsValidDeceleration);
            this.Deceleration = ParameterFactory.Create<int>("Deceleration", decelerationAttribute);

            // JerkRatio is bounded 0 to 100, defaults to 0 and has no validation delegate, so only
            // the range check applies.
            var jerkRatioAttribute = new FunctionBlockParameterAttribute<int>(
                parameterType: id,
                compiledType: baseTypeJerkRatio,
                forcedFieldName: "",
                forcedPropertyName: "",
                forcedRuntimePropertyName: "",
                offlineAccessRight: AccessRight.ReadWrite,
                onlineAccessRight: AccessRight.ReadWrite,
                isRuntime: true,
                defaultValue: 0,
                minValue: 0,
                maxValue: 100,
                isRwInPgIfUsedInMotionTask: true);
            this.JerkRatio = ParameterFactory.Create<int>("JerkRatio", jerkRatioAttribute);

            const TypeClass baseTypeBufferMode = TypeClass.TINT;
            // The default, minimum and maximum are all McAborting, so the range admits only that
            // one BufferMode value. This attribute omits isRwInPgIfUsedInMotionTask.
            var bufferModeAttribute = new FunctionBlockParameterAttribute<BufferMode>(
                parameterType: fixedId,
                compiledType: baseTypeBufferMode,
                forcedFieldName: "",
                forcedPropertyName: "",
                forcedRuntimePropertyName: "",
                offlineAccessRight: AccessRight.ReadWrite,
                onlineAccessRight: AccessRight.ReadWrite,
                isRuntime: true,
                defaultValue: Pto.BufferMode.McAborting,
                minValue: Pto.BufferMode.McAborting,
                maxValue: Pto.BufferMode.McAborting);
            // Inside this class, BufferMode in expression context names the property, so the
            // attribute spells the enum members as Pto.BufferMode. The generic argument still
            // resolves to the enum type.
            this.BufferMode = ParameterFactory.Create<BufferMode>("BufferMode", bufferModeAttribute);
        }
        #endregion

        /// <summary>
        /// Gets the localized key name.
        /// </summary>
        /// <returns>The corresponding FB name.</returns>
        public override string GetLocalizedName()
        {
            // Returns the LocalizationResources entry tooltipMoveAbsolutePto.
            return LocalizationResources.tooltipMoveAbsolutePto;
        }

        #region Properties

        #region Input/Outputs

        /// <summary>
        /// Gets or sets the FB input parameter of type FbInput.
        /// </summary>
        public FbInputElement Execute
        {
            // The input and output properties are plain accessors over the backing fields. They
            // perform no checks and carry no [Cloneable] attribute.
            get { return this.executeInput; }
            set { this.executeInput = value; }
        }

        /// <summary>
        /// Gets or sets the FB output parameter of type FbOutput.
        /// </summary>
        public FbOutputElement Done
        {
            get { return this.doneOutput; }
            set { this.doneOutput = value; }
        }

        /// <summary>
        /// Gets or Sets the FB Output parameter of type FbOutput.
        /// </summary>
        public FbOutputElement Busy
        {
            get { return this.busyOutput; }
            set { this.busyOutput = value; }
        }

        /// <summary>
        /// Gets or Sets the FB Output parameter of type FbOutput.
        /// </summary>
        public FbOutputElement Active
        {
            get { return this.activeOutput; }
            set { this.activeOutput = value; }
        }

        /// <summary>
        /// Gets or Sets the FB Output parameter of type FbOutput.
        /// </summary>
        public FbOutputElement CmdAborted
        {
            get { return this.cmdAbortedOutput; }
            set { this.cmdAbortedOutput = value; }
        }
        #endregion

        #region Parameters

        /// <summary>
        /// Gets or sets the FB input parameter 
        /// </summary>
        [Cloneable]
        public FbParameterElementBase<int> Position
        {
            // The parameter properties are marked [Cloneable] and store whatever element is
            // assigned, including null.
            get { return this.position; }
            set { this.position = value; }
        }

        /// <summary>
        /// Gets or sets the FB input parameter 
        /// </summary>
        [Cloneable]
        public FbParameterElementBase<int> Velocity
        {
            get { return this.velocity; }
            set { this.velocity = value; }
        }

        /// <summary>
        /// Gets or sets the FB input parameter 
        /// </summary>
        [Cloneable]
        public FbParameterElementBase<int> Acceleration
        {
            get { return this.acceleration; }
            set { this.acceleration = value; }
        }

        /// <summary>
        /// Gets or sets the FB input parameter 
        /// </summary>
        [Cloneable]
        public FbParameterElementBase<int> Deceleration
        {
            get { return this.deceleration; }
            set { this.deceleration = value; }
        }

        /// <summary>
        /// Gets or sets the FB input parameter 
        /// </summary>
        [Cloneable]
        public FbParameterElementBase<int> JerkRatio
        {
            get { return this.jerkRatio; }
            set { this.jerkRatio = value; }
        }

        /// <summary>
        /// Gets or sets the FB input parameter 
        /// </summary>
        [Cloneable]
        public FbParameterElementBase<BufferMode> BufferMode
        {
            // The property's name matches its enum type, which explains the qualified
            // Pto.BufferMode spelling in BuildParameters.
            get { return this.bufferMode; }
            set { this.bufferMode = value; }
        }

        #endregion

        #endregion
    }
}
