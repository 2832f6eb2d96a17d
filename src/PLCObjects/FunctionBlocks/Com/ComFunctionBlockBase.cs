using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums;
using JaldeMex.Automation.SoMachineBasic.LanguageModel;
using JaldeMex.Automation.SoMachineBasic.Entities;
using System.Xml.Serialization;
using System;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Validation;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com.Validation;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using PlcObjects = JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.PlcObjects;
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com
{
    /// <summary>
    /// Constant parameters concerning COM function blocks (WriteVar &amp; WriteReadVar)
    /// </summary>
    [Serializable]
    public abstract class ComFunctionBlockBase : FunctionBlockBase, IComFunctionBlock, IMemoryObjectsConsumer
    {
        #region Private Members

        /// <summary>
        /// Each element below stays null until the matching Build method runs, so the properties
        /// can return null on a block whose build has not yet happened.
        /// </summary>
        private FbInputElement _executeInput;
        private FbInputElement _abortInput;
        private FbOutputElement _doneOutput;
        private FbOutputElement _busyOutput;
        private FbOutputElement _abortedOutput;
        private FbOutputElement _errorOutput;
        private FbParameterElementBase<FBComLinkParameterEnums> _link;
        private FbParameterElementBase<int> _remoteDeviceId;
        private FbParameterElementBase<int> _timeout;
        private FbParameterElementBase<int> _commError;
        private FbParameterElementBase<int> _operError;
        /// <summary>
        /// Holds the memory objects whose usage this block last registered, so the same objects can
        /// be released later even if the parameters have changed since.
        /// </summary>
        private List<IConsumedMemoryObjectDescription> _usedMemoryObjects = new List<IConsumedMemoryObjectDescription>();

        #endregion Private Members

        #region Constructor method

        /// <summary>
        /// Creates a new <see cref="ComFunctionBlockBase"/> instance.
        /// </summary>
        protected ComFunctionBlockBase()
        {
        }

        #endregion Constructor method

        #region public Methods

        /// <summary>
        /// Updates the memory objects usage.
        /// </summary>
        /// <param name="plcObjects">The PLC objects.</param>
        /// <returns></returns>
        public abstract IConsumedMemoryObjectDescription[] UpdateMemoryObjectsUsage(PlcObjects plcObjects);

        /// <summary>
        /// Updates the memory objects usage with the PLC objects of the current context.
        /// </summary>
        /// <returns></returns>
        public IConsumedMemoryObjectDescription[] UpdateMemoryObjectsUsage()
        {
            // Uses the PLC objects of the shared current context, so this overload is only
            // meaningful once that context holds the project's objects.
            return UpdateMemoryObjectsUsage(SoMachineBasicContext.Instance.PlcObjects);
        }

        /// <summary>
        /// Removes the usage of every memory object used by this block.
        /// </summary>
        public void CleanMemoryObjectsUsage()
        {
            // Usage is removed through the stored list rather than by recomputing the address
            // range, because the parameters may have changed since usage was added. Calling this
            // twice is harmless, as the list is cleared afterwards.
            _usedMemoryObjects.ForEach(item => item.MemoryObject.RemoveUsage(Address));
            _usedMemoryObjects.Clear();
        }

        #endregion public Methods

        #region Public properties

        /// <summary>
        /// Gets or sets the memory objects used by this block.
        /// </summary>
        [XmlIgnore]
        public IConsumedMemoryObjectDescription[] UsedMemoryObjects
        {
            // Returns a copy, so callers cannot add to or remove from the tracked list.
            get { return _usedMemoryObjects.ToArray(); }
            // A null value is stored as an empty list, so CleanMemoryObjectsUsage can always
            // iterate without a null check.
            protected set { _usedMemoryObjects = value != null ? value.ToList() : new List<IConsumedMemoryObjectDescription>(); }
        }

        /// <summary>
        /// Gets or sets execute.
        /// </summary>
        public FbInputElement Execute
        {
            get { return _executeInput; }
            set { _executeInput = value; }
        }

        /// <summary>
        /// Gets or sets the abort.
        /// </summary>
        /// <value>The abort.</value>
        public FbInputElement Abort
        {
            get { return _abortInput; }
            set { _abortInput = value; }
        }
        /// <summary>
        /// Gets or sets the done.
        /// </summary>
        /// <value>The done.</value>
        public FbOutputElement Done
        {
            get { return _doneOutput; }
            set { _doneOutput = value; }
        }
        /// <summary>
        /// Gets or sets the busy.
        /// </summary>
        /// <value>The busy.</value>
        public FbOutputElement Busy
        {
            get { return _busyOutput; }
            set { _busyOutput = value; }
        }
        /// <summary>
        /// Gets or sets the aborted.
        /// </summary>
        /// <value>The aborted.</value>
        public FbOutputElement Aborted
        {
            get { return _abortedOutput; }
            set { _abortedOutput = value; }
        }
        /// <summary>
        /// Gets or sets the error.
        /// </summary>
        /// <value>The error.</value>
        public FbOutputElement Error
        {
            get { return _errorOutput; }
            set { _errorOutput = value; }
        }
        /// <summary>
        /// communication type with type FBComLinkParameterEnums
        /// </summary>
        public FbParameterElementBase<FBComLinkParameterEnums> Link
        {
            get { return _link; }
            set { _link = value; }
        }

        /// <summary>
        /// RemoteDeviceId data with type UINT 
        /// </summary>
        public FbParameterElementBase<int> RemoteDeviceId
        {
            get { return _remoteDeviceId; }
            set { _remoteDeviceId = value; }
        }

        /// <summary>
        /// Timeout data with type UINT
        /// </summary>
        public FbParameterElementBase<int> Timeout
        {
            get { return _timeout; }
            set { _timeout = value; }
        }

        /// <summary>
        /// CommErr Details, is only visible for debugging in case of COM error with type UINT
        /// </summary>
        public FbParameterElementBase<int> CommError
        {
            get { return _commError; }
            set { _commError = value; }
        }

        /// <summary>
        /// Error Details, is only visible for debugging in case of operand error with type BYTE
        /// </summary>
        public FbParameterElementBase<int> OperError
        {
            get { return _operError; }
            set { _operError = value; }
        }

        #endregion Public properties

        #region Protected Methods

        /// <summary>
        /// Builds the inputs.
        /// </summary>
        protected override void BuildInputs()
        {
            // Each input is named by its enum member name and labelled by its string value.
            // Execute is created with true as the third argument and Abort with false.
            Execute = new FbInputElement(Enum.GetName(typeof(ComFunctionBlockInputs), ComFunctionBlockInputs.EX),
                                         ComFunctionBlockInputs.EX.GetStringValue(), true);
            Abort = new FbInputElement(Enum.GetName(typeof(ComFunctionBlockInputs), ComFunctionBlockInputs.AB),
                                       ComFunctionBlockInputs.AB.GetStringValue(), false);
        }

        /// <summary>
        /// Builds the outputs.
        /// </summary>
        protected override void BuildOutputs()
        {
            // All four outputs follow the same pattern: the enum member name is the identifier and
            // its string value is the label.
            Done = new FbOutputElement(Enum.GetName(typeof(ComFunctionBlockOutputs), ComFunctionBlockOutputs.Done),
                                       ComFunctionBlockOutputs.Done.GetStringValue());
            Busy = new FbOutputElement(Enum.GetName(typeof(ComFunctionBlockOutputs), ComFunctionBlockOutputs.Busy),
                                       ComFunctionBlockOutputs.Busy.GetStringValue());
            Aborted = new FbOutputElement(Enum.GetName(typeof(ComFunctionBlockOutputs), ComFunctionBlockOutputs.Aborted),
                                          ComFunctionBlockOutputs.Aborted.GetStringValue());
            Error = new FbOutputElement(Enum.GetName(typeof(ComFunctionBlockOutputs), ComFunctionBlockOutputs.Error),
                                        ComFunctionBlockOutputs.Error.GetStringValue());
        }

        /// <summary>
        /// Builds the parameters.
        /// </summary>
        protected override void BuildParameters()
        {
            // Link defaults to SerialLine1. Its minimum and maximum are left at the enum default,
            // so the allowed values depend on the IsValidLink contextual check.
            var linkAttribute = new FunctionBlockParameterAttribute<FBComLinkParameterEnums>(FbParameterElementType.Enumeration, TypeClass.UINT, "", "", "",
                AccessRight.ReadWrite, AccessRight.ReadWrite, true, FBComLinkParameterEnums.SerialLine1, default(FBComLinkParameterEnums), default(FBComLinkParameterEnums), false,
                new FbParameterContextualValidationDelegate(ComFbParameterValidation.IsValidLink));
            Link = ParameterFactory.Create<FBComLinkParameterEnums>("Link", linkAttribute);

            // RemoteDeviceId defaults to 1 and is bounded to 1..247 here. Derived blocks may
            // rebuild it with other bounds.
            var remoteDeviceIdAttribute = new FunctionBlockParameterAttribute<int>(FbParameterElementType.Range, TypeClass.UINT, "Id", "", "",
                AccessRight.ReadWrite, AccessRight.ReadWrite, true, 1, 1, 247, false,
                new FbParameterContextualValidationDelegate(ComFbParameterValidation.IsValidComId));
            RemoteDeviceId = ParameterFactory.Create<int>("RemoteDeviceId", remoteDeviceIdAttribute);

            // Timeout defaults to 100 within 0..255 and has no contextual validator.
            var timeoutAttribute = new FunctionBlockParameterAttribute<int>(FbParameterElementType.Range, TypeClass.UINT, "", "", "",
                AccessRight.ReadWrite, AccessRight.ReadWrite, true, 100, 0, 255, false, null);
            Timeout = ParameterFactory.Create<int>("Timeout", timeoutAttribute);

            // CommError and OperError are read-only in both access rights and start at 0.
            // CommError is bounded to 0..255 and OperError to 0..15.
            var commErrorAttribute = new FunctionBlockParameterAttribute<int>(FbParameterElementType.Range, TypeClass.UINT, "", "", "",
                AccessRight.Read, AccessRight.Read, true, 0, 0, 255, false, null);
            CommError = ParameterFactory.Create<int>("CommError", commErrorAttribute);

            var operErrorAttribute = new FunctionBlockParameterAttribute<int>(FbParameterElementType.Range, TypeClass.BYTE, "", "", "",
                AccessRight.Read, AccessRight.Read, true, 0, 0, 15, false, null);
            OperError = ParameterFactory.Create<int>("OperError", operErrorAttribute);
        }

        /// <summary>
        /// Called when property changed.
        /// </summary>
        /// <param name="e">The e.</param>
        protected override void OnPropertyChanged(global::System.ComponentModel.PropertyChangedEventArgs e)
        {
            // When the block is switched on or off, its registered usage is released first and
            // then recomputed. Reversing the order would drop the freshly added usage. Skipping
            // the clean step would leave stale usage on words the block no longer covers.
            if(e.PropertyName == "Used")
            {
                CleanMemoryObjectsUsage();
                UpdateMemoryObjectsUsage();
            }
            // The base notification is raised after usage is refreshed, so listeners see updated
            // usage.
            base.OnPropertyChanged(e);
        }

        #endregion Protected Methods
    }
}
