/*
 * Models the MC_READSTATUS_ATV drive block: one Enable input and six state outputs (Valid,
 * ErrorStop, Disabled, Stopping, StandStill and ContMotion) on top of the inherited Error, Axis
 * and ErrorId. It does not override BuildParameters, so DriveFunctionBlockBase supplies only Axis
 * and ErrorId.
 */
using System;
using System.Xml.Serialization;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Drive
{
    /// <summary>
    /// This class represents the MC_READSTATUS_ATV Function Block.
    /// </summary>    
    [Serializable]
    public class McReadStatusAtv : DriveFunctionBlockBase
    {
        #region constants

        /// <summary>
        /// FbTypeId is set from this value, which is "McReadStatus" rather than the class name.
        /// </summary>
        private const string TypeId = "McReadStatus";

        private const string AddressIdentifier = "MC_READSTATUS_ATV";

        private const ProgramElementTypes ProgramElement = ProgramElementTypes.McReadStatusAtv;

        #endregion
        #region FB properties

        public FbInputElement Enable { get; set; }

        public FbOutputElement Valid { get; set; }

        public FbOutputElement ErrorStop { get; set; }

        public FbOutputElement Disabled { get; set; }

        public FbOutputElement Stopping { get; set; }

        public FbOutputElement StandStill { get; set; }

        public FbOutputElement ContMotion { get; set; }

        #endregion
        #region Constructors
        /// <summary>
        /// Constructor of McReadStatusAtv
        /// </summary>
        public McReadStatusAtv()
            : base(TypeId, AddressIdentifier, ProgramElement)
        {
        }
        #endregion

        /// <summary>
        /// Adds all inputs that are specific to the MC_READSTATUS_ATV Wizard.
        /// </summary>
        protected override void BuildInputs()
        {
            // Enable is passed true, like the first input of the other drive blocks.
            Enable = new FbInputElement("Enable", "Enable", true);
        }

        /// <summary>
        /// Adds all outputs that are specific to the MC_READSTATUS_ATV Wizard.
        /// </summary>
        protected override void BuildOutputs()
        {
            // The base call runs first so Error exists; the six outputs are then created in the
            // order listed.
            base.BuildOutputs();
            Valid = new FbOutputElement("Valid", "Valid");
            ErrorStop = new FbOutputElement("ErrorStop", "ErrorStop");
            Disabled = new FbOutputElement("Disabled", "Disabled");
            Stopping = new FbOutputElement("Stopping", "Stopping");
            StandStill = new FbOutputElement("StandStill", "StandStill");
            ContMotion = new FbOutputElement("ContMotion", "ContMotion");
        }

        public override string GetLocalizedName()
        {
            // Returns this block's localized tooltip text.
            return LocalizationResources.tooltipReadStatusAtv;
        }
    }
}
