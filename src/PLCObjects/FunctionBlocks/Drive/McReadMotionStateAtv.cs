/*
 * Models the MC_READMOTIONSTATE_ATV drive block, whose members only report drive state. It has one
 * Enable input and adds Valid, ConstantVel, Accelerating and Decelerating outputs after the
 * inherited Error. It also adds two read-only parameters, ActualVel and AxisErrorId, after the
 * inherited Axis and ErrorId. It keeps the base margins, unlike the jog and velocity blocks. Its
 * build overrides call the base versions first, so the shared output and parameters exist before
 * the block's own.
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
    /// This class represents the MC_READMOTIONSTATE_ATV Function Block.
    /// </summary>    
    [Serializable]
    public class McReadMotionStateAtv : DriveFunctionBlockBase
    {
        #region constants

        /// <summary>
        /// TypeId, AddressIdentifier and ProgramElement are handed to the DriveFunctionBlockBase
        /// constructor and become FbTypeId, AddressId and ProgramElementType.
        /// </summary>
        private const string TypeId = "McReadMotionStateAtv";

        private const string AddressIdentifier = "MC_READMOTIONSTATE_ATV";

        private const ProgramElementTypes ProgramElement = ProgramElementTypes.McReadMotionStateAtv;

        #endregion
        #region FB properties

        public FbInputElement Enable { get; set; }

        public FbOutputElement Valid { get; set; }

        public FbOutputElement ConstantVel { get; set; }

        public FbOutputElement Accelerating { get; set; }

        public FbOutputElement Decelerating { get; set; }

        /// <summary>
        /// Read-only velocity value; as a short, it spans -32768 to 32767.
        /// </summary>
        public FbParameterElementBase<short> ActualVel { get; set; }

        /// <summary>
        /// An error code parameter separate from the inherited ErrorId. Unlike ErrorId, it is not
        /// marked XmlIgnore.
        /// </summary>
        public FbParameterElementBase<DriveAxisErrorId> AxisErrorId { get; set; }
        #endregion
        #region Constructors
        /// <summary>
        /// Constructor of McReadMotionStateAtv
        /// </summary>
        public McReadMotionStateAtv()
            : base(TypeId, AddressIdentifier, ProgramElement)
        {
        }
        #endregion

        /// <summary>
        /// Adds all inputs that are specific to the MC_READMOTIONSTATE_ATV Wizard.
        /// </summary>
        protected override void BuildInputs()
        {
            // Enable is the block's single input and passes true, like the first input of the
            // other drive blocks.
            Enable = new FbInputElement("Enable", "Enable", true);
        }

        /// <summary>
        /// Adds all outputs that are specific to the MC_READMOTIONSTATE_ATV Wizard.
        /// </summary>
        protected override void BuildOutputs()
        {
            // The base creates Error first; the four state outputs follow in the order listed.
            base.BuildOutputs();
            Valid = new FbOutputElement("Valid", "Valid");
            ConstantVel = new FbOutputElement("ConstantVel", "ConstantVel");
            Accelerating = new FbOutputElement("Accelerating", "Accelerating");
            Decelerating = new FbOutputElement("Decelerating", "Decelerating");
        }

        protected override void BuildParameters()
        {
            base.BuildParameters();
            // ActualVel is INT with read access for both rights. It receives 0, then
            // short.MinValue and short.MaxValue, the same numbers as MinVelValue and MaxVelValue
            // in the motion blocks, and it has no validator.
            FunctionBlockParameterAttribute<short> actualVelAttribute = new FunctionBlockParameterAttribute<short>(FbParameterElementType.None, TypeClass.INT,
                                                                                                                    string.Empty,
                                                                                                                    string.Empty,
                                                                                                                    string.Empty,
                                                                                                                    AccessRight.Read,
                                                                                                                    AccessRight.Read, 
                                                                                                                    true, 
                                                                                                                    0, 
                                                                                                                    short.MinValue,
                                                                                                                    short.MaxValue);
            ActualVel = ParameterFactory.Create("ActualVel", actualVelAttribute);

            // AxisErrorId is an enumeration stored as INT, whereas the inherited ErrorId uses
            // BYTE. NoError fills all three value slots, and there is no validator.
            FunctionBlockParameterAttribute<DriveAxisErrorId> errorIdAttribute  = new FunctionBlockParameterAttribute<DriveAxisErrorId>(FbParameterElementType.Enumeration, TypeClass.INT,
                                                                                                                                    string.Empty,
                                                                                                                                    string.Empty,
                                                                                                                                    string.Empty,
                                                                                                                                    AccessRight.Read,
                                                                                                                                    AccessRight.Read, true,
                                                                                                                                    DriveAxisErrorId.NoError, 
                                                                                                                                    DriveAxisErrorId.NoError, 
                                                                                                                                    DriveAxisErrorId.NoError);
            // The name passed here, "AxisErrorId", differs from the inherited "ErrorId", so the
            // two parameters keep distinct names on the block.
            AxisErrorId = ParameterFactory.Create("AxisErrorId", errorIdAttribute);
        }

        public override string GetLocalizedName()
        {
            // Returns this block's localized tooltip text.
            return LocalizationResources.tooltipReadMotionStateAtv;
        }
    }
}
