/*
 * Defines a serializable function block type, the McHomePto block. The constructor sets the
 * block's type id, address identifier and program element type. The Build overrides then create
 * one Execute input, four status outputs and nine typed parameters. Each parameter is made by
 * pairing a FunctionBlockParameterAttribute with ParameterFactory.Create. The attribute carries
 * the compiled type, access rights, default value and allowed range, and the result is stored
 * through the matching public property. BuildOutputs and BuildParameters call their base versions
 * first, so anything the base adds comes before the elements added here.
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
    /// The XmlRoot attribute sets the XML element name to McHomePto. XmlSerializer needs the public
    /// parameterless constructor below to create instances.
    /// </summary>
    [System.Serializable]
    [XmlRoot("McHomePto")]
    public class McHomePto : PtoFunctionBlockBase
    {
        /// <summary>
        /// The constructor writes these three constants into FbTypeId, AddressId and
        /// ProgramElementType. The type id string matches the XmlRoot name, while the address
        /// identifier uses the upper-case MC_HOME_PTO form.
        /// </summary>
        private const string TypeId = "McHomePto";
        private const string AddressIdentifier = "MC_HOME_PTO";
        private const ProgramElementTypes ProgramElement = ProgramElementTypes.McHomePto;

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
        /// These are the backing fields for the parameters, each typed by the value it holds:
        /// HomeMode and Direction enumerations, and int for the other seven. BuildParameters fills
        /// all nine.
        /// </summary>
        private FbParameterElementBase<HomeMode> mode;
        private FbParameterElementBase<int> position;
        private FbParameterElementBase<Direction> direction;
        private FbParameterElementBase<int> highVelocity;
        private FbParameterElementBase<int> lowVelocity;
        private FbParameterElementBase<int> acceleration;
        private FbParameterElementBase<int> deceleration;
        private FbParameterElementBase<int> jerkRatio;
        private FbParameterElementBase<int> offset;

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Constructs home pto object with the Type Id and address instruction.
        /// </summary>
        public McHomePto()
        {
            // The constructor sets only these three identity values. The inputs, outputs and
            // parameters themselves come from the Build overrides.
            this.FbTypeId = TypeId;
            AddressId     = AddressIdentifier;
            ProgramElementType = ProgramElement;
        }

        protected override void BuildInputs()
        {
            // Execute is the block's only input and is flagged as the entry point. The "g" format
            // turns the enum member into its name, EX, for the first argument. base.BuildInputs is
            // not called, so this override alone decides the block's inputs.
            Execute = new FbInputElement(PtoFunctionBlockInputs.EX.ToString("g"), PtoFunctionBlockInputs.EX.GetStringValue(), isEntryPoint: true);
        }

        protected override void BuildOutputs()
        {
            // The base outputs are built first, then the four status outputs. Each output is named
            // by its enum member name through the "g" format.
            base.BuildOutputs();
            Done = new FbOutputElement(PtoFunctionBlockOutputs.Done.ToString("g"), PtoFunctionBlockOutputs.Done.GetStringValue());
            Busy = new FbOutputElement(PtoFunctionBlockOutputs.Busy.ToString("g"), PtoFunctionBlockOutputs.Busy.GetStringValue());
            Active = new FbOutputElement(PtoFunctionBlockOutputs.Active.ToString("g"), PtoFunctionBlockOutputs.Active.GetStringValue());
            CmdAborted = new FbOutputElement(PtoFunctionBlockOutputs.CmdAborted.ToString("g"), PtoFunctionBlockOutputs.CmdAborted.GetStringValue());
        }

        protected override void BuildParameters()
        {
            // Base parameters are built before the nine below. Mode, direction and jerk ratio
            // compile as TINT, while position, both velocities, acceleration, deceleration and
            // offset compile as TDINT.
            base.BuildParameters();

            // id marks parameters whose value lies in a range; fixedId marks parameters whose
            // value is one of an enumeration.
            const FbParameterElementType id = FbParameterElementType.Range;
            const FbParameterElementType fixedId = FbParameterElementType.Enumeration;
            const TypeClass baseTypeMode = TypeClass.TINT;
            const TypeClass baseTypePos = TypeClass.TDINT;
            const TypeClass baseTypeDirection = TypeClass.TINT;
            const TypeClass baseTypeVelocity = TypeClass.TDINT;
            const TypeClass baseTypeJerkRatio = TypeClass.TINT;

            // Mode's default, minimum and maximum are all HomeMode.PositionSetting, so the
            // enumeration range admits exactly one value and any other HomeMode falls outside it.
            // All three name arguments are empty here, whereas Position passes Pos as its first
            // one.
            var modeAttribute = new FunctionBlockParameterAttribute<HomeMode>(
                fixedId,
                baseTypeMode,
                "",
                "",
                "",
                offlineAccessRight: AccessRight.ReadWrite,
                onlineAccessRight: AccessRight.ReadWrite,
                isRuntime: true,
                defaultValue: HomeMode.PositionSetting,
                minValue: HomeMode.PositionSetting,
                maxValue: HomeMode.PositionSetting);
            Mode = ParameterFactory.Create<HomeMode>("Mode", modeAttribute);

            // Position spans the whole int range, int.MinValue to int.MaxValue, so no int value
            // can fail its range bound. It defaults to 0.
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
                maxValue: int.MaxValue);
            Position = ParameterFactory.Create<int>("Position", positionAttribute);

            // Direction is an enumeration from McNegativeDirection to McPositiveDirection, and
            // defaults to McPositiveDirection.
            var directionAttribute = new FunctionBlockParameterAttribute<Direction>(
                fixedId,
                baseTypeDirection,
                "",
                "",
                "",
                offlineAccessRight: AccessRight.ReadWrite,
                onlineAccessRight: AccessRight.ReadWrite,
                isRuntime: true,
                defaultValue: Pto.Direction.McPositiveDirection,
                minValue: Pto.Direction.McNegativeDirection,
                maxValue: Pto.Direction.McPositiveDirection);
            // Inside this class the simple name Direction binds to the Direction property, not the
            // enum, in expression context. That is why the attribute above spells the enum members
            // as Pto.Direction. The generic argument is a type position, so there Direction still
            // resolves to the enum type.
            Direction = ParameterFactory.Create<Direction>("Direction", directionAttribute);

            // Both velocities range from 0 to 100000 with a default of 0. On top of that range,
            // each one gets a contextual validation delegate from PtoFbParameterValidation:
            // IsValidVelocity here and IsValidLowVelocity for LowVelocity.
            var highVelocityAttribute = new FunctionBlockParameterAttribute<int>(
                parameterType: id,
                compiledType: baseTypeVelocity,
                forcedFieldName: "HighVel",
                forcedPropertyName: "",
                forcedRuntimePropertyName: "",
                offlineAccessRight: AccessRight.ReadWrite,
                onlineAccessRight: AccessRight.ReadWrite,
                isRuntime: true,
                defaultValue: 0,
                minValue: 0,
                maxValue: 100000,
                contextualValidationDelegate: PtoFbParameterValidation.IsValidVelocity);
            // The name given to the factory, HighVelocity, differs from the forcedFieldName
            // HighVel set in the attribute; LowVelocity/LowVel, Acceleration/Acc and
            // Deceleration/Dec follow the same pattern.
            HighVelocity = ParameterFactory.Create<int>("HighVelocity", highVelocityAttribute);

            var lowVelocityAttribute = new FunctionBlockParameterAttribute<int>(
                parameterType: id,
                compiledType: baseTypeVelocity,
                forcedFieldName: "LowVel",
                forcedPropertyName: "",
                forcedRuntimePropertyName: "",
                offlineAccessRight: AccessRight.ReadWrite,
                onlineAccessRight: AccessRight.ReadWrite,
                isRuntime: true,
                defaultValue: 0,
                minValue: 0,
                maxValue: 100000,
                contextualValidationDelegate: PtoFbParameterValidation.IsValidLowVelocity);
            LowVelocity = ParameterFactory.Create<int>("LowVelocity", lowVelocityAttribute);

            // Unlike the velocities, acceleration and deceleration start their range at 1 and
            // default to 1, so a value of 0 is out of range. Each one carries its own validation
            // delegate.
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
                contextualValidationDelegate: PtoFbParameterValidation.IsValidAcceleration);
            Acceleration = ParameterFactory.Create<int>("Acceleration", accelerationAttribute);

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
                contextualValidationDelegate: PtoFbParameterValidation.IsValidDeceleration);
            Deceleration = ParameterFactory.Create<int>("Deceleration", decelerationAttribute);

            // JerkRatio is bounded 0 to 100 with a default of 0 and has no validation delegate, so
            // only the range applies. A value of 101 is rejected by the bound alone.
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
                maxValue: 100);
            JerkRatio = ParameterFactory.Create<int>("JerkRatio", jerkRatioAttribute);

            // Offset declares its compiled-type constant here rather than with the others. Like
            // Position, it spans the full int range and defaults to 0, so its bound never rejects
            // an int.
            const TypeClass baseTypeOffset = TypeClass.TDINT;
            var offsetAttribute = new FunctionBlockParameterAttribute<int>(
                parameterType: id,
                compiledType: baseTypeOffset,
                forcedFieldName: "",
                forcedPropertyName: "",
                forcedRuntimePropertyName: "",
                offlineAccessRight: AccessRight.ReadWrite,
                onlineAccessRight: AccessRight.ReadWrite,
                isRuntime: true,
                defaultValue: 0,
                minValue: int.MinValue,
                maxValue: int.MaxValue);
            Offset = ParameterFactory.Create<int>("Offset", offsetAttribute);
        }


        #endregion

        /// <summary>
        /// Gets the localized key name.
        /// </summary>
        /// <returns>The corresponding FB name.</returns>
        public override string GetLocalizedName()
        {
            // Returns the LocalizationResources entry tooltipHomePto. The text itself is held in
            // the resources.
            return LocalizationResources.tooltipHomePto;
        }

        #region Properties

        #region Input/Outputs

        /// <summary>
        /// Gets or sets the FB input parameter of type FbInput.
        /// </summary>
        public FbInputElement Execute
        {
            // The input and output properties are plain accessors over the backing fields with no
            // checks. Unlike the parameter properties, they carry no [Cloneable] attribute.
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
        public FbParameterElementBase<HomeMode> Mode
        {
            // Every parameter property is marked [Cloneable] and simply stores whatever element is
            // assigned, including null, with no type or range check.
            get { return this.mode; }
            set { this.mode = value; }
        }

        /// <summary>
        /// Gets or sets the FB input parameter 
        /// </summary>
        [Cloneable]
        public FbParameterElementBase<int> Position
        {
            get { return this.position; }
            set { this.position = value; }
        }

        /// <summary>
        /// Gets or sets the FB input parameter 
        /// </summary>
        [Cloneable]
        public FbParameterElementBase<Direction> Direction
        {
            // This property shares its name with the enum type it wraps, which forces the
            // qualified Pto.Direction spelling in BuildParameters.
            get { return this.direction; }
            set { this.direction = value; }
        }

        /// <summary>
        /// Gets or sets the FB input parameter 
        /// </summary>
        [Cloneable]
        public FbParameterElementBase<int> HighVelocity
        {
            get { return this.highVelocity; }
            set { this.highVelocity = value; }
        }

        /// <summary>
        /// Gets or sets the FB input parameter 
        /// </summary>
        [Cloneable]
        public FbParameterElementBase<int> LowVelocity
        {
            get { return this.lowVelocity; }
            set { this.lowVelocity = value; }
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
        public FbParameterElementBase<int> Offset
        {
            get { return this.offset; }
            set { this.offset = value; }
        }

        #endregion

        #endregion
    }
}
