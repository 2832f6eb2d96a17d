using System;
using System.Xml.Serialization;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Drive
{
    /// <summary>
    /// This class represents the MC_STOP_ATV Function Block.
    /// </summary>    
    [Serializable]
    public class McStopAtv : DriveFunctionBlockBase
    {
        #region constants

        private const string TypeId = "McStopAtv";

        private const string AddressIdentifier = "MC_STOP_ATV";

        private const ProgramElementTypes ProgramElement = ProgramElementTypes.McStopAtv;

        #endregion
        #region FB properties

        public FbInputElement Execute { get; set; }

        public FbOutputElement Done { get; set; }

        public FbOutputElement Busy { get; set; }

        #endregion
        #region Constructors
        /// <summary>
        /// Constructor of McStopAtv
        /// </summary>
        public McStopAtv()
            : base(TypeId, AddressIdentifier, ProgramElement)
        {
        }
        #endregion

        /// <summary>
        /// Adds all inputs that are specific to the MC_STOP_ATV Wizard.
        /// </summary>
        protected override void BuildInputs()
        {
            // Execute is the single input and carries the true flag.
            Execute = new FbInputElement("Execute", "Execute", true);
        }

        /// <summary>
        /// Adds all outputs that are specific to the MC_STOP_ATV Wizard.
        /// </summary>
        protected override void BuildOutputs()
        {
            // The shared Error output comes first, then Done and Busy.
            base.BuildOutputs();
            Done = new FbOutputElement("Done", "Done");
            Busy = new FbOutputElement("Busy", "Busy");
        }

        public override string GetLocalizedName()
        {
            return LocalizationResources.tooltipStopAtv;
        }
    }
}
