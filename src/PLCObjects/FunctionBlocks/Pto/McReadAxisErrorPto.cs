/*
 * Describes the MC_READAXISERROR_PTO block: an Enable entry-point input, a Valid output added
 * after the base outputs, and an integer AxisErrorId parameter. The constructor sets the type,
 * address and program element identity. BuildInputs, BuildOutputs and BuildParameters then create
 * the pin and parameter properties, and the output and parameter overrides call their base first.
 * AxisErrorId is created through ParameterFactory as read-only, with a default of 0 and a range of
 * 0 to 0.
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
    /// Provides methods to manage the MC_READAXISERROR_PTO instance editor buildIn function block.
    /// </summary>
    [Serializable]
    [System.Xml.Serialization.XmlRoot(TypeId)]
    public class McReadAxisErrorPto : PtoFunctionBlockBase
    {
        #region constants

        private const string TypeId = "McReadAxisErrorPto";
        private const string AddressIdentifier = "MC_READAXISERROR_PTO";
        private const ProgramElementTypes ProgramElement = ProgramElementTypes.McReadAxisErrorPto;

        #endregion

        #region fields

        private FbInputElement enableInput;
        private FbOutputElement validOutput;
        /// <summary>
        /// Read-only integer parameter, set by BuildParameters and null until then.
        /// </summary>
        private FbParameterElementBase<int> axisErrorId;
        #endregion

        #region ctor

        /// <summary>
        /// Identity only; the pins and the parameter are created by the Build overrides.
        /// </summary>
        public McReadAxisErrorPto()
        {
            FbTypeId = TypeId;
            AddressId = AddressIdentifier;
            ProgramElementType = ProgramElementTypes.McReadAxisErrorPto;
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

        #endregion

        #region parameters

        public FbParameterElementBase<int> AxisErrorId
        {
            get { return axisErrorId; }
            set { axisErrorId = value; }
        }

        #endregion

        #region build

        protected override void BuildInputs()
        {
            // The id "EN" comes from the enum member's name. Passing true marks Enable as the
            // entry-point input.
            Enable = new FbInputElement(Enum.GetName(typeof(PtoFunctionBlockInputs), PtoFunctionBlockInputs.EN),
                                        (PtoFunctionBlockInputs.EN).GetStringValue(), true);
        }

        protected override void BuildOutputs()
        {
            // Base outputs are built before Valid is added.
            base.BuildOutputs();

            Valid = new FbOutputElement(Enum.GetName(typeof(PtoFunctionBlockOutputs), PtoFunctionBlockOutputs.Valid),
                                        (PtoFunctionBlockOutputs.Valid).GetStringValue());
        }

        protected override void BuildParameters()
        {
            // Base parameters are built before AxisErrorId is added.
            base.BuildParameters();

            // INT type, empty strings for all three text arguments, and Read for both access
            // rights. The default is 0, and min and max are both 0.
            var functionBlockParameterAttribute = new FunctionBlockParameterAttribute<int>
                                                      (
                                                      FbParameterElementType.None,
                                                      TypeClass.INT,
                                                      "",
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
            AxisErrorId = ParameterFactory.Create<int>("AxisErrorId", functionBlockParameterAttribute);
        }

        #endregion

        #region resources

        public override string GetLocalizedName()
        {
            // Tooltip text taken from the localization resources.
            return LocalizationResources.tooltipReadAxisErrorPto;
        }

        #endregion
    }
}
