using System;
using System.Xml.Serialization;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Drive
{
    /// <summary>
    /// This class represents the MC_POWER_ATV Function Block.
    /// </summary>    
    [Serializable]
    public class McPowerAtv : DriveFunctionBlockBase
    {
        #region constants

        private const string TypeId = "McPowerAtv";

        private const string AddressIdentifier = "MC_POWER_ATV";

        private const ProgramElementTypes ProgramElement = ProgramElementTypes.McPowerAtv;

        #endregion
        #region FB properties

        public FbInputElement Enable { get; set; }

        public FbOutputElement Status { get; set; }

        #endregion
        #region Constructors
        /// <summary>
        /// Constructor of McPowerAtv
        /// </summary>
        public McPowerAtv()
            : base(TypeId, AddressIdentifier, ProgramElement)
        {
        }
        #endregion

        /// <summary>
        /// Adds all inputs that are specific to the MC_POWER_ATV Wizard.
        /// </summary>
        protected override void BuildInputs()
        {
            // Enable is this block's only input and is marked with the true flag.
            Enable = new FbInputElement("Enable", "Enable", true);
        }

        /// <summary>
        /// Adds all outputs that are specific to the MC_POWER_ATV Wizard.
        /// </summary>
        protected override void BuildOutputs()
        {
            // The power block adds only a Status output next to the shared Error output.
            base.BuildOutputs();
            Status = new FbOutputElement("Status", "Status");
        }

        public override string GetLocalizedName()
        {
            return LocalizationResources.tooltipPowerAtv;
        }
    }
}
