/*
 * Describes the MC_WRITEPAR_PTO block: an Execute entry-point input, a Done output created after
 * the base outputs, and two parameters. ParameterNumber is an enumeration over PtoParameter that
 * defaults to CommandedPosition. ParameterValue is a DINT that defaults to 0. Both parameters are
 * read-write and marked Cloneable. The constructor sets identity only, so pins and parameters stay
 * null until the Build overrides run, and the output and parameter builds call their base first.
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
    /// Provides methods to manage the MC_WRITEPAR_PTO instance editor buildIn function block.
    /// </summary>
    [Serializable]
    [System.Xml.Serialization.XmlRoot(TypeId)]
    public class McWriteParameterPto : PtoFunctionBlockBase
    {
        #region constants

        private const string TypeId = "McWriteParameterPto";
        /// <summary>
        /// The address id, "MC_WRITEPAR_PTO", is shorter than the type name.
        /// </summary>
        private const string AddressIdentifier = "MC_WRITEPAR_PTO";
        private const ProgramElementTypes ProgramElement = ProgramElementTypes.McWriteParameterPto;

        #endregion

        #region fields

        private FbInputElement executeInput;
        private FbOutputElement doneOutput;
        /// <summary>
        /// Enumeration-typed parameter whose values come from PtoParameter.
        /// </summary>
        private FbParameterElementBase<PtoParameter> parameterNumber;
        private FbParameterElementBase<int> parameterValue;

        #endregion

        #region ctor

        /// <summary>
        /// Identity only; the pins and parameters are created by the Build overrides.
        /// </summary>
        public McWriteParameterPto()
        {
            FbTypeId = TypeId;
            AddressId = AddressIdentifier;
            ProgramElementType = ProgramElementTypes.McWriteParameterPto;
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

        #region parameters

        /// <summary>
        /// ParameterNumber and ParameterValue are both marked Cloneable.
        /// </summary>
        [Cloneable]
        public FbParameterElementBase<PtoParameter> ParameterNumber
        {
            get { return parameterNumber; }
            set { parameterNumber = value; }
        }

        [Cloneable]
        public FbParameterElementBase<int> ParameterValue
        {
            get { return parameterValue; }
            set { parameterValue = value; }
        }

        #endregion

        #region build

        protected override void BuildInputs()
        {
            // The id "EX" comes from the enum member's name. Passing true makes Execute the
            // entry-point input.
            Execute = new FbInputElement(Enum.GetName(typeof(PtoFunctionBlockInputs), PtoFunctionBlockInputs.EX),
                                         (PtoFunctionBlockInputs.EX).GetStringValue(),
                                         true);
        }

        protected override void BuildOutputs()
        {
            // Base outputs are built before Done is added.
            base.BuildOutputs();

            Done = new FbOutputElement(Enum.GetName(typeof(PtoFunctionBlockOutputs), PtoFunctionBlockOutputs.Done),
                                       (PtoFunctionBlockOutputs.Done).GetStringValue());
        }

        protected override void BuildParameters()
        {
            // Base parameters are built first, then ParameterNumber and ParameterValue in that
            // order.
            base.BuildParameters();

            // Enumeration over PtoParameter, stored as INT, with ReadWrite for both access rights.
            // The default is PtoParameter.CommandedPosition, and min and max are both 0.
            var functionBlockParameterAttribute = new FunctionBlockParameterAttribute<PtoParameter>
                                                      (
                                                      FbParameterElementType.Enumeration,
                                                      TypeClass.INT,
                                                      "ParNumber",
                                                      "",
                                                      "",
                                                      AccessRight.ReadWrite,
                                                      AccessRight.ReadWrite,
                                                      true,
                                                      PtoParameter.CommandedPosition,
                                                      0,//min
                                                      0,//max
                                                      false,
                                                      null
                                                      );

            // The name passed to the factory matches the property name.
            ParameterNumber = ParameterFactory.Create<PtoParameter>("ParameterNumber", functionBlockParameterAttribute);

            // DINT type, with ReadWrite for both access rights, a default of 0, and min and max
            // both 0.
            var functionBlockParameterAttribute2 = new FunctionBlockParameterAttribute<int>
                                                       (
                                                       FbParameterElementType.None,
                                                       TypeClass.DINT,
                                                       "Value",
                                                       "",
                                                       "",
                                                       AccessRight.ReadWrite,
                                                       AccessRight.ReadWrite,
                                                       true,
                                                       0,//default value
                                                       0,//min
                                                       0,//max
                                                       false,
                                                       null
                                                       );

            // The name passed to the factory matches the property name.
            ParameterValue = ParameterFactory.Create<int>("ParameterValue", functionBlockParameterAttribute2);
        }

        #endregion

        #region resources

        public override string GetLocalizedName()
        {
            // Tooltip text taken from the localization resources.
            return LocalizationResources.tooltipWriteParameterPto;
        }

        #endregion
    }
}
