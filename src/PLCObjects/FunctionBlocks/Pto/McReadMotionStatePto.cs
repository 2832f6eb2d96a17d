/*
 * Describes the MC_READMOTIONSTATE_PTO block: an Enable entry-point input and four outputs, Valid,
 * ConstantVel, Accelerating and Decelerating, built after the base outputs. It overrides Outputs
 * to list these outputs together with the inherited Error pin in a fixed order. The constructor
 * sets identity only, so the pins stay null until BuildInputs and BuildOutputs run.
 */
#region using
using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.LanguageModel;
#endregion

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto
{
    /// <summary>
    /// Provides methods to manage the MC_READMOTIONSTATE_PTO instance editor buildIn function block.
    /// </summary>
    [Serializable]
    [System.Xml.Serialization.XmlRoot(TypeId)]
    public class McReadMotionStatePto : PtoFunctionBlockBase
    {
        #region constants

        private const string TypeId = "McReadMotionStatePto";
        private const string AddressIdentifier = "MC_READMOTIONSTATE_PTO";
        private const ProgramElementTypes ProgramElement = ProgramElementTypes.McReadMotionStatePto;

        #endregion

        #region fields

        private FbInputElement enableInput;
        private FbOutputElement validOutput;
        private FbOutputElement constantVelOutput;
        private FbOutputElement acceleratingOutput;
        private FbOutputElement deceleratingOutput;
        #endregion

        #region ctor

        /// <summary>
        /// Identity only; the pins are created by the Build overrides.
        /// </summary>
        public McReadMotionStatePto()
        {
            FbTypeId = TypeId;
            AddressId = AddressIdentifier;
            ProgramElementType = ProgramElementTypes.McReadMotionStatePto;
        }

        #endregion

        #region function PTO inputs

        public FbInputElement Enable
        {
            get { return enableInput; }
            set { enableInput = value; }
        }

        #endregion

        #region function PTO outputs

        public FbOutputElement Valid
        {
            get { return validOutput; }
            set { validOutput = value; }
        }


        /// <summary>
        /// Output pin built from PtoFunctionBlockOutputs.ConstantVel.
        /// </summary>
        public FbOutputElement ConstantVel
        {
            get { return constantVelOutput; }
            set { constantVelOutput = value; }
        }


        public FbOutputElement Accelerating
        {
            get { return acceleratingOutput; }
            set { acceleratingOutput = value; }
        }


        public FbOutputElement Decelerating
        {
            get { return deceleratingOutput; }
            set { deceleratingOutput = value; }
        }

        #endregion

        #region outputs

        /// <summary>
        /// Gets a list of all instruction outputs.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public override IFunctionBlockElement[] Outputs
        {
            get
            {
                // Builds a new array on each read, in the order Valid, Error, ConstantVel,
                // Accelerating, Decelerating. Error is an inherited member that this class does
                // not set. Any pin not yet built shows up as null in the array.
                var outputs = new List<IFunctionBlockElement>
                {
                    Valid, Error, ConstantVel, Accelerating, Decelerating
                };

                return outputs.ToArray();
            }
        }

        #endregion

        #region build

        protected override void BuildInputs()
        {
            // The id "EN" comes from the enum member's name. Passing true makes Enable the
            // entry-point input.
            Enable = new FbInputElement(Enum.GetName(typeof(PtoFunctionBlockInputs), PtoFunctionBlockInputs.EN),
                                        (PtoFunctionBlockInputs.EN).GetStringValue(), true);
        }

        protected override void BuildOutputs()
        {
            // Base outputs are built before the four motion-state pins.
            base.BuildOutputs();

            // Each output uses the enum member's name as its id and GetStringValue as its visible
            // name.
            Valid = new FbOutputElement(Enum.GetName(typeof(PtoFunctionBlockOutputs), PtoFunctionBlockOutputs.Valid),
                                        (PtoFunctionBlockOutputs.Valid).GetStringValue());

            ConstantVel = new FbOutputElement(Enum.GetName(typeof(PtoFunctionBlockOutputs), PtoFunctionBlockOutputs.ConstantVel),
                                        (PtoFunctionBlockOutputs.ConstantVel).GetStringValue());

            Accelerating = new FbOutputElement(Enum.GetName(typeof(PtoFunctionBlockOutputs), PtoFunctionBlockOutputs.Accelerating),
                                        (PtoFunctionBlockOutputs.Accelerating).GetStringValue());

            Decelerating = new FbOutputElement(Enum.GetName(typeof(PtoFunctionBlockOutputs), PtoFunctionBlockOutputs.Decelerating),
                                        (PtoFunctionBlockOutputs.Decelerating).GetStringValue());
        }

        #endregion

        #region resources

        public override string GetLocalizedName()
        {
            // Tooltip text taken from the localization resources.
            return LocalizationResources.tooltipReadMotionStatePto;
        }

        #endregion
    }
}
