/*
 * Defines the shared shape of the drive motion function blocks: an Error output, an Axis
 * parameter, an ErrorId parameter and a configuration check on the axis. Derived blocks pass their
 * type id, address id and program element type through the protected constructor. They extend
 * BuildOutputs and BuildParameters, calling the base versions first so that these shared members
 * exist before their own. IsConfigured reads Axis, so it needs BuildParameters to have created it
 * first. Axis is declared with DriveFbParameterValidation.IsValidAxis passed in its attribute.
 */
using System;
using System.Collections.Generic;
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
    /// Base Class for all Drive FB.
    /// </summary>
    [Serializable]
    public abstract class DriveFunctionBlockBase : FunctionBlockBase, IDriveFunctionBlock
    {
        /// <summary>
        /// Backing field for Error; it is null until BuildOutputs or the public setter assigns it.
        /// </summary>
        private FbOutputElement _errorOutput;

        /// <summary>
        /// Backing field for Axis; IsConfigured dereferences it without a null check, so it must be
        /// built before that property is read.
        /// </summary>
        private FbParameterElementBase<DriveAxis> _axis;

        /// <summary>
        /// Backing field for ErrorId, a read-only parameter that BuildParameters creates with
        /// NoError in all three value slots.
        /// </summary>
        private FbParameterElementBase<DriveErrorId> _errorId;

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
        public FbParameterElementBase<DriveAxis> Axis
        {
            get { return _axis; }
            set { _axis = value; }
        }

        /// <summary>
        /// Returns and sets ErrorId value.
        /// </summary>        
        [XmlIgnore]
        public FbParameterElementBase<DriveErrorId> ErrorId
        {

            // Because the property is marked XmlIgnore, XmlSerializer leaves ErrorId out, while
            // Axis, being public and not ignored, is included.
            get { return _errorId; }
            set { _errorId = value; }
        }
        #endregion

        #region Construtors

        /// <summary>
        /// Creates a new instance of the DriveFunctionBlockBase
        /// </summary>
        /// <param name="typeId">The type/class/name of the function block</param>
        /// <param name="addressId">The address/identifier of the FB in the IEC61131 (e.g. IF1)</param>
        /// <param name="elementType">The type of the program element this FB belong to.<see cref="ProgramElementTypes"/></param>
        protected DriveFunctionBlockBase(string typeId, string addressId, ProgramElementTypes elementType)
        {
            // Sets the FunctionBlockBase identity fields that each derived block fixes through its
            // own constants; for example, McJogAtv passes "McJogAtv", "MC_JOG_ATV" and
            // ProgramElementTypes.McJogAtv.
            FbTypeId = typeId;
            AddressId = addressId;
            ProgramElementType = elementType;
        }
        #endregion

        /// <summary>
        /// Builds the Error output shared by all the derived function blocks.
        /// </summary>
        protected override void BuildOutputs()
        {
            // The first argument is the member's name from Enum.GetName and the second is the text
            // StringEnum reads from the member. Both come from PtoFunctionBlockOutputs.Error, the
            // same source PtoFunctionBlockBase uses. Overrides must call this method first, or
            // Error stays unset.
            Error = new FbOutputElement(Enum.GetName(typeof(PtoFunctionBlockOutputs), PtoFunctionBlockOutputs.Error),
                                          StringEnum.GetStringValue(PtoFunctionBlockOutputs.Error));
        }

        /// <summary>
        /// Creates the two parameters shared by every drive block; overrides call this method
        /// before adding their own, so Axis and ErrorId already exist.
        /// </summary>
        protected override void BuildParameters()
        {
            // Axis is a read-write enumeration stored as BYTE. It is given DriveAxis.None, DRV0
            // and DRV0 as its three values and DriveFbParameterValidation.IsValidAxis as its
            // validator.
            FunctionBlockParameterAttribute<DriveAxis> axisAttribute = new FunctionBlockParameterAttribute<DriveAxis>(FbParameterElementType.Enumeration, TypeClass.BYTE,
                                                                                                                                    string.Empty,
                                                                                                                                    string.Empty,
                                                                                                                                    string.Empty,
                                                                                                                                    AccessRight.ReadWrite,
                                                                                                                                    AccessRight.ReadWrite,
                                                                                                                                    true,
                                                                                                                                    DriveAxis.None,
                                                                                                                                    DriveAxis.DRV0,
                                                                                                                                    DriveAxis.DRV0,
                                                                                                                                    false,
                                                                                                                                    DriveFbParameterValidation.IsValidAxis);
            Axis = ParameterFactory.Create("Axis", axisAttribute);

            // ErrorId is read-only and BYTE-typed, with NoError passed for all three values and no
            // validator.
            FunctionBlockParameterAttribute<DriveErrorId> errorIdAttribute  = new FunctionBlockParameterAttribute<DriveErrorId>(FbParameterElementType.Enumeration, TypeClass.BYTE,
                                                                                                                                    string.Empty,
                                                                                                                                    string.Empty,
                                                                                                                                    string.Empty,
                                                                                                                                    AccessRight.Read,
                                                                                                                                    AccessRight.Read,
                                                                                                                                    true,
                                                                                                                                    DriveErrorId.NoError,
                                                                                                                                    DriveErrorId.NoError,
                                                                                                                                    DriveErrorId.NoError);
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
                // Short-circuit order matters here: with DriveAxis.None the result is false at
                // once and IsValueValid never runs. Otherwise the value is validated with this
                // block as owner and false as the last argument. The error list is discarded, so
                // for DRV0 the result is just that validation's boolean.
                bool isConfigured = Axis.Value != DriveAxis.None 
                                    && Axis.IsValueValid(this, Axis.Value, out validationError, false);
                return isConfigured;
            }
        }        
    }
}
