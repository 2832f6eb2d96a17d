using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock;
using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.UserDefineFunctionBlock
{
    /// <summary>
    /// Defines the object representing an instance of user function block.
    /// </summary>
    [Serializable]
    public class InstanceFunctionBlock : BasePlcObject
    {
        #region Fields
        private string _instanceAddress;
        private int _instanceIndex;
        private string _templateAddress;
        private ProgramElementTypes _type;
        private UserFunctionWordObject _indexedUserFunctionObject;
        #endregion

        #region Properties

        #region Data

        /// <summary>
        /// Internal template FB break the module contract, but make available for instance FB to be included on HMI view
        /// </summary>
        public BasePlcObject InternalTemplateFunctionBlock { get; set; }

        /// <summary>
        /// Every setter raises a change only when the value differs, so loading equal values does
        /// not mark the object as changed.
        /// </summary>
        public string InstanceAddress
        {
            get { return _instanceAddress; }
            set
            {
                if (_instanceAddress != value)
                {
                    _instanceAddress = value;
                    RaisePropertyChanged("InstanceAddress", true, true);
                }
            }
        }

        public int InstanceIndex
        {
            get { return _instanceIndex; }
            set
            {
                if (_instanceIndex != value)
                {
                    _instanceIndex = value;
                    RaisePropertyChanged("InstanceIndex", true, true);
                }
            }
        }

        public string TemplateAddress
        {
            get { return _templateAddress; }
            set
            {
                if (_templateAddress != value)
                {
                    _templateAddress = value;
                    RaisePropertyChanged("TemplateAddress", true, true);
                }
            }
        }

        public ProgramElementTypes Type
        {
            get { return _type; }
            set
            {
                if (_type != value)
                {
                    _type = value;
                    RaisePropertyChanged("Type", true, true);
                }
            }
        }

        public UserFunctionWordObject IndexedUserFunctionObject
        {
            get { return _indexedUserFunctionObject; }
            set
            {
                if (_indexedUserFunctionObject != value)
                {
                    _indexedUserFunctionObject = value;
                    RaisePropertyChanged("IndexedUserFunctionObject", true, true);
                }
            }
        }
        #endregion
        #endregion

        #region CTORS

        /// <summary>
        /// Fields keep their type defaults here: index 0, not the -1 used when built from a
        /// template.
        /// </summary>
        public InstanceFunctionBlock()
        {
        }

        /// <param name="templateFunctionBlock"></param>
        public InstanceFunctionBlock(TemplateFunctionBlock templateFunctionBlock)
        {
            // A new instance has no address and index -1 until it is placed.
            // ComputeInternalAddress fills the indexed object later.
            _instanceAddress = null;
            _instanceIndex = -1;
            // Template address and type are copied as values. The internal function block is
            // shared by reference.
            _templateAddress = templateFunctionBlock.TemplateAddress;
            _type = templateFunctionBlock.Type;
            // Set internal PLC template object to be able to retrieve its information
            // It is used for instance FB to duplicate Inputs and Outputs on HMI view
            InternalTemplateFunctionBlock = templateFunctionBlock.InternalFunctionBlock;

            // Only the type of the template's indexed object is carried over; index and addresses
            // start fresh. It throws if the template's IndexedUserFunctionObject is null.
            _indexedUserFunctionObject = new UserFunctionWordObject { Type = templateFunctionBlock.IndexedUserFunctionObject.Type };
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="toClone">InstanceFunctionBlock</param>
        public InstanceFunctionBlock(InstanceFunctionBlock toClone)
            : base(toClone)
        {
            // Setters raise change notifications while cloning. The indexed object is cloned so
            // the copy can get its own address; the internal template block stays shared.
            InstanceAddress = toClone.InstanceAddress;
            InstanceIndex = toClone.InstanceIndex;
            TemplateAddress = toClone.TemplateAddress;
            Type = toClone.Type;
            // This cast throws if Clone returns another type, and it fails when the source has no
            // indexed object.
            IndexedUserFunctionObject = (UserFunctionWordObject)toClone.IndexedUserFunctionObject.Clone();
            InternalTemplateFunctionBlock = toClone.InternalTemplateFunctionBlock;
        }
        #endregion
        #region Copy

        /// <summary>
        /// Copy InstanceFunctionBlock
        /// </summary>
        /// <returns>InstanceFunctionBlock</returns>
        public override object Clone()
        {
            return new InstanceFunctionBlock(this);
        }

        #endregion

        #region Load

        /// <summary>
        /// Load InstanceFunctionBlock.
        /// </summary>
        /// <param name="source">BaseEntity</param>
        public override void Load(BaseEntity source)
        {
            // A source of any other type is ignored silently, and nothing is loaded.
            InstanceFunctionBlock sourceInstanceFunctionBlock =
                source as InstanceFunctionBlock;
            if (sourceInstanceFunctionBlock == null)
            {
                return;
            }
            base.Load(sourceInstanceFunctionBlock);
            InstanceAddress = sourceInstanceFunctionBlock.InstanceAddress;
            InstanceIndex = sourceInstanceFunctionBlock.InstanceIndex;
            TemplateAddress = sourceInstanceFunctionBlock.TemplateAddress;
            Type = sourceInstanceFunctionBlock.Type;
            // Unlike the copy constructor, Load shares the source's indexed object instead of
            // cloning it, so later address changes show up in both.
            IndexedUserFunctionObject = sourceInstanceFunctionBlock.IndexedUserFunctionObject;
            InternalTemplateFunctionBlock = sourceInstanceFunctionBlock.InternalTemplateFunctionBlock;
        }

        #endregion

        #region MachineConfiguration

        /// <summary>
        /// SetProperties for the IsConfigurationByDefault MachineConfiguration method.
        /// </summary>
        public override bool IsConfigurationByDefault()
        {
            return true;
        }

        #endregion

        #region ConfigurationHistory

        /// <summary>
        /// SetProperties for
        /// the IsDeepDirty from the ConfigurationHistory object.
        /// </summary>
        /// <returns></returns>
        public override bool IsDeepDirty()
        {
            // This object has no tracked children, so deep dirty state is just its own flag.
            return Dirty;
        }

        /// <summary>
        /// SetProperties for
        /// the IsLocalDeepDirty from the ConfigurationHistory object.
        /// </summary>
        public override bool IsLocalDeepDirty()
        {
            return LocalDirty;
        }

        /// <summary>
        /// SetProperties for
        /// the RestoreFromMetaDatas from the ConfigurationHistory object.
        /// </summary>
        /// <param name="metadatas"></param>
        public override void RestoreFromMetadatas(BasePlcObject metadatas)
        {
            // The metadata is restored through Load, so metadata of a different type changes
            // nothing.
            Load(metadatas);
        }

        /// <summary>
        /// SetProperties for
        /// the SetDeepClean from the ConfigurationHistory object.
        /// </summary>
        public override void SetDeepClean()
        {
            SetClean();
        }

        /// <summary>
        /// SetProperties for
        /// the SetLocalDeepClean from the ConfigurationHistory object.
        /// </summary>
        public override void SetLocalDeepClean()
        {
            SetLocalClean();
        }

        #endregion  

        /// <param name="UdfbPouIndex"></param>
        /// <param name="outputIndex"></param>
        public void ComputeInternalAddress(int UdfbPouIndex, int outputIndex)
        {
            // Index, displayed address and address all come from the same outputIndex, so they
            // stay consistent; the type must be set first, as the constructor does.
            IndexedUserFunctionObject.Index = outputIndex;
            IndexedUserFunctionObject.DisplayedAddress = UserFunctionObject.GetDisplayedAddress(IndexedUserFunctionObject.Type, outputIndex);
            IndexedUserFunctionObject.Address = UserFunctionObject.GetUdfAddress(UdfbPouIndex, IndexedUserFunctionObject.Type, IndexedUserFunctionObject.CompiledType, outputIndex);
        }
    }
}
