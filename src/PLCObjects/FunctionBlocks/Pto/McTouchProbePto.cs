/*
 * Describes the MC_TOUCHPROBE_PTO block. It has three inputs: Execute, which is the entry point,
 * plus WindowOnly and TriggerLevel. It has three outputs, Done, Busy and CmdAborted, built after
 * the base outputs, and three DINT parameters. FirstPosition and LastPosition are read-write over
 * the full int range and marked Cloneable. RecordedPosition is read-only with a 0 to 0 range and
 * is kept out of XML. The input and output top margins are each 5 more than the base values. The
 * constructor sets identity only, so every pin and parameter stays null until the Build overrides
 * run.
 */
#region using
using System;
using System.Xml.Serialization;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.LanguageModel;
#endregion

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto
{
    /// <summary>
    /// Provides methods to manage the MC_TOUCHPROBE_PTO instance editor buildIn function block.
    /// </summary>
    [Serializable]
    [System.Xml.Serialization.XmlRoot(TypeId)]
    public class McTouchProbePto : PtoFunctionBlockBase
    {
        #region constants

        /// <summary>
        /// Also used as the XML root element name through the XmlRoot attribute.
        /// </summary>
        private const string TypeId = "McTouchProbePto";
        private const string AddressIdentifier = "MC_TOUCHPROBE_PTO";
        private const ProgramElementTypes ProgramElement = ProgramElementTypes.McTouchProbePto;

        #endregion

        #region fields

        private FbInputElement executeInput;
        private FbInputElement windowOnlyInput;
        private FbInputElement triggerLevelInput;
        private FbOutputElement doneOutput;
        private FbOutputElement busyOutput;
        private FbOutputElement cmdAbortedOutput;
        private FbParameterElementBase<int> firstPosition;
        private FbParameterElementBase<int> lastPosition;
        /// <summary>
        /// Holds the read-only measured position. Its property is XmlIgnore, so it is not carried
        /// in XML.
        /// </summary>
        private FbParameterElementBase<int> recordedPosition;
        #endregion

        #region ctor

        /// <summary>
        /// Identity only; the pins and parameters are created by the Build overrides.
        /// </summary>
        public McTouchProbePto()
        {
            FbTypeId = TypeId;
            AddressId = AddressIdentifier;
            ProgramElementType = ProgramElementTypes.McTouchProbePto;
        }

        #endregion

        #region margins

        public override int InTopMargin
        {
            // Adds 5 to the base input top margin; for example, a base value of 10 gives 15.
            get { return base.InTopMargin + 5; }
        }

        public override int OutTopMargin
        {
            // Applies the same offset of 5 on the output side.
            get { return base.OutTopMargin + 5; }
        }

        #endregion

        #region function PTO inputs

        public FbInputElement Execute
        {
            get { return executeInput; }
            set { executeInput = value; }
        }

        /// <summary>
        /// Plain input, not an entry point, created from the WO enum member.
        /// </summary>
        public FbInputElement WindowOnly
        {
            get { return windowOnlyInput; }
            set { windowOnlyInput = value; }
        }

        /// <summary>
        /// Plain input, not an entry point, created from the TL enum member.
        /// </summary>
        public FbInputElement TriggerLevel
        {
            get { return triggerLevelInput; }
            set { triggerLevelInput = value; }
        }

        #endregion

        #region function PTO outputs

        public FbOutputElement Done
        {
            get { return doneOutput; }
            set { doneOutput = value; }
        }

        /// <summary>
        /// Output pin created from PtoFunctionBlockOutputs.Busy.
        /// </summary>
        public FbOutputElement Busy
        {
            get { return busyOutput; }
            set { busyOutput = value; }
        }

        /// <summary>
        /// Output pin created from PtoFunctionBlockOutputs.CmdAborted.
        /// </summary>
        public FbOutputElement CmdAborted
        {
            get { return cmdAbortedOutput; }
            set { cmdAbortedOutput = value; }
        }

        #endregion

        #region parameters

        /// <summary>
        /// Marked Cloneable, like LastPosition. RecordedPosition has no such mark.
        /// </summary>
        [Cloneable]
        public FbParameterElementBase<int> FirstPosition
        {
            get { return lastPosition; }
            set { lastPosition = value; }
        }

        [Cloneable]
        public FbParameterElementBase<int> LastPosition
        {
            get { return firstPosition; }
            set { firstPosition = value; }
        }

        /// <summary>
        /// A measured position
        /// </summary>
        [XmlIgnore]
        public FbParameterElementBase<int> RecordedPosition
        {
            // XmlIgnore keeps this out of XML, so it is neither written nor read there. It gets
            // its value only when BuildParameters sets it.
            get { return recordedPosition; }
            set { recordedPosition = value; }
        }

        #endregion

        #region build

        protected override void BuildInputs()
        {
            // Only Execute passes true, so it is the single entry-point input of this block.
            Execute = new FbInputElement(Enum.GetName(typeof(PtoFunctionBlockInputs), PtoFunctionBlockInputs.EX),
                                         (PtoFunctionBlockInputs.EX).GetStringValue(),
                                         true);

            // WindowOnly and TriggerLevel keep the default isEntryPoint of false.
            WindowOnly = new FbInputElement(Enum.GetName(typeof(PtoFunctionBlockInputs), PtoFunctionBlockInputs.WO),
                                            (PtoFunctionBlockInputs.WO).GetStringValue());

            TriggerLevel = new FbInputElement(Enum.GetName(typeof(PtoFunctionBlockInputs), PtoFunctionBlockInputs.TL),
                                              (PtoFunctionBlockInputs.TL).GetStringValue());
        }

        protected override void BuildOutputs()
        {
            // Base outputs are built first, then Done, Busy and CmdAborted in that order.
            base.BuildOutputs();

            Done = new FbOutputElement(Enum.GetName(typeof(PtoFunctionBlockOutputs), PtoFunctionBlockOutputs.Done),
                                       (PtoFunctionBlockOutputs.Done).GetStringValue());

            Busy = new FbOutputElement(Enum.GetName(typeof(PtoFunctionBlockOutputs), PtoFunctionBlockOutputs.Busy),
                                       (PtoFunctionBlockOutputs.Busy).GetStringValue());

            CmdAborted = new FbOutputElement(Enum.GetName(typeof(PtoFunctionBlockOutputs), PtoFunctionBlockOutputs.CmdAborted),
                                             (PtoFunctionBlockOutputs.CmdAborted).GetStringValue());
        }

        protected override void BuildParameters()
        {
            // Base parameters are built first. Then FirstPosition, RecordedPosition and
            // LastPosition are created in that order.
            base.BuildParameters();

            // DINT type, with ReadWrite for both access rights and a default of 0. The bounds run
            // from int.MinValue to int.MaxValue, covering the whole int range.
            var functionBlockParameterAttribute = new FunctionBlockParameterAttribute<int>
                                                      (
                                                      FbParameterElementType.None,
                                                      TypeClass.DINT,
                                                      "FirstPos",
                                                      "",
                                                      "",
                                                      AccessRight.ReadWrite,
                                                      AccessRight.ReadWrite,
                                                      true,
                                                      0,//default value
                                                      int.MinValue,//min
                                                      int.MaxValue,//max
                                                      false,
                                                      null
                                                      );

            // The name passed to the factory matches the property name.
            FirstPosition = ParameterFactory.Create<int>("FirstPosition", functionBlockParameterAttribute);

            // DINT type, with Read for both access rights, a default of 0, and min and max both 0.
            // This makes the recorded value read-only, unlike the two window bounds.
            var functionBlockParameterAttribute2 = new FunctionBlockParameterAttribute<int>
                                                      (
                                                      FbParameterElementType.None,
                                                      TypeClass.DINT,
                                                      "RecordedPos",
                                                      "",
                                                      "",
                                                      AccessRight.Read,
                                                      AccessRight.Read,
                                                      true,
                                                      0,//default value
                                                      0,//min
                                                      0,//max
                                                      false,
                                                      null
                                                      );

            // The name passed to the factory matches the property name.
            RecordedPosition = ParameterFactory.Create<int>("RecordedPosition", functionBlockParameterAttribute2);

            // Same settings as the first attribute, apart from the "LastPos" text: read-write,
            // default 0, full int range.
            var functionBlockParameterAttribute3 = new FunctionBlockParameterAttribute<int>
                                                      (
                                                      FbParameterElementType.None,
                                                      TypeClass.DINT,
                                                      "LastPos",
                                                      "",
                                                      "",
                                                      AccessRight.ReadWrite,
                                                      AccessRight.ReadWrite,
                                                      true,
                                                      0,//default value
                                                      int.MinValue,//min
                                                      int.MaxValue,//max
                                                      false,
                                                      null
                                                      );

            // The name passed to the factory matches the property name.
            LastPosition = ParameterFactory.Create<int>("LastPosition", functionBlockParameterAttribute3);
        }

        #endregion

        #region resources

        public override string GetLocalizedName()
        {
            // Tooltip text taken from the localization resources.
            return LocalizationResources.tooltipTouchProbePto;
        }

        #endregion
    }
}
