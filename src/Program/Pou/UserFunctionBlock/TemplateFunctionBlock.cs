/*
 * Describes a templated function block by the names of its inputs, outputs and WORD/DWORD
 * extension parameters, two address strings, a word object for its indexed address, and a concrete
 * internal block chosen by its element type. Setting Type builds a new default internal block of
 * the matching class. The copy paths therefore set Type first and then overwrite that block with a
 * clone of the source's. The copy constructor and Load both give the copy its own collections,
 * word object and internal block. ComputeInternalAddress fills the word object's index and
 * addresses, and the ICopyableFunctionBlock members expose the pin names prefixed with the block's
 * Address.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Drive;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock
{
    /// <summary>
    /// Implements the TemplateFunctionBlock entities
    /// </summary>
    [Serializable]
    public class TemplateFunctionBlock : BasePlcObject, IOtherFunctionBlock, ICopyableFunctionBlock
    {
        #region Attributes
        private string _rootAddress;
        private string _templateAddress;
        private ProgramElementTypes _type;
        /// <summary>
        /// Load sets this to null when the source's is null, and ComputeInternalAddress
        /// dereferences it without a check.
        /// </summary>
        private UserFunctionWordObject _indexedUserFunctionObject;
        private ObservableCollection<string> _inputs;
        private ObservableCollection<string> _outputs;
        private ObservableCollection<String> _extensionsWord;
        private ObservableCollection<String> _extensionsDoubleWord;
        #endregion

        #region Properties

        public string RootAddress
        {
            get
            {
                return _rootAddress;
            }
            set
            {
                // Strings compare by value here, so assigning equal text raises no notification.
                if (_rootAddress != value)
                {
                    _rootAddress = value;
                    RaisePropertyChanged("RootAddress", true, true);
                }
            }
        }

        public string TemplateAddress
        {
            get
            {
                return _templateAddress;
            }
            set
            {
                if (_templateAddress != value)
                {
                    _templateAddress = value;
                    RaisePropertyChanged("TemplateAddress", true, true);
                }
            }
        }

        /// <summary>
        /// Changes to this property are not raised through RaisePropertyChanged. It gets a new
        /// default instance each time Type changes to another supported value, which drops whatever
        /// settings the previous block held.
        /// </summary>
        public BasePlcObject InternalFunctionBlock
        {
            get;set;
        }

        public ProgramElementTypes Type
        {
            get
            {
                return _type;
            }
            set
            {
                // Assigning the current type again runs nothing, so the existing internal block
                // and its settings survive. A new object starts with _type at the enum's default
                // value, so assigning that value to a fresh object leaves InternalFunctionBlock
                // null.
                if (_type != value)
                {
                    _type = value;
                    RaisePropertyChanged("Type", true, true);

                    // force internal functionblock
                    switch (_type)
                    {
                        // Each supported type maps to a newly constructed block of the matching
                        // class, carrying that class's default settings.
                        case ProgramElementTypes.Timer:
                            InternalFunctionBlock = new TimerTM();
                            break;
                        case ProgramElementTypes.Counter:
                            InternalFunctionBlock = new Counter();
                            break;
                        case  ProgramElementTypes.ReadVarBasic:
                            InternalFunctionBlock = new ReadVarBasic();
                            break;
                        case ProgramElementTypes.WriteVarBasic:
                            InternalFunctionBlock = new WriteVarBasic();
                            break;
                        case ProgramElementTypes.WriteReadVarBasic:
                            InternalFunctionBlock = new WriteReadVarBasic();
                            break;
                        case ProgramElementTypes.SendRecvMsgBasic:
                            InternalFunctionBlock = new SendRecvMsgBasic();
                            break;
                        case ProgramElementTypes.McPowerPto:
                            InternalFunctionBlock = new McPowerPto();
                            break;
                        case ProgramElementTypes.McMoveVelocityPto:
                            InternalFunctionBlock = new McMoveVelocityPto();
                            break;
                        case ProgramElementTypes.McMoveRelativePto:
                            InternalFunctionBlock = new McMoveRelativePto();
                            break;
                        case ProgramElementTypes.McMoveAbsolutePto:
                            InternalFunctionBlock = new McMoveAbsolutePto();
                            break;
                        case ProgramElementTypes.McHomePto:
                            InternalFunctionBlock = new McHomePto();
                            break;
                        case ProgramElementTypes.McSetPositionPto:
                            InternalFunctionBlock = new McSetPositionPto();
                            break;
                        case ProgramElementTypes.McStopPto:
                            InternalFunctionBlock = new McStopPto();
                            break;
                        case ProgramElementTypes.McHaltPto:
                            InternalFunctionBlock = new McHaltPto();
                            break;
                        case ProgramElementTypes.McReadActualVelocityPto:
                            InternalFunctionBlock = new McReadActualVelocityPto();
                            break;
                        case ProgramElementTypes.McReadActualPositionPto:
                            InternalFunctionBlock = new McReadActualPositionPto();
                            break;
                        case ProgramElementTypes.McReadStsPto:
                            InternalFunctionBlock = new McReadStsPto();
                            break;
                        case ProgramElementTypes.McReadMotionStatePto:
                            InternalFunctionBlock = new McReadMotionStatePto();
                            break;
                        case ProgramElementTypes.McReadAxisErrorPto:
                            InternalFunctionBlock = new McReadAxisErrorPto();
                            break;
                        case ProgramElementTypes.McResetPto:
                            InternalFunctionBlock = new McResetPto();
                            break;
                        case ProgramElementTypes.McTouchProbePto:
                            InternalFunctionBlock = new McTouchProbePto();
                            break;
                        case ProgramElementTypes.McAbortTriggerPto:
                            InternalFunctionBlock = new McAbortTriggerPto();
                            break;
                        case ProgramElementTypes.McReadParameterPto:
                            InternalFunctionBlock = new McReadParameterPto();
                            break;
                        case ProgramElementTypes.McWriteParameterPto:
                            InternalFunctionBlock = new McWriteParameterPto();
                            break;
                        case ProgramElementTypes.McPowerAtv:
                            InternalFunctionBlock = new McPowerAtv();
                            break;
                        case ProgramElementTypes.McJogAtv:
                            InternalFunctionBlock = new McJogAtv();
                            break;
                        case ProgramElementTypes.McMoveVelAtv:
                            InternalFunctionBlock = new McMoveVelocityAtv();
                            break;
                        case ProgramElementTypes.McStopAtv:
                            InternalFunctionBlock = new McStopAtv();
                            break;
                        case ProgramElementTypes.McReadStatusAtv:
                            InternalFunctionBlock = new McReadStatusAtv();
                            break;
                        case ProgramElementTypes.McReadMotionStateAtv:
                            InternalFunctionBlock = new McReadMotionStateAtv();
                            break;
                        case ProgramElementTypes.McResetAtv:
                            InternalFunctionBlock = new McResetAtv();
                            break;
                        default:
                            // Any type not listed throws. By then _type already holds the new
                            // value and its change has been raised, while InternalFunctionBlock
                            // still holds the previous block.
                            throw new Exception("Unsupported ProgramElementTypes");
                    }
                }
            }
        }

        public UserFunctionWordObject IndexedUserFunctionObject
        {
            get
            {
                return _indexedUserFunctionObject;
            }
            set
            {
                if (_indexedUserFunctionObject != value)
                {
                    _indexedUserFunctionObject = value;
                    RaisePropertyChanged("IndexedUserFunctionObject", true, true);
                }
            }
        }

        /// <summary>
        /// The list of IndexedFunctionBlock Inputs
        /// </summary>
        public ObservableCollection<string> Inputs
        {
            get
            {
                return _inputs;
            }
            set
            {
                // Collections compare by reference here. Assigning a new collection with identical
                // contents still raises a change, while adding or removing names in the current
                // collection raises nothing through this setter.
                if (_inputs != value)
                {
                    _inputs = value;
                    RaisePropertyChanged("Inputs", true, true);
                }
            }
        }

        /// <summary>
        /// The list of IndexedFunctionBlock Outputs
        /// </summary>
        public ObservableCollection<string> Outputs
        {
            get
            {
                return _outputs;
            }
            set
            {
                if (_outputs != value)
                {
                    _outputs = value;
                    RaisePropertyChanged("Outputs", true, true);
                }
            }
        }

        /// <summary>
        /// The WORD extension parameters of the IndexedFunctionBlock
        /// </summary>
        public ObservableCollection<string> ExtensionsWord
        {
            get
            {
                return _extensionsWord;
            }
            set
            {
                if (_extensionsWord != value)
                {
                    _extensionsWord = value;
                    RaisePropertyChanged("ExtensionsWord", true, true);
                }
            }
        }

        /// <summary>
        /// The DWORD extension parameters of the IndexedFunctionBlock
        /// </summary>
        public ObservableCollection<string> ExtensionsDoubleWord
        {
            get
            {
                return _extensionsDoubleWord;
            }
            set
            {
                if (_extensionsDoubleWord != value)
                {
                    _extensionsDoubleWord = value;
                    RaisePropertyChanged("ExtensionsDoubleWord", true, true);
                }
            }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Empty Constructor required for serialization
        /// </summary>
        public TemplateFunctionBlock()
        {
            // Starts with empty pin lists and a fresh word object. Type and the address strings
            // stay unset, and InternalFunctionBlock stays null until Type is assigned a supported
            // value.
            Inputs = new ObservableCollection<string>();
            Outputs = new ObservableCollection<string>();
            ExtensionsWord = new ObservableCollection<string>();
            ExtensionsDoubleWord = new ObservableCollection<string>();
            IndexedUserFunctionObject = new UserFunctionWordObject();
        }

        public TemplateFunctionBlock(TemplateFunctionBlock toClone)
            : base(toClone)
        {
            // New collections are seeded with the source's entries, so adding or removing names on
            // one template does not change the other.
            Inputs = new ObservableCollection<string>(toClone.Inputs);
            Outputs = new ObservableCollection<string>(toClone.Outputs);
            ExtensionsWord = new ObservableCollection<string>(toClone.ExtensionsWord);
            ExtensionsDoubleWord = new ObservableCollection<string>(toClone.ExtensionsDoubleWord);
            // Address strings are copied directly; strings are immutable, so sharing them between
            // the two objects is harmless.
            RootAddress = toClone.RootAddress;
            TemplateAddress = toClone.TemplateAddress;
            // Setting Type here runs the setter's switch and builds a fresh internal block, but
            // the next line but one overwrites it with a copy of the source's block. The reordering
            // matters: moving the InternalFunctionBlock assignment above this line would lose the
            // copied instance.
            Type = toClone.Type;
            // No null check is made here, so the source must have a non-null
            // IndexedUserFunctionObject or this line throws.
            IndexedUserFunctionObject = (UserFunctionWordObject) toClone.IndexedUserFunctionObject.Clone();
            // The internal block is cloned from the source, so changes to it through either
            // template do not show in the other.
            InternalFunctionBlock = toClone.InternalFunctionBlock == null ? null : (BasePlcObject) toClone.InternalFunctionBlock.Clone();
        }
        #endregion

        #region Functions

        public override object Clone()
        {
            // Goes through the copy constructor, so the clone gets separate collections, a
            // separate word object and a separate internal block.
            return new TemplateFunctionBlock(this);
        }

        public override bool IsConfigurationByDefault()
        {
            // Always reports true, whatever the pins, addresses or type hold.
            return true;
        }

        public override bool IsDeepDirty()
        {
            // Only this object's own flag is reported. Changes inside InternalFunctionBlock or
            // IndexedUserFunctionObject are not looked at.
            return Dirty;
        }

        public override bool IsLocalDeepDirty()
        {
            // Same narrow scope as IsDeepDirty, using the local flag.
            return LocalDirty;
        }

        public override void Load(BaseEntity source)
        {
            var instance = source as TemplateFunctionBlock;
            // A null source or one of any other type leaves this object unchanged. This also holds
            // when Load is reached through RestoreFromMetadatas or LoadConfiguration.
            if (instance == null) return;
            base.Load(instance);
            // Like the copy constructor, Load copies the source's collections,
            // IndexedUserFunctionObject and internal block. Later edits to either object do not
            // show in the other.
            Inputs = new ObservableCollection<string>(instance.Inputs);
            Outputs = new ObservableCollection<string>(instance.Outputs);
            ExtensionsWord = new ObservableCollection<string>(instance.ExtensionsWord);
            ExtensionsDoubleWord = new ObservableCollection<string>(instance.ExtensionsDoubleWord);
            TemplateAddress = instance.TemplateAddress;
            RootAddress = instance.RootAddress;
            // The setter may build a new internal block here, but it is replaced right after by
            // a copy of the source's block.
            Type = instance.Type;
            // A null word object in the source stays null here, unlike the copy constructor, which
            // requires it to be present.
            IndexedUserFunctionObject = instance.IndexedUserFunctionObject == null ? null : (UserFunctionWordObject) instance.IndexedUserFunctionObject.Clone();
            InternalFunctionBlock = instance.InternalFunctionBlock == null ? null : (BasePlcObject) instance.InternalFunctionBlock.Clone();
        }
        
        public override void RestoreFromMetadatas(BasePlcObject metadatas)
        {
            // Metadatas that are not a TemplateFunctionBlock are ignored by Load.
            Load(metadatas);
        }

        public override void SetDeepClean()
        {
            // Clears only this object's flag, matching the scope of IsDeepDirty.
            SetClean();
        }

        public override void SetLocalDeepClean()
        {
            SetLocalClean();
        }

        public static TemplateFunctionBlock BuildTemplateFunctionBlock(IEnumerable<string> inputs,
            IEnumerable<string> outputs, IEnumerable<string> extensionsWord, IEnumerable<string> extensionsDoubleWord)
        {
            // The parameterless constructor's empty collections are replaced by copies of the
            // arguments, so later changes to the caller's sequences do not show here. A null
            // argument makes the ObservableCollection constructor throw ArgumentNullException.
            // Type is not set, so InternalFunctionBlock stays null.
            return new TemplateFunctionBlock()
            {
                Inputs = new ObservableCollection<string>(inputs),
                Outputs = new ObservableCollection<string>(outputs),
                ExtensionsWord = new ObservableCollection<string>(extensionsWord),
                ExtensionsDoubleWord = new ObservableCollection<string>(extensionsDoubleWord)
            };
        }

        public void ComputeInternalAddress(int UdfbPouIndex, int outputIndex)
        {
            // Index, DisplayedAddress and Address are all derived from the same outputIndex
            // argument plus the word object's own Type and CompiledType, so those must be set
            // before calling. A second call with other indexes overwrites all three.
            // IndexedUserFunctionObject must not be null, which it can be after Load from a source
            // whose object was null.
            IndexedUserFunctionObject.Index = outputIndex;
            IndexedUserFunctionObject.DisplayedAddress = UserFunctionObject.GetDisplayedAddress(IndexedUserFunctionObject.Type, outputIndex);            
            IndexedUserFunctionObject.Address = UserFunctionObject.GetUdfAddress(UdfbPouIndex, IndexedUserFunctionObject.Type, IndexedUserFunctionObject.CompiledType, outputIndex);
        }
        #endregion

        public void LoadConfiguration(BasePlcObject functionBlock)
        {
            // Same as Load: only a TemplateFunctionBlock argument is copied in, and anything else
            // is ignored.
            Load(functionBlock);
        }

        #region ICopyableFunctionBlock
        public ProgramElementTypes FunctionBlockType
        {
            // Fixed value, independent of Type and of the internal block's class.
            get { return ProgramElementTypes.IndexedFunctionBlock; }
        }

        public IEnumerable<string> GetFunctionBlockInputs
        {
            // Each input name is prefixed with this block's Address and a dot, then upper-cased
            // with invariant rules; Address "x1" and input "start" give "X1.START". ToList takes a
            // snapshot, so each read builds a new list, and later edits to Inputs do not alter
            // lists already returned.
            get { return Inputs.Select(input => string.Format(CultureInfo.InvariantCulture, "{0}.{1}", Address, input).ToUpperInvariant()).ToList(); }
        }

        public IEnumerable<string> GetFunctionBlockOutputs
        {
            // Same prefixing and upper-casing as the inputs, applied to Outputs and also built
            // afresh on each read.
            get { return Outputs.Select(output => string.Format(CultureInfo.InvariantCulture, "{0}.{1}", Address, output).ToUpperInvariant()).ToList(); }
        }

        public IEnumerable<string> GetFunctionBlockExtensions
        {
            // WORD extensions come first, then DWORD ones, each in collection order. With
            // ExtensionsWord ["a"], ExtensionsDoubleWord ["b"] and Address "x1", the result is
            // ["X1.A", "X1.B"].
            get { return ExtensionsWord.Concat(ExtensionsDoubleWord).Select(parameter => string.Format(CultureInfo.InvariantCulture, "{0}.{1}", Address, parameter).ToUpperInvariant()).ToList(); }
        }

        public IEnumerable<string> GetFunctionBlockReadableOutputs
        {
            get
            {
                // Every output counts as readable, so this returns the same prefixed list as
                // GetFunctionBlockOutputs, built anew on each read.
                return GetFunctionBlockOutputs;
            }
        }
        #endregion

    }
}
