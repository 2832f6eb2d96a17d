/*
 * Describes the MC_RESET_PTO block: a single Execute input marked as the entry point, and a Done
 * output created after base.BuildOutputs runs. The constructor fixes the type id, the address id
 * and the program element type. The Build overrides fill the pin properties, so Execute and Done
 * are null until they run. GetLocalizedName supplies the tooltip text.
 */
#region using
using System;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.LanguageModel;
#endregion

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto
{
    /// <summary>
    /// Provides methods to manage the MC_RESET_PTO instance editor buildIn function block.
    /// </summary>
    [Serializable]
    [System.Xml.Serialization.XmlRoot(TypeId)]
    public class McResetPto : PtoFunctionBlockBase
    {
        #region constants

        /// <summary>
        /// Also used as the XML root element name through the XmlRoot attribute.
        /// </summary>
        private const string TypeId = "McResetPto";
        private const string AddressIdentifier = "MC_RESET_PTO";
        private const ProgramElementTypes ProgramElement = ProgramElementTypes.McResetPto;

        #endregion

        #region fields

        private FbInputElement executeInput;
        private FbOutputElement doneOutput;

        #endregion

        #region ctor

        /// <summary>
        /// Sets only identity values; no pins are created here.
        /// </summary>
        public McResetPto()
        {
            FbTypeId = TypeId;
            AddressId = AddressIdentifier;
            ProgramElementType = ProgramElementTypes.McResetPto;
        }

        #endregion

        #region function PTO inputs

        public FbInputElement Execute
        {
            get { return executeInput; }
            set { executeInput = value; }
        }

        #endregion

        #region function PTO outputs

        public FbOutputElement Done
        {
            get { return doneOutput; }
            set { doneOutput = value; }
        }

        #endregion

        #region build

        protected override void BuildInputs()
        {
            // The id is the enum member's name, "EX", and the visible name comes from
            // GetStringValue. Passing true makes this the entry-point input.
            Execute = new FbInputElement(Enum.GetName(typeof(PtoFunctionBlockInputs), PtoFunctionBlockInputs.EX),
                                         (PtoFunctionBlockInputs.EX).GetStringValue(),
                                         true);
        }

        protected override void BuildOutputs()
        {
            // Runs the base build first, then adds Done.
            base.BuildOutputs();

            Done = new FbOutputElement(Enum.GetName(typeof(PtoFunctionBlockOutputs), PtoFunctionBlockOutputs.Done),
                                       (PtoFunctionBlockOutputs.Done).GetStringValue());
        }

        #endregion

        #region resources

        public override string GetLocalizedName()
        {
            // Tooltip text taken from the localization resources.
            return LocalizationResources.tooltipResetPto;
        }

        #endregion
    }
}
