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
    /// Motion Correntine multiple axes MOVERELATIVE_PTO
    /// </summary>
    [Serializable]
    [XmlRoot("McMoveRelativePto")]
    public class McMoveRelativePto : PtoFunctionBlockBase
    {
        private const string TypeId = "McMoveRelPto";
        private const string AddressIdentifier = "MC_MOVEREL_PTO";

        private const ProgramElementTypes ProgramElement = ProgramElementTypes.McMoveRelativePto;

        /// <summary>
        /// Executes the relative axis movement
        /// </summary>
        private FbInputElement executeInput;

        /// <summary>
        /// Indicates if the command is finished
        /// </summary>    
        private FbOutputElement doneOutput;

        /// <summary>
        /// Indicates if the command was buffered or executed
        /// </summary>    
        private FbOutputElement busyOutput;

        /// <summary>
        /// Indicates if movement is in progress
        /// </summary>    
        private FbOutputElement activeOutput;

        /// <summary>
        /// Indicates that movement aborted if the value 
        /// </summary>  
        private FbOutputElement cmdAbortedOutput;

        /// <summary>
        /// Distance to cover
        /// </summary>
        private FbParameterElementBase<int> distance;

        /// <summary>
        /// Maximum velocity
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
        /// Buffer mode setting
        /// </summary>
        private FbParameterElementBase<BufferMode> bufferMode;

        /// <summary>
        /// Constructor
        /// </summary>
        public McMoveRelativePto()
        {
            // The type identifier and the address identifier are separate strings: "McMoveRelPto"
            // identifies the block type, while "MC_MOVEREL_PTO" is the address prefix. Changing
            // either alters how saved projects and addresses refer to this block.
            FbTypeId = McMoveRelativePto.TypeId;
            AddressId = McMoveRelativePto.AddressIdentifier;
            // This must match the enumeration member for this block so the program model treats
            // instances as relative moves and not as another PTO block.
            ProgramElementType = ProgramElementTypes.McMoveRelativePto;
        }

        /// <summary>
        /// Gets or sets the Execute input
        /// </summary>
        public FbInputElement Execute
        {
            get
            {
                // The Execute input is null until BuildInputs runs, so callers must not rely on it
                // right after construction.
                return this.executeInput;
            }

            set
            {
                this.executeInput = value;
            }
        }

        /// <summary>
        /// Gets or sets the Done output
        /// </summary>
        public FbOutputElement Done
        {
            get
            {
                // Done, Busy, Active and CmdAborted stay null until BuildOutputs has assigned
                // them.
                return this.doneOutput;
            }

            set
            {
                this.doneOutput = value;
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
        /// Gets or sets the Distance parameter
        /// </summary>
        [Cloneable]
        public FbParameterElementBase<int> Distance
        {
            get
            {
                // The parameter getters return null until BuildParameters has run. The Cloneable
                // attribute on these properties marks them as the per-instance settings that are
                // copied along with the block.
                return this.distance;
            }

            set
            {
                this.distance = value;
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
        /// Gets or sets the buffer mode parameter
        /// </summary>
        [Cloneable]
        public FbParameterElementBase<BufferMode> BufferMode
        {
            get
            {
                // Unlike the numeric parameters, the buffer mode is built as a software-related
                // parameter with a single allowed value.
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
        }

        /// <summary>
        /// Build the function block outputs shared by all the function block instances.
        /// </summary>
        protected override void BuildOutputs()
        {
            // The base outputs are built first and the block-specific outputs are added after
            // them. Reordering these calls would change the order in which outputs are created.
            base.BuildOutputs();

            // Done
            this.Done = new FbOutputElement(Enum.GetName(typeof(PtoFunctionBlockOutputs), PtoFunctionBlockOutputs.Done), StringEnum.GetStringValue(PtoFunctionBlockOutputs.Done));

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
            // The base parameters are created before the ones below, so the shared parameter set
            // always comes first.
            base.BuildParameters();

            // Distance
            var distanceParameterAttribute = new FunctionBlockParameterAttribute<int>(
                FbParameterElementType.Range,
                TypeClass.DINT,
                string.Empty,
                string.Empty,
                string.Empty,
                AccessRight.ReadWrite,
                AccessRight.ReadWrite,
                true,
                0,
                Int32.MinValue,
                Int32.MaxValue,
                true,
                null);

            // Distance is signed and its range covers the whole DINT span, from Int32.MinValue to
            // Int32.MaxValue. This lets a relative move go in either direction, for example -500
            // or 500, with 0 as the default. No extra validation delegate is passed, so only the
            // range limits the value.
            this.Distance = ParameterFactory.Create<int>("Distance", distanceParameterAttribute);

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

            // Velocity takes the "Vel" label. Its default is 0 and its range is 0 to 100000. On
            // top of that range, PtoFbParameterValidation.IsValidVelocity is also applied, so an
            // in-range value can still be rejected.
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

            // Acceleration starts at 1, not 0: its range is 1 to 100000 and the default is 1.
            // IsValidAcceleration adds a further check on top of that range.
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

            // Deceleration uses the same limits as acceleration, 1 to 100000 with a default of 1,
            // and is checked by IsValidDeceleration.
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

            // JerkRatio is declared as INT rather than DINT because it is a percentage. Its range
            // is 0 to 100, for example 50 for half of the ramp, and no validation delegate is
            // passed.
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

            // The default, lower bound and upper bound are all McAborting, and the flag before the
            // validator is false here while the other parameters pass true. The effect is that
            // aborting is the only buffer mode this block offers.
            this.BufferMode = ParameterFactory.Create<BufferMode>("BufferMode", bufferModeParameterAttribute);
        }


        /// <summary>
        /// returns the localized name of the function block
        /// </summary>
        /// <returns>the localized name of the function block</returns>
        public override string GetLocalizedName()
        {
            // The display name comes from the localized resources, so it follows the UI language
            // rather than the type identifier.
            return LocalizationResources.tooltipMoveRelativePto;
        }

        #endregion
    }
}
