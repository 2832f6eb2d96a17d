/*
 * Models the MC_MOVEVEL_ATV drive block on top of DriveFunctionBlockBase. It adds Execute and
 * ContUpdate inputs, plus InVel, Busy and CmdAborted outputs after the inherited Error. It also
 * adds a signed Vel parameter after the inherited Axis and ErrorId. Its type id and address
 * identifier are spelled differently from the class name, and its margins shift the pins up by two
 * rows.
 */
using System;
using System.Xml.Serialization;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.LanguageModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Drive
{
    /// <summary>
    /// This class represents the MC_MOVEVELOCITY_ATV Function Block.
    /// </summary>    
    [Serializable]
    public class McMoveVelocityAtv : DriveFunctionBlockBase
    {
        #region constants

        private const string TypeId = "McMoveVelAtv";

        private const string AddressIdentifier = "MC_MOVEVEL_ATV";

        private const ProgramElementTypes ProgramElement = ProgramElementTypes.McMoveVelAtv;

        /// <summary>
        /// These are the same bounds as in McJogAtv: the whole short range, -32768 to 32767.
        /// </summary>
        public const short MinVelValue = -32768;

        public const short MaxVelValue = 32767;

        #endregion
        #region FB properties

        public FbInputElement Execute { get; set; }

        public FbInputElement ContUpdate { get; set; }

        public FbOutputElement InVel { get; set; }

        public FbOutputElement Busy { get; set; }

        public FbOutputElement CmdAborted { get; set; }

        public FbParameterElementBase<short> Vel { get; set; }
        #endregion
        #region Constructors
        /// <summary>
        /// Constructor of McMoveVelocityAtv
        /// </summary>
        public McMoveVelocityAtv()
            : base(TypeId, AddressIdentifier, ProgramElement)
        {
        }
        #endregion

        #region Logic Element Offset

        /// <remarks> WARNING: This is for rendering issues only, not designed to be linked to model entity</remarks>
        /// <summary>
        /// Input top margin offset.
        /// </summary>
        public override int InTopMargin
        {
            get
            {
                // Two rows less than the base margin; for example, 5 becomes 3. That is one row
                // more than McJogAtv's shift.
                return base.InTopMargin - 2;
            }
        }

        /// <summary>
        /// Output top margin offset.
        /// </summary>
        public override int OutTopMargin
        {
            get
            {
                return base.OutTopMargin - 2;
            }
        }

        #endregion

        /// <summary>
        /// Adds all inputs that are specific to the MC_MOVEVELOCITY_ATV Wizard.
        /// </summary>
        protected override void BuildInputs()
        {
            // Execute is the only input passed true; ContUpdate uses the two-argument form.
            Execute = new FbInputElement("Execute", "Execute", true);
            ContUpdate = new FbInputElement("ContUpdate", "ContUpdate");
        }

        /// <summary>
        /// Adds all outputs that are specific to the MC_MOVEVELOCITY_ATV Wizard.
        /// </summary>
        protected override void BuildOutputs()
        {
            // Calls the base first, so the shared Error output exists before this block's own
            // outputs.
            base.BuildOutputs();
            InVel = new FbOutputElement("InVel", "InVel");
            Busy = new FbOutputElement("Busy", "Busy");
            CmdAborted = new FbOutputElement("CmdAborted", "CmdAborted");
        }

        protected override void BuildParameters()
        {
            base.BuildParameters();
            // This is the same INT, read-write Vel definition as in McJogAtv: 0, then MinVelValue
            // and MaxVelValue, with no validator.
            FunctionBlockParameterAttribute<short> velAttribute = new FunctionBlockParameterAttribute<short>(FbParameterElementType.None, TypeClass.INT, "",
                                                                                                              "", "", AccessRight.ReadWrite, AccessRight.ReadWrite,
                                                                                                              true, 0, MinVelValue, MaxVelValue);

            Vel = ParameterFactory.Create("Vel", velAttribute);
        }

        public override string GetLocalizedName()
        {
            // Returns this block's localized tooltip text.
            return LocalizationResources.tooltipMoveVelAtv;
        }
    }
}
