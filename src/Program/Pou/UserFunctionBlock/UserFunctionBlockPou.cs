/*
 * Models a user-defined function block POU. It extends the user function POU with named input and
 * output pins, the word objects behind those pins, and embedded template function blocks. The
 * number of word objects depends on the management level: one input and one output word when
 * Supports.SupportsUdfb32bits is false, and four of each when it is true. When pins are copied
 * from a source and that support is missing, at most eight are kept per side. Every constructor
 * builds these collections through InitUserFunctionBlockPou, either fresh or by copying a source
 * block, and UpdateUserFunctionBlockPou resizes them later when the level changes.
 * ComputeInternalAddress numbers and addresses all word objects and template blocks from
 * UdfbPouIndex. Dirty tracking, cleaning, Load and Clone each walk the same five collections.
 */
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction;
using Microsoft.Practices.Prism;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CommonServiceLocator;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock
{
    [Serializable]
    public class UserFunctionBlockPou : UserFunctionPou
    {
        #region Members

        /// <summary>
        /// Named input pins. Each pin's UserFunctionObject is linked by position to an entry of
        /// _inputObjects.
        /// </summary>
        private ObservableCollection<UserDefineFunctionBlockInput> _inputs;
        private ObservableCollection<UserDefineFunctionBlockOutput> _outputs;
        /// <summary>
        /// Word objects backing the input pins. It holds one or four entries, depending on whether
        /// the management level supports 32-bit UDFBs.
        /// </summary>
        private ObservableCollection<UserFunctionWordObject> _inputObjects;
        private ObservableCollection<UserFunctionWordObject> _outputObjects;
        /// <summary>
        /// Embedded template blocks. When addresses are computed, each one takes the next output
        /// index after the output word objects.
        /// </summary>
        private ObservableCollection<TemplateFunctionBlock> _templateFunctionBlocks;
        private int _udfbPouIndex;

        #endregion

        #region Properties

        /// <summary>
        /// Every UDF address computed in ComputeInternalAddress includes this index. Setting a new
        /// value re-addresses all word objects and template blocks before the change is announced.
        /// Setting the current value does nothing.
        /// </summary>
        public int UdfbPouIndex
        {
            get { return _udfbPouIndex; }
            set
            {
                if (_udfbPouIndex != value)
                {
                    _udfbPouIndex = value;

                    // Raise UDF call block indexes and addresses changed
                    RaiseUserFunctionBlockObjectsChanged();

                    RaisePropertyChanged("UdfbPouIndex", true, true);
                }
            }
        }

        #region Inputs/Outputs

        /// <summary>
        /// Get-only. InitUserFunctionBlockPou creates the collection instance, and Load refills
        /// that same instance rather than replacing it.
        /// </summary>
        public ObservableCollection<UserDefineFunctionBlockInput> Inputs
        {
            get
            {
                return _inputs;
            }
        }
        
        public ObservableCollection<UserDefineFunctionBlockOutput> Outputs
        {
            get
            {
                return _outputs;
            }
        }

        /// <summary>
        /// The setter raises InputObjects only when the reference differs. Existing Inputs pins
        /// keep the word objects they already point to until something relinks them, as Load does.
        /// </summary>
        public ObservableCollection<UserFunctionWordObject> InputObjects
        {
            get { return _inputObjects; }
            set
            {
                if (this._inputObjects != value)
                {
                    this._inputObjects = value;
                    RaisePropertyChanged("InputObjects", true, true);
                }
            }
        }

        public ObservableCollection<UserFunctionWordObject> OutputObjects
        {
            get { return _outputObjects; }
            set
            {
                if (this._outputObjects != value)
                {
                    this._outputObjects = value;
                    RaisePropertyChanged("OutputObjects", true, true);
                }
            }
        }

        /// <summary>
        /// Replacing this collection does not recompute addresses. The new templates get their
        /// addresses the next time ComputeInternalAddress runs.
        /// </summary>
        public ObservableCollection<TemplateFunctionBlock> TemplateFunctionBlocks
        {
            get { return _templateFunctionBlocks; }
            set
            {
                if (this._templateFunctionBlocks != value)
                {
                    this._templateFunctionBlocks = value;
                    RaisePropertyChanged("TemplateFunctionBlocks", true, true);
                }
            }
        }
        #endregion

        /// <summary>
        /// For a block named FB1 this yields %FB1.
        /// </summary>
        public string BaseAddress
        {
            get { return String.Format("%{0}", Name); }
        }

        /// <summary>
        /// Builds a new list on each read. It holds the base user function objects first, then the
        /// input words, then the output words, then one indexed object per template block. Adding
        /// to or removing from the result leaves the block's own collections unchanged.
        /// </summary>
        public IEnumerable<UserFunctionObject> AllUserFunctionObjects
        {
            get
            {
                List<UserFunctionObject> localUserFunctionObjects = new List<UserFunctionObject>(_userFunctionObjects);
                foreach (UserFunctionWordObject inputItem in _inputObjects)
                {
                    localUserFunctionObjects.Add(inputItem);
                }
                foreach (UserFunctionWordObject outputItem in _outputObjects)
                {
                    localUserFunctionObjects.Add(outputItem);
                }
                foreach (TemplateFunctionBlock templateFunctionBlockItem in _templateFunctionBlocks)
                {
                    localUserFunctionObjects.Add(templateFunctionBlockItem.IndexedUserFunctionObject);
                }
                return localUserFunctionObjects;
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Uses the parameterless base constructor, then creates default word objects sized for the
        /// given level.
        /// </summary>
        public UserFunctionBlockPou(ManagementLevel managementLevel)
        {
            this.InitUserFunctionBlockPou(null, managementLevel);
        }
        public UserFunctionBlockPou(string userFunctionPouName, ManagementLevel managementLevel)
            : base(userFunctionPouName)
        {
            this.InitUserFunctionBlockPou(null, managementLevel);
        }

        /// <summary>
        /// Copy constructor that reads the management level from the current project through
        /// ServiceLocator.Current. It therefore needs ISoMachineBasicContext to resolve with a
        /// current project.
        /// </summary>
        public UserFunctionBlockPou(UserFunctionBlockPou userDefinePou)
            : base(userDefinePou)
        {
            this.InitUserFunctionBlockPou(userDefinePou, ServiceLocator.Current.GetInstance<ISoMachineBasicContext>().CurrentProject.ManagementLevel);
        }

        /// <summary>
        /// Copy used by Clone. idRestored goes to the base copy, and the level is given explicitly,
        /// so word objects and pins are trimmed or padded for that level.
        /// </summary>
        public UserFunctionBlockPou(UserFunctionBlockPou userDefinePou, Guid? idRestored, ManagementLevel managementLevel)
            : base(userDefinePou,idRestored)
        {
            this.InitUserFunctionBlockPou(userDefinePou, managementLevel);
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Goes through the property setter, so addresses are recomputed only when the index
        /// actually changes.
        /// </summary>
        public void UpdateUdfbPouIndex(int pouIndex)
        {
            UdfbPouIndex = pouIndex;
        }

        /// <summary>
        /// Unlike UdfbPouIndex, this stores the POU index and raises PouIndex without calling
        /// ComputeInternalAddress itself.
        /// </summary>
        public override void UpdatePouIndex(int pouIndex)
        {
            if (_pouIndex != pouIndex)
            {
                _pouIndex = pouIndex;
                RaisePropertyChanged("PouIndex", true, true);
            }
        }

        /// <summary>
        /// Addresses are recomputed before the notification, so handlers of
        /// UserFunctionBlockObjects already see the new values.
        /// </summary>
        public void RaiseUserFunctionBlockObjectsChanged()
        {
            ComputeInternalAddress();

            RaisePropertyChanged("UserFunctionBlockObjects", false, false);
        }

        /// <summary>
        /// Only raises a notification; no state of this block changes.
        /// </summary>
        public void RaiseUpdateRelatedUdfBlocks()
        {
            RaisePropertyChanged("UpdateRelatedUdfBlocks", false, false);
        }
        #endregion

        #region Protected methode

        protected override void ComputeInternalAddress()
        {
            // Input words are numbered after the parameters. For example, with two parameters and
            // four input words, the words get indexes 2, 3, 4 and 5, and each Address also embeds
            // UdfbPouIndex.
            int addressIndex = Parameters.Count();

            // Compute UDF Block Inputs and Outputs
            foreach (UserFunctionWordObject inputItem in _inputObjects)
            {
                inputItem.Index = addressIndex;
                inputItem.DisplayedAddress = UserFunctionObject.GetDisplayedAddress(inputItem.Type, addressIndex);
                inputItem.Address = UserFunctionObject.GetUdfAddress(UdfbPouIndex, inputItem.Type, inputItem.CompiledType, addressIndex);
                addressIndex++;
            }
            // Output numbering starts at 1 when a ReturnValue exists, otherwise at 0. With a
            // ReturnValue and four output words, the words get 1 to 4.
            var startOutputAddressIndex = (ReturnValue == null) ? 0 : 1;
            int outputIndex = startOutputAddressIndex;
            foreach (UserFunctionWordObject outputItem in _outputObjects)
            {
                outputItem.Index = outputIndex;
                outputItem.DisplayedAddress = UserFunctionObject.GetDisplayedAddress(outputItem.Type, outputIndex);
                outputItem.Address = UserFunctionObject.GetUdfAddress(UdfbPouIndex, outputItem.Type, outputItem.CompiledType, outputIndex);
                outputIndex++;
            }

            // Compute UDF Template Inputs and Outputs
            foreach (TemplateFunctionBlock templateFunctionBlockItem in _templateFunctionBlocks)
            {
                // Templates keep counting after the last output word. In the example above, two
                // templates would take 5 and 6.
                templateFunctionBlockItem.ComputeInternalAddress(UdfbPouIndex, outputIndex);
                outputIndex++;
            }

            // The base addresses are computed after this block's own objects.
            base.ComputeInternalAddress();
        }
        #endregion

        #region Internal methods

        /// <summary>
        /// Always replaces all five collections, so calling it on an existing block discards its
        /// current pins, word objects and templates. Passing a null source creates fresh defaults;
        /// otherwise the source's collections are copied within the limits of the level.
        /// </summary>
        internal void InitUserFunctionBlockPou(UserFunctionBlockPou userDefinePou, ManagementLevel managementLevel)
        {
            _inputs = new ObservableCollection<UserDefineFunctionBlockInput>();
            _outputs = new ObservableCollection<UserDefineFunctionBlockOutput>();

            _inputObjects = new ObservableCollection<UserFunctionWordObject>();
            _outputObjects = new ObservableCollection<UserFunctionWordObject>();

            _templateFunctionBlocks = new ObservableCollection<TemplateFunctionBlock>();

            if (userDefinePou != null)
            {
                int i = 0;
                foreach (UserFunctionWordObject userFunctionWordObject in userDefinePou._inputObjects)
                {
                    // Without 32-bit support, only the first input word is copied; the loop still
                    // visits the rest but skips them. Each copy takes Address, Index,
                    // DisplayedAddress and Type from the source word.
                    if (i < 1 || Supports.SupportsUdfb32bits(managementLevel))
                    {
                        _inputObjects.Add(new UserFunctionWordObject()
                        {
                            Address = userFunctionWordObject.Address,
                            Index = userFunctionWordObject.Index,
                            DisplayedAddress = userFunctionWordObject.DisplayedAddress,
                            Type = userFunctionWordObject.Type
                        });
                        i++;
                    }
                }
                // A source with exactly one input word, copied for a 32-bit level, is padded to
                // four. New Parameter words are added for displayed indexes 1, 2 and 3, with only
                // Type and DisplayedAddress set.
                if (i == 1 && Supports.SupportsUdfb32bits(managementLevel))
                {
                    for (int displayedIndex = i; displayedIndex < 4; displayedIndex++)
                    {
                        _inputObjects.Add(new UserFunctionWordObject()
                        {
                            Type = UserFunctionObjectType.Parameter,
                            DisplayedAddress = UserFunctionObject.GetDisplayedAddress(UserFunctionObjectType.Parameter, displayedIndex)
                        });
                    }
                }

                int j = 0;
                foreach (UserFunctionWordObject userFunctionWordObject in userDefinePou._outputObjects)
                {
                    // Output words follow the same rule as inputs: only the first is kept without
                    // 32-bit support.
                    if (j < 1 || Supports.SupportsUdfb32bits(managementLevel))
                    {
                        _outputObjects.Add(new UserFunctionWordObject()
                        {
                            Address = userFunctionWordObject.Address,
                            Index = userFunctionWordObject.Index,
                            DisplayedAddress = userFunctionWordObject.DisplayedAddress,
                            Type = userFunctionWordObject.Type
                        });
                        j++;
                    }
                }
                // Pads a single output word to four with ReturnValue words for displayed indexes 1
                // to 3, mirroring the input case.
                if (j == 1 && Supports.SupportsUdfb32bits(managementLevel))
                {
                    for (int displayedIndex = j; displayedIndex < 4; displayedIndex++)
                    {
                        _outputObjects.Add(new UserFunctionWordObject()
                        {
                            Type = UserFunctionObjectType.ReturnValue,
                            DisplayedAddress = UserFunctionObject.GetDisplayedAddress(UserFunctionObjectType.ReturnValue, displayedIndex)
                        });
                    }
                }

                int k = 0;
                foreach (UserDefineFunctionBlockInput userDefineFunctionBlockInput in userDefinePou.Inputs)
                {
                    // Without 32-bit support, pins after the eighth are dropped. Each copied pin
                    // is linked to the word object at its position k in the new collection, not to
                    // the source pin's word object.
                    if (k < 8 || Supports.SupportsUdfb32bits(managementLevel))
                    {
                        _inputs.Add(new UserDefineFunctionBlockInput()
                        {
                            Index = userDefineFunctionBlockInput.Index,
                            Name = userDefineFunctionBlockInput.Name,
                            UserFunctionObject = _inputObjects.GetInputObjectFromIndex(k)
                        });
                        k++;
                    }
                }

                int m = 0;
                foreach (UserDefineFunctionBlockOutput userDefineFunctionBlockOutput in userDefinePou.Outputs)
                {
                    // Output pins follow the same eight-pin limit and the same link by position.
                    if (m < 8 || Supports.SupportsUdfb32bits(managementLevel))
                    {
                        _outputs.Add(new UserDefineFunctionBlockOutput()
                        {
                            Index = userDefineFunctionBlockOutput.Index,
                            Name = userDefineFunctionBlockOutput.Name,
                            UserFunctionObject = _outputObjects.GetOutputObjectFromIndex(m)
                        });
                        m++;
                    }
                }

                // Template blocks are added as clones rather than as the source instances.
                foreach (TemplateFunctionBlock templateFunctionBlockItem in userDefinePou.TemplateFunctionBlocks)
                {
                    _templateFunctionBlocks.Add((TemplateFunctionBlock)templateFunctionBlockItem.Clone());
                }
            }
            else
            {
                // Fresh block: creates four Parameter and four ReturnValue words for a 32-bit
                // level, otherwise one of each. Index and Address stay unset until
                // ComputeInternalAddress runs.
                int stopIndex = Supports.SupportsUdfb32bits(managementLevel) ?  4 : 1;
                for (int i = 0; i < stopIndex; i++)
                {

                    _inputObjects.Insert(i, new UserFunctionWordObject()
                    {
                        Type = UserFunctionObjectType.Parameter,
                        DisplayedAddress = UserFunctionObject.GetDisplayedAddress(UserFunctionObjectType.Parameter, i)
                    });
                    _outputObjects.Insert(i, new UserFunctionWordObject()
                    {
                        Type = UserFunctionObjectType.ReturnValue,
                        DisplayedAddress = UserFunctionObject.GetDisplayedAddress(UserFunctionObjectType.ReturnValue, i)
                    });
                }
            }

        }

        /// <summary>
        /// Resizes the word collections after a management level change. Moving to a 32-bit level
        /// when there are not four input words appends three Parameter and three ReturnValue words
        /// with Word compiled addresses. Their indexes continue from the first entry, so a first
        /// input index of 2 yields new inputs 3, 4 and 5. This reads entry 0, so both collections
        /// must not be empty.
        /// </summary>
        internal void UpdateUserFunctionBlockPou(ManagementLevel managementLevel)
        {
            if (_inputObjects.Count != 4 && Supports.SupportsUdfb32bits(managementLevel))
            {
                var lastInputIndex = _inputObjects[0].Index;
                var lastOutputIndex = _outputObjects[0].Index;
                for (var i = 1; i < 4; i++)
                {
                    lastInputIndex++;
                    _inputObjects.Add(new UserFunctionWordObject()
                    {
                        Type = UserFunctionObjectType.Parameter,
                        Index = lastInputIndex,
                        Address = UserFunctionObject.GetUdfAddress(UdfbPouIndex, UserFunctionObjectType.Parameter, UserFunctionObjectCompiledType.Word, lastInputIndex),
                        DisplayedAddress = UserFunctionObject.GetDisplayedAddress(UserFunctionObjectType.Parameter, lastInputIndex)
                    });
                    lastOutputIndex++;
                    _outputObjects.Add(new UserFunctionWordObject()
                    {
                        Type = UserFunctionObjectType.ReturnValue,
                        Index = lastOutputIndex,
                        Address = UserFunctionObject.GetUdfAddress(UdfbPouIndex, UserFunctionObjectType.ReturnValue, UserFunctionObjectCompiledType.Word, lastOutputIndex),
                        DisplayedAddress = UserFunctionObject.GetDisplayedAddress(UserFunctionObjectType.ReturnValue, lastOutputIndex)
                    });
                }
            }
            else if (_inputObjects.Count == 4 && !Supports.SupportsUdfb32bits(managementLevel))
            {
                // Removes positions 3, 2 and 1 in descending order so each remaining position
                // stays valid, leaving only the first input and output word.
                for (var i = 3; i > 0; i--)
                {
                    _inputObjects.RemoveAt(i);
                    _outputObjects.RemoveAt(i);
                }
            }

            // The pin limit is checked after the word collections have already been resized. If it
            // throws, those collections stay trimmed.
            if (_inputs.Count > 8 && !Supports.SupportsUdfb32bits(managementLevel))
            {
                throw new InvalidOperationException("More UDFB inputs than expected");

            }
            if (_outputs.Count > 8 && !Supports.SupportsUdfb32bits(managementLevel))
            {
                throw new InvalidOperationException("More UDFB outputs than expected");
            }
        }
        #endregion

        #region IsDirty

        /// <summary>
        /// Cleans through the base first, then every pin, word object and template block.
        /// </summary>
        public override void SetDeepClean()
        {
            base.SetDeepClean();

            foreach (var entity in _inputs)
            {
                entity.SetDeepClean();
            }
            foreach (var entity in _outputs)
            {
                entity.SetDeepClean();
            }
            foreach (UserFunctionWordObject inputItem in _inputObjects)
            {
                inputItem.SetDeepClean();
            }
            foreach (UserFunctionWordObject outputItem in _outputObjects)
            {
                outputItem.SetDeepClean();
            }
            foreach (TemplateFunctionBlock templateFunctionBlockItem in _templateFunctionBlocks)
            {
                templateFunctionBlockItem.SetDeepClean();
            }
        }

        /// <summary>
        /// Returns true as soon as something is dirty, checked in this order: base, input pins or
        /// this block's own Dirty flag, output pins, input words, output words. Only when all of
        /// these are clean do the template blocks decide the result.
        /// </summary>
        public override bool IsDeepDirty()
        {
            if (!base.IsDeepDirty())
            {
                if (!(_inputs.Any(e => e.IsDeepDirty()) || Dirty))
                {
                    if (!_outputs.Any(e => e.IsDeepDirty()))
                    {
                        if (!_inputObjects.Any(e => e.IsDeepDirty()))
                        {
                            if (!_outputObjects.Any(e => e.IsDeepDirty()))
                            {
                                return _templateFunctionBlocks.Any(e => e.IsDeepDirty());
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Same cascade as IsDeepDirty, using the local variants and LocalDirty.
        /// </summary>
        public override bool IsLocalDeepDirty()
        {
            if (!base.IsLocalDeepDirty())
            {
                if (!(_inputs.Any(e => e.IsLocalDeepDirty()) || LocalDirty))
                {
                    if (!_outputs.Any(e => e.IsLocalDeepDirty()))
                    {
                        if (!_inputObjects.Any(e => e.IsLocalDeepDirty()))
                        {
                            if (!_outputObjects.Any(e => e.IsLocalDeepDirty()))
                            {
                                return _templateFunctionBlocks.Any(e => e.IsLocalDeepDirty());
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Mirrors SetDeepClean, using the local cleaning methods.
        /// </summary>
        public override void SetLocalDeepClean()
        {
            base.SetLocalDeepClean();

            foreach (var entity in _inputs)
            {
                entity.SetLocalDeepClean();
            }
            foreach (var entity in _outputs)
            {
                entity.SetLocalDeepClean();
            }
            foreach (UserFunctionWordObject inputItem in _inputObjects)
            {
                inputItem.SetLocalDeepClean();
            }
            foreach (UserFunctionWordObject outputItem in _outputObjects)
            {
                outputItem.SetLocalDeepClean();
            }
            foreach (TemplateFunctionBlock templateFunctionBlockItem in _templateFunctionBlocks)
            {
                templateFunctionBlockItem.SetLocalDeepClean();
            }
        }
        #endregion

        /// <summary>
        /// If the source is a UserFunctionBlockPou, this block takes the source's word object and
        /// template collections by reference, so both blocks then share them. Any other source gets
        /// only the base load.
        /// </summary>
        public override void Load(BaseEntity source)
        {
            base.Load(source);

            UserFunctionBlockPou target = source as UserFunctionBlockPou;
            if (target != null)
            {
                InputObjects = target.InputObjects;
                OutputObjects = target.OutputObjects;

                // Pins are cleared and refilled in place with the source's pin instances. Each pin
                // is then relinked by position to the word objects just adopted, which only works
                // because InputObjects and OutputObjects are assigned first.
                Inputs.Clear();
                Inputs.AddRange(target.Inputs);
                Outputs.Clear();
                Outputs.AddRange(target.Outputs);

                int i = 0;
                foreach (UserDefineFunctionBlockInput entity in Inputs)
                {
                    entity.UserFunctionObject = _inputObjects.GetInputObjectFromIndex(i);
                    i++;
                }
                int j = 0;
                foreach (UserDefineFunctionBlockOutput entity in Outputs)
                {
                    entity.UserFunctionObject = _outputObjects.GetOutputObjectFromIndex(j);
                    j++;
                }

                // Shared by reference like the word collections. No addresses are recomputed here.
                TemplateFunctionBlocks = target.TemplateFunctionBlocks;
            }
        }

        /// <summary>
        /// Copies through the restore constructor with no restored id, using the current project's
        /// management level. The clone's word objects and pins are therefore sized for that level.
        /// </summary>
        public override object Clone()
        {
            return new UserFunctionBlockPou(this, null, ServiceLocator.Current.GetInstance<ISoMachineBasicContext>().CurrentProject.ManagementLevel);
        }
    }
}
