namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto
{
    using System;
    using System.Xml.Serialization;

    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
    using JaldeMex.Automation.SoMachineBasic.Entities.Program;

    /// <summary>
    /// Motion Correntine multiple axes McPower
    /// </summary>
    [Serializable]
    [XmlRoot("McPowerPto")]
    public class McPowerPto : PtoFunctionBlockBase
    {
        private const string TypeId = "McPowerPto";
        private const string AddressIdentifier = "MC_POWER_PTO";

        private const ProgramElementTypes ProgramElement = ProgramElementTypes.McPowerPto;

        /// <summary>
        /// Enables or disables an axis
        /// </summary>
        private FbInputElement enableInput;

        /// <summary>
        /// Indicates that the servo drive is ready for action
        /// </summary>
        private FbInputElement driveReadyInput;

        /// <summary>
        /// Software end limit switch + direction
        /// </summary>
        private FbInputElement limPInput;

        /// <summary>
        /// Software end limit switch - direction
        /// </summary>
        private FbInputElement limNInput;

        /// <summary>
        /// Indicates if an axis is active or not
        /// </summary>
        private FbOutputElement statusOutput;

        /// <summary>
        /// Enabled if allows enabling of an axis
        /// </summary>
        private FbOutputElement driveEnableOutput; 

        /// <summary>
        /// Constructor
        /// </summary>
        public McPowerPto()
        {
            // "McPowerPto" identifies the block type, while "MC_POWER_PTO" is its address prefix.
            // Both are used by stored programs.
            FbTypeId = McPowerPto.TypeId;
            AddressId = McPowerPto.AddressIdentifier;
            // The program element type identifies this block as the power block within the PTO
            // family.
            ProgramElementType = ProgramElementTypes.McPowerPto;
        }

        /// <summary>
        /// Gets or sets Enable Input
        /// </summary>
        public FbInputElement Enable
        {
            get
            {
                // Enable is null until BuildInputs runs. It is the only input of this block built
                // with true as its last argument.
                return this.enableInput;
            }

            set
            {
                this.enableInput = value;
            }
        }

        /// <summary>
        /// Gets or sets the DriveReady Input
        /// </summary>
        public FbInputElement DriveReady
        {
            get
            {
                // DriveReady, LimP and LimN are all built with false as their last argument,
                // unlike Enable.
                return this.driveReadyInput;
            }

            set
            {
                this.driveReadyInput = value;
            }
        }

        /// <summary>
        /// Gets or sets the LimP Input
        /// </summary>
        public FbInputElement LimP
        {
            get
            {
                // LimP covers the positive-direction end limit and LimN covers the negative one.
                // Swapping the two assignments would tie each limit to the wrong side.
                return this.limPInput;
            }

            set
            {
                this.limPInput = value;
            }
        }

        /// <summary>
        /// Gets or sets the LimN Input
        /// </summary>
        public FbInputElement LimN
        {
            get
            {
                return this.limNInput;
            }

            set
            {
                this.limNInput = value;
            }
        }

        /// <summary>
        /// Gets or sets the Status Output
        /// </summary>
        public FbOutputElement Status
        {
            get
            {
                // Status and DriveEnable stay null until BuildOutputs assigns them.
                return this.statusOutput;
            }

            set
            {
                this.statusOutput = value;
            }
        }

        /// <summary>
        /// Gets or sets the DriveEnable Output
        /// </summary>
        public FbOutputElement DriveEnable
        {
            get
            {
                return this.driveEnableOutput;
            }

            set
            {
                this.driveEnableOutput = value;
            }
        }

        #region Overridden methods

        /// <summary>
        /// Build the function block inputs shared by all the function block instances.
        /// </summary>
        protected override void BuildInputs()
        {
            // EN
            this.Enable = new FbInputElement(Enum.GetName(typeof(PtoFunctionBlockInputs), PtoFunctionBlockInputs.EN), StringEnum.GetStringValue(PtoFunctionBlockInputs.EN), true);

            // DR
            this.DriveReady = new FbInputElement(Enum.GetName(typeof(PtoFunctionBlockInputs), PtoFunctionBlockInputs.DR), StringEnum.GetStringValue(PtoFunctionBlockInputs.DR), false);

            // LP
            this.LimP = new FbInputElement(Enum.GetName(typeof(PtoFunctionBlockInputs), PtoFunctionBlockInputs.LP), StringEnum.GetStringValue(PtoFunctionBlockInputs.LP), false);

            // LN
            this.LimN = new FbInputElement(Enum.GetName(typeof(PtoFunctionBlockInputs), PtoFunctionBlockInputs.LN), StringEnum.GetStringValue(PtoFunctionBlockInputs.LN), false);
        }

        /// <summary>
        /// Build the function block outputs shared by all the function block instances.
        /// </summary>
        protected override void BuildOutputs()
        {
            // The base outputs are built before Status and DriveEnable. This block overrides no
            // BuildParameters, so it keeps only whatever parameters the base class creates.
            base.BuildOutputs();

            // Status
            this.Status = new FbOutputElement(Enum.GetName(typeof(PtoFunctionBlockOutputs), PtoFunctionBlockOutputs.Status), StringEnum.GetStringValue(PtoFunctionBlockOutputs.Status));

            // Drive Enable output
            this.DriveEnable = new FbOutputElement(Enum.GetName(typeof(PtoFunctionBlockOutputs), PtoFunctionBlockOutputs.DriveEnable), StringEnum.GetStringValue(PtoFunctionBlockOutputs.DriveEnable));
        }
        
        /// <summary>
        /// Gets the localized name of the function block.
        /// </summary>
        /// <returns>The localized name of the function block</returns>
        public override string GetLocalizedName()
        {
            // The name shown to the user comes from the localized tooltip resource.
            return LocalizationResources.tooltipPowerPto;
        }

        #endregion
    }
}
