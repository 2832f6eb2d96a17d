namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto
{
    using System;
    using System.Xml.Serialization;

    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto.Validation;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Validation;
    using JaldeMex.Automation.SoMachineBasic.Entities.Program;
    using JaldeMex.Automation.SoMachineBasic.LanguageModel;

    /// <summary>
    /// Motion Correntine multiple axes MOVEVELOCITY_PTO
    /// </summary>
    [Serializable]
    [XmlRoot("McMoveVelocityPto")]
    public class McMoveVelocityPto : PtoFunctionBlockBase
    {
        private const string TypeId = "McMoveVelPto";
        private const string AddressIdentifier = "MC_MOVEVEL_PTO";

        private const ProgramElementTypes ProgramElement = ProgramElementTypes.McMoveVelocityPto;

        /// <summary>
        /// Executes the velocity axis movement
        /// </summary>
        private FbInputElement executeInput;

        /// <summary>
        /// Enables the update of the velocity
        /// </summary>
        private FbInputElement continuousUpdateInput;

        /// <summary>
        /// Indicates the movement at the specified velocity is reached
        /// </summary> 
        private FbOutputElement inVelOutput;

        /// <summary>
        /// Indicates if the command was buffered or executed
        /// </summary>
        private FbOutputElement busyOutput;

        /// <summary>
        /// Indicates if movement is in progress
        /// </summary>
        private FbOutputElement activeOutput;

        /// <summary>
        /// Indicates if the process is aborted
        /// </summary>
        private FbOutputElement cmdAbortedOutput;

        /// <summary>
        /// Velocity value
        /// </summary>
        private FbParameterElementBase<int> velocity;

        /// <summary>
        /// Acceleration
        /// </summary>
        private FbParameterElementBase<int> acceleration;

        /// <summary>
        /// Deceleration	
        /// </summary>
        private FbParameterElementBase<int> deceleration;

        /// <summary>
        ///Percentage of acceleration and deceleration profiles that is used for rounding purpose.
        /// </summary>
        private FbParameterElementBase<int> jerkRatio;

        /// <summary>
        /// Specific direction of the movement relative to the axis
        /// </summary>
        private FbParameterElementBase<Direction> direction;

        /// <summary>
        /// Buffer mode setting
        /// </summary>
        private FbParameterElementBase<BufferMode> bufferMode;

        /// <summary>
        /// Constructor
        /// </summary>
        public McMoveVelocityPto()
        {
            // "McMoveVelPto" identifies the block type, while "MC_MOVEVEL_PTO" is the address
            // prefix. Renaming either changes how existing programs refer to this block.
            FbTypeId = McMoveVelocityPto.TypeId;
            AddressId = McMoveVelocityPto.AddressIdentifier;
            // The program element type must stay McMoveVelocityPto so that instances are
            // recognized as velocity moves.
            ProgramElementType = ProgramElementTypes.McMoveVelocityPto;	
        }

        /// <summary>
        /// Gets or sets the Execute input
        /// </summary>
        public FbInputElement Execute
        {
            get
            {
                // The inputs are null until BuildInputs has assigned them.
                return this.executeInput;
            }

            set
            {
                this.executeInput = value;
            }
        }

        /// <summary>
        /// Gets or sets the ContinuousUpdate input
        /// </summary>
        public FbInputElement ContinuousUpdate
        {
            get
            {
                // ContinuousUpdate is built with false as its last argument, whereas Execute is
                // built with true. Only Execute is created with that flag set.
                return this.continuousUpdateInput;
            }

            set
            {
                this.continuousUpdateInput = value;
            }
        }

        /// <summary>
        /// Gets or sets the InVel output
        /// </summary>
        public FbOutputElement InVel
        {
            get
            {
                // InVel takes the place that Done has in the relative move. A velocity move has no
                // Done output, so InVel is the output that reports reaching the set velocity.
                return this.inVelOutput;
            }

            set
            {
                this.inVelOutput = value;
            }
        }

        /// <summary>
        /// Gets or sets the Busy output
        /// </summary>
        public FbOutputElement Busy
        {
            get
            {
                return this.busyOutput;
            }

            set
            {
                this.busyOutput = value;
            }
        }

        /// <summary>
        /// Gets or sets the Active output
        /// </summary>
        public FbOutputElement Active
        {
            get
            {
                return this.activeOutput;
            }

            set
            {
                this.activeOutput = value;
            }
        }

        /// <summary>
        /// Gets or sets the CmdAborted output
        /// </summary>
        public FbOutputElement CmdAborted
        {
            get
            {
                return this.cmdAbortedOutput;
            }

            set
            {
                this.cmdAbortedOutput = value;
            }
        }

        /// <summary>
        /// Gets or sets the Velocity parameter
        /// </summary>
        [Cloneable]
        public FbParameterElementBase<int> Velocity
        {
            get
            {
                return this.velocity;
            }

            set
            {
                this.velocity = value;
            }
        }

        /// <summary>
        /// Gets or sets the Acceleration parameter
        /// </summary>
        [Cloneable]
        public FbParameterElementBase<int> Acceleration
        {
            get
            {
                return this.acceleration;
            }

            set
            {
                this.acceleration = value;
            }
        }

        /// <summary>
        /// Gets or sets the Deceleration parameter
        /// </summary>
        [Cloneable]
        public FbParameterElementBase<int> Deceleration
        {
            get
            {
                return this.deceleration;
            }

            set
            {
                this.deceleration = value;
            }
        }

        /// <summary>
        /// Gets or sets the Jerk ratio parameter
        /// </summary>
        [Cloneable]
        public FbParameterElementBase<int> JerkRatio
        {
            get
            {
                return this.jerkRatio;
            }

            set
            {
                this.jerkRatio = value;
            }
        }

        /// <summary>
        /// Gets or sets value for the Direction enumeration
        /// </summary>
        [Cloneable]
        public FbParameterElementBase<Direction> Direction
        {
            get
            {
                // Direction is an enumeration parameter and not a signed velocity. Velocity is
                // never negative because its range starts at 0, so the direction is given here
                // instead.
                return this.direction;
            }

            set
            {
                this.direction = value;
            }
        }

        /// <summary>
        /// Gets or sets the buffer mode parameter
        /// </summary>
        [Cloneable]
        public FbParameterElementBase<BufferMode> BufferMode
        {
            get
            {
                return this.bufferMode;
            }

            set
            {
                this.bufferMode = value;
            }
        }

        #region Overridden methods

        /// <summary>
        /// Build the function block inputs shared by all the function block instances.
        /// </summary>
        protected override void BuildInputs()
        {
            // EX
            this.Execute = new FbInputElement(Enum.GetName(typeof(PtoFunctionBlockInputs), PtoFunctionBlockInputs.EX), StringEnum.GetStringValue(PtoFunctionBlockInputs.EX), true);

            // CU
            this.ContinuousUpdate = new FbInputElement(Enum.GetName(typeof(PtoFunctionBlockInputs), PtoFunctionBlockInputs.CU), StringEnum.GetStringValue(PtoFunctionBlockInputs.CU), false);
        }

        /// <summary>
        /// Build the function block outputs shared by all the function block instances.
        /// </summary>
        protected override void BuildOutputs()
        {
            // The base outputs are created before InVel, Busy, Active and CmdAborted.
            base.BuildOutputs();

            // In velocity
            this.InVel = new FbOutputElement(Enum.GetName(typeof(PtoFunctionBlockOutputs), PtoFunctionBlockOutputs.InVel), StringEnum.GetStringValue(PtoFunctionBlockOutputs.InVel));

            // Busy
            this.Busy = new FbOutputElement(Enum.GetName(typeof(PtoFunctionBlockOutputs), PtoFunctionBlockOutputs.Busy), StringEnum.GetStringValue(PtoFunctionBlockOutputs.Busy));

            // Active
            this.Active = new FbOutputElement(Enum.GetName(typeof(PtoFunctionBlockOutputs), PtoFunctionBlockOutputs.Active), StringEnum.GetStringValue(PtoFunctionBlockOutputs.Active));

            // Command Aborted
            this.CmdAborted = new FbOutputElement(Enum.GetName(typeof(PtoFunctionBlockOutputs), PtoFunctionBlockOutputs.CmdAborted), StringEnum.GetStringValue(PtoFunctionBlockOutputs.CmdAborted));
        }

        /// <summary>
        /// Build the function block parameters shared by all the function block instances.
        /// </summary>
        protected override void BuildParameters()
        {
            // The base parameters are created first. Here Direction is built before the numeric
            // parameters, unlike in the relative move, which has no Direction parameter.
            base.BuildParameters();

            // Direction
            var directionParameterAttribute = new FunctionBlockParameterAttribute<Direction>(
                FbParameterElementType.Enumeration,
                TypeClass.INT,
                string.Empty,
                string.Empty,
                string.Empty,
                AccessRight.ReadWrite,
                AccessRight.ReadWrite,
                true,
                Pto.Direction.McPositiveDirection,
                default(Direction),
                default(Direction),
                true,
                null);

            // The default is McPositiveDirection. Both bounds are default(Direction), the
            // enumeration's zero value, so the bounds give no real range for this parameter. The
            // flag before the null validator is true.
            this.Direction = ParameterFactory.Create<Direction>("Direction", directionParameterAttribute);

            // Velocity
            var velocityParameterAttribute = new FunctionBlockParameterAttribute<int>(
                FbParameterElementType.Range,
                TypeClass.DINT,
                "Vel",
                string.Empty,
                string.Empty,
                AccessRight.ReadWrite,
                AccessRight.ReadWrite,
                true,
                0,
                0,
                100000,
                true,
                PtoFbParameterValidation.IsValidVelocity);

            // The velocity limits are the same as in the relative move: a default of 0, a range of
            // 0 to 100000, and the IsValidVelocity check. Keep the two blocks in step if these
            // limits change.
            this.Velocity = ParameterFactory.Create<int>("Velocity", velocityParameterAttribute);

            // Acceleration
            var accelerationParameterAttribute = new FunctionBlockParameterAttribute<int>(
                FbParameterElementType.Range,
                TypeClass.DINT,
                "Acc",
                string.Empty,
                string.Empty,
                AccessRight.ReadWrite,
                AccessRight.ReadWrite,
                true,
                1,
                1,
                100000,
                true,
                PtoFbParameterValidation.IsValidAcceleration);

            // The acceleration range is 1 to 100000 with a default of 1, checked by
            // IsValidAcceleration, the same as in the relative move.
            this.Acceleration = ParameterFactory.Create<int>("Acceleration", accelerationParameterAttribute);

            // Deceleration
            var decelerationParameterAttribute = new FunctionBlockParameterAttribute<int>(
                FbParameterElementType.Range,
                TypeClass.DINT,
                "Dec",
                string.Empty,
                string.Empty,
                AccessRight.ReadWrite,
                AccessRight.ReadWrite,
                true,
                1,
                1,
                100000,
                true,
                PtoFbParameterValidation.IsValidDeceleration);

            // The deceleration range is 1 to 100000 with a default of 1, checked by
            // IsValidDeceleration.
            this.Deceleration = ParameterFactory.Create<int>("Deceleration", decelerationParameterAttribute);

            // JerkRatio
            var jerkRatioParameterAttribute = new FunctionBlockParameterAttribute<int>(
                FbParameterElementType.Range,
                TypeClass.INT,
                string.Empty,
                string.Empty,
                string.Empty,
                AccessRight.ReadWrite,
                AccessRight.ReadWrite,
                true,
                0,
                0,
                100,
                true,
                null);

            // JerkRatio is an INT percentage from 0 to 100 with a default of 0, and no validator
            // is passed.
            this.JerkRatio = ParameterFactory.Create<int>("JerkRatio", jerkRatioParameterAttribute);

            // BufferMode
            var bufferModeParameterAttribute = new FunctionBlockParameterAttribute<BufferMode>(
                FbParameterElementType.Enumeration,
                TypeClass.INT,
                string.Empty,
                string.Empty,
                string.Empty,
                AccessRight.ReadWrite,
                AccessRight.ReadWrite,
                true,
                Pto.BufferMode.McAborting,
                Pto.BufferMode.McAborting,
                Pto.BufferMode.McAborting,
                false,
                null);

            // McAborting is the default and both bounds, so it is the only buffer mode offered
            // here. The flag before the validator is false.
            this.BufferMode = ParameterFactory.Create<BufferMode>("BufferMode", bufferModeParameterAttribute);
        }


        /// <summary>
        /// returns the localized name of the function block
        /// </summary>
        /// <returns>the localized name of the function block</returns>
        public override string GetLocalizedName()
        {
            // The tooltip resource provides the localized display name.
            return LocalizationResources.tooltipMoveVelocityPto;
        }

        #endregion
    }
}
