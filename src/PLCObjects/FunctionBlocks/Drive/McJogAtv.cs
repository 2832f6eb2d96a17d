/*
 * Models the MC_JOG_ATV drive block on top of DriveFunctionBlockBase. It adds Forward and Backward
 * inputs, plus Done, Busy and CmdAborted outputs after the shared Error. It also adds a signed Vel
 * parameter after the inherited Axis and ErrorId. Its build overrides call the base versions
 * first, and its margin overrides shift the rendered pins up by one row relative to the base.
 */
using System;
using System.Xml.Serialization;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Drive.Validation;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.LanguageModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Drive
{
    /// <summary>
    /// This class represents the MC_JOG_ATV Function Block.
    /// </summary>    
    [Serializable]
    public class McJogAtv : DriveFunctionBlockBase
    {
        #region constants

        private const string TypeId = "McJogAtv";

        private const string AddressIdentifier = "MC_JOG_ATV";

        private const ProgramElementTypes ProgramElement = ProgramElementTypes.McJogAtv;

        /// <summary>
        /// Together with MaxVelValue, these bounds are the full range of short, equal to
        /// short.MinValue and short.MaxValue, so any value of the property type fits.
        /// </summary>
        public const short MinVelValue = -32768;

        public const short MaxVelValue = 32767;

        #endregion
        #region FB properties

        public FbInputElement Forward { get; set; }

        public FbInputElement Backward { get; set; }

        public FbOutputElement Done { get; set; }

        public FbOutputElement Busy { get; set; }

        public FbOutputElement CmdAborted { get; set; }

        public FbParameterElementBase<short> Vel { get; set; }
        #endregion
        #region Constructors
        /// <summary>
        /// Constructor of McJogAtv
        /// </summary>
        public McJogAtv()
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
                // Subtracts one from the base margin; for example, a base value of 3 gives 2.
                // McMoveVelocityAtv subtracts two instead.
                return base.InTopMargin - 1;
            }
        }

        /// <summary>
        /// Output top margin offset.
        /// </summary>
        public override int OutTopMargin
        {
            get
            {
                return base.OutTopMargin - 1;
            }
        }

        #endregion

        /// <summary>
        /// Adds all inputs that are specific to the MC_JOG_ATV Wizard.
        /// </summary>
        protected override void BuildInputs()
        {
            // Only Forward passes the extra true argument, as the first input of every drive block
            // in this folder does (Execute or Enable).
            Forward = new FbInputElement("Forward", "Forward", true);
            Backward = new FbInputElement("Backward", "Backward");
        }

        /// <summary>
        /// Adds all outputs that are specific to the MC_JOG_ATV Wizard.
        /// </summary>
        protected override void BuildOutputs()
        {
            // The base call creates Error before Done, Busy and CmdAborted are built.
            base.BuildOutputs();
            Done = new FbOutputElement("Done", "Done");
            Busy = new FbOutputElement("Busy", "Busy");
            CmdAborted = new FbOutputElement("CmdAborted", "CmdAborted");
        }

        protected override void BuildParameters()
        {
            base.BuildParameters();
            // Vel is INT-typed and read-write, with no enumeration and no validator; it receives 0
            // followed by MinVelValue and MaxVelValue.
            FunctionBlockParameterAttribute<short> velAttribute = new FunctionBlockParameterAttribute<short>(FbParameterElementType.None, TypeClass.INT, "",
                                                                                                              "", "", AccessRight.ReadWrite, AccessRight.ReadWrite,
                                                                                                              true, 0, MinVelValue, MaxVelValue);

            Vel = ParameterFactory.Create("Vel", velAttribute);
        }

        public override string GetLocalizedName()
        {
            // Returns the localized tooltip text, which also serves as the block's name.
            return LocalizationResources.tooltipJogAtv;
        }
    }
}
