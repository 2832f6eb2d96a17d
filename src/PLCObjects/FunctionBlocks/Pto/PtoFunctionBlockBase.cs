/*
 * Supplies the members shared by PTO function blocks: an Error output, a read-write Axis parameter
 * validated by PtoFbParameterValidation.IsValidAxis, a read-only ErrorId parameter and an
 * IsConfigured check. Unlike DriveFunctionBlockBase, it has no constructor, so derived classes
 * such as McMotionTaskPto set FbTypeId, AddressId and ProgramElementType themselves. Derived
 * BuildOutputs and BuildParameters call these versions first. IsConfigured reads Axis, so it needs
 * BuildParameters to have run.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto.Validation;
using JaldeMex.Automation.SoMachineBasic.LanguageModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto
{
    /// <summary>
    /// Base Class for all Pto FB.
    /// </summary>
    [Serializable]
    public abstract class PtoFunctionBlockBase : FunctionBlockBase, IPtoFunctionBlock
    {
        /// <summary>
        /// Backing field for Error; it is null until BuildOutputs or the setter assigns it.
        /// </summary>
        private FbOutputElement _errorOutput;

        /// <summary>
        /// Backing field for Axis; IsConfigured reads its Value without a null check.
        /// </summary>
        private FbParameterElementBase<PtoAxis> _axis;

        /// <summary>
        /// Backing field for ErrorId; the property is XmlIgnore, so XmlSerializer leaves it out
        /// while Axis is included.
        /// </summary>
        private FbParameterElementBase<ErrorId> _errorId;

        #region Properties

        /// <summary>
        /// Returns and sets the Error Output.
        /// </summary>
        public FbOutputElement Error
        {
            get { return _errorOutput; }
            set { _errorOutput = value; }
        }

        /// <summary>
        /// Gets/sets the value of the Axis Parameter
        /// </summary>
        [Cloneable]
        public FbParameterElementBase<PtoAxis> Axis
        {
            get { return _axis; }
            set { _axis = value; }
        }

        /// <summary>
        /// Returns and sets ErrorId value.
        /// </summary>        
        [XmlIgnore]
        public FbParameterElementBase<ErrorId> ErrorId
        {

            get { return _errorId; }
            set { _errorId = value; }
        }
        #endregion

        /// <summary>
        /// Builds the Error output shared by all the derived function blocks.
        /// </summary>
        protected override void BuildOutputs()
        {
            // The name is "Error" through Enum.GetName, and the label is StringEnum's text for the
            // member. DriveFunctionBlockBase builds its Error from the same member.
            Error = new FbOutputElement(Enum.GetName(typeof(PtoFunctionBlockOutputs), PtoFunctionBlockOutputs.Error),
                                          StringEnum.GetStringValue(PtoFunctionBlockOutputs.Error));
        }

        protected override void BuildParameters()
        {
            // Axis is a read-write BYTE enumeration with PtoAxis.None, PTO0 and PTO0 as its values
            // and PtoFbParameterValidation.IsValidAxis as its validator.
            FunctionBlockParameterAttribute<PtoAxis> axisAttribute = new FunctionBlockParameterAttribute<PtoAxis>(FbParameterElementType.Enumeration, TypeClass.BYTE,
                                                                                                                                    string.Empty,
                                                                                                                                    string.Empty,
                                                                                                                                    string.Empty,
                                                                                                                                    AccessRight.ReadWrite,
                                                                                                                                    AccessRight.ReadWrite,
                                                                                                                                    true,
                                                                                                                                    PtoAxis.None,
                                                                                                                                    PtoAxis.PTO0,
                                                                                                                                    PtoAxis.PTO0,
                                                                                                                                    false,
                                                                                                                                    PtoFbParameterValidation.IsValidAxis);
            Axis = ParameterFactory.Create("Axis", axisAttribute);

            // ErrorId is read-only BYTE with NoError in all three slots. The enum is qualified
            // with Pto. because, inside this class, a bare ErrorId resolves to the property.
            FunctionBlockParameterAttribute<ErrorId> errorIdAttribute  = new FunctionBlockParameterAttribute<ErrorId>(FbParameterElementType.Enumeration, TypeClass.BYTE,
                                                                                                                                    string.Empty,
                                                                                                                                    string.Empty,
                                                                                                                                    string.Empty,
                                                                                                                                    AccessRight.Read,
                                                                                                                                    AccessRight.Read,
                                                                                                                                    true,
                                                                                                                                    Pto.ErrorId.NoError,
                                                                                                                                    Pto.ErrorId.NoError,
                                                                                                                                    Pto.ErrorId.NoError);
            ErrorId = ParameterFactory.Create("ErrorId", errorIdAttribute);
        }

        /// <summary>
        /// Return true if all inputs are valids
        /// </summary>
        public bool IsConfigured
        {
            get
            {
                List<string> validationError;
                // Starts as false; either the usage scan or the axis check below can set it to
                // true.
                bool isConfigured = false;
                // With no axis chosen, the block still counts as configured if Usages holds the
                // motion-task-step usage text for any axis number from 0 to 3, for example the
                // text formatted with 2.
                if (Axis.Value == PtoAxis.None)
                {
                    // All four numbers are checked without stopping early; a single match is
                    // enough.
                    for (int axisNumber = 0; axisNumber < 4; axisNumber++)
                    {
                        if (Usages.Contains(string.Format(LocalizationResources.MotionTaskStepUsage, axisNumber)))
                        {
                            isConfigured = true;
                        }
                    }
                }
                // The |= keeps a true found by the loop. When an axis is set, the result is its
                // validation result, with this block as owner and false as the last argument, and
                // any messages are discarded. With None, this term is false and the loop's answer
                // stands.
                isConfigured |= Axis.Value != PtoAxis.None && Axis.IsValueValid(this, Axis.Value, out validationError, false);
                return isConfigured;
            }
        }


    }
}
