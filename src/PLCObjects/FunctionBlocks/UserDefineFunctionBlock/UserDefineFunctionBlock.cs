/*
 * Models one placed instance of a user defined function block built from a function block POU.
 * Each instance holds word objects for its line-level parameters and return values, named inputs
 * and outputs bound to those words, cloned internal parameters and variables, and one instance per
 * template function block. A constructor fills these collections, either with blank defaults or
 * copied from the POU. Changing UdfbIndex then renumbers and readdresses every object through
 * ComputeInternalAddress. Every owned collection turns its CollectionChanged event into a property
 * change notification, and LoadConfiguration makes this block take over another block's content by
 * reference.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock;
using System.Globalization;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.UserDefineFunctionBlock
{
    /// <summary>
    /// Instance of a user defined function block, built from a function block POU:
    /// its inputs, outputs, parameters, variables and the function blocks it uses.
    /// </summary>
    [Serializable]
    public class UserDefineFunctionBlock : BasePlcObject, IAllocatedManually, IOtherFunctionBlock, ICopyableFunctionBlock, IWordBitExtraction
    {
        /// <summary>
        /// Index used to determine address and allocation of the UDFB.
        /// </summary>
        private int _udfbIndex;

        /// <summary>
        /// Inputs.
        /// </summary>
        private readonly ObservableCollection<UserDefineFunctionBlockInput> _inputs;

        /// <summary>
        /// Outputs.
        /// </summary>
        private readonly ObservableCollection<UserDefineFunctionBlockOutput> _outputs;

        /// <summary>
        /// Is used to manage the function block internal parameters.
        /// </summary>
        private readonly ObservableCollection<UserFunctionObject> _userFunctionObjects;

        /// <summary>
        /// Line-level parameter words the block receives. The constructors create one word, or four
        /// on levels with 32-bit UDFB support, and AllUserFunctionObjects and
        /// ComputeInternalAddress read them.
        /// </summary>
        private ObservableCollection<UserFunctionWordObject> _inputObjects;

        /// <summary>
        /// Line-level return value words, built the same way as _inputObjects; their numbering in
        /// ComputeInternalAddress also sets where the instance function blocks start.
        /// </summary>
        private ObservableCollection<UserFunctionWordObject> _outputObjects;

        /// <summary>
        /// List of the function block instances used by this block.
        /// </summary>
        private ObservableCollection<InstanceFunctionBlock> _instanceFunctionBlocks;

        /// <summary>
        /// The function block pou name used to create UDFB.
        /// </summary>
        private string _userDefineFunctionPouName;

        /// <summary>
        /// The function block pou id used to create UDFB.
        /// </summary>
        private Guid _userDefineFunctionPouId;

        /// <summary>
        /// Notifies only when the id really changes; assigning the same Guid does nothing.
        /// </summary>
        public Guid UserDefineFunctionPouId
        {
            get
            {
                return _userDefineFunctionPouId;
            }

            set
            {
                if (_userDefineFunctionPouId != value)
                {
                    _userDefineFunctionPouId = value;
                    RaisePropertyChanged("UserDefineFunctionPouId");
                }
            }
        }

        /// <summary>
        /// Assigning a different index first recomputes every internal address and then notifies
        /// UdfbIndex, so listeners of UdfbIndex already see the new addresses; assigning the same
        /// value changes nothing.
        /// </summary>
        public int UdfbIndex
        {
            get
            {
                return _udfbIndex;
            }

            set
            {
                if (_udfbIndex != value)
                {
                    _udfbIndex = value;
                    RaiseUserFunctionBlockObjectsChanged();
                    RaisePropertyChanged("UdfbIndex");
                }
            }
        }

        /// <summary>
        /// Read-only because the collection instance is fixed by the constructor; LoadConfiguration
        /// refills it in place instead of replacing it.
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
        /// Replacing the collection only raises InputObjects; addresses are recomputed only when
        /// UdfbIndex changes or RaiseUserFunctionBlockObjectsChanged is called.
        /// </summary>
        public ObservableCollection<UserFunctionWordObject> InputObjects
        {
            get
            {
                return _inputObjects;
            }

            set
            {
                if (_inputObjects != value)
                {
                    _inputObjects = value;
                    RaisePropertyChanged("InputObjects");
                }
            }
        }

        public ObservableCollection<UserFunctionWordObject> OutputObjects
        {
            get
            {
                return _outputObjects;
            }

            set
            {
                if (_outputObjects != value)
                {
                    _outputObjects = value;
                    RaisePropertyChanged("OutputObjects");
                }
            }
        }

        /// <summary>
        /// As with the word collections, a new collection here gets new addresses only on the next
        /// recomputation.
        /// </summary>
        public ObservableCollection<InstanceFunctionBlock> InstanceFunctionBlocks
        {
            get
            {
                return _instanceFunctionBlocks;
            }

            set
            {
                if (_instanceFunctionBlocks != value)
                {
                    _instanceFunctionBlocks = value;
                    RaisePropertyChanged("InstanceFunctionBlocks");
                }
            }
        }       

        public string UserDefineFunctionPouName
        {
            get
            {
                return _userDefineFunctionPouName;
            }

            set
            {
                if (_userDefineFunctionPouName != value)
                {
                    _userDefineFunctionPouName = value;
                    RaisePropertyChanged("UserDefineFunctionPouName");
                }
            }
        }

        /// <summary>
        /// Gets the list of functions.
        /// </summary>
        /// <value>
        /// The list of functions.
        /// </value>
        public ObservableCollection<UserFunctionObject> UserFunctionObjects
        {
            get
            {
                return _userFunctionObjects;
            }
        }
        
        /// <summary>
        /// Gets the list of entries.
        /// </summary>
        /// <value>
        /// The list of entries.
        /// </value>
        public IEnumerable<UserFunctionObject> Parameters
        {
            get
            {
                // The filter is lazy, so each enumeration reflects the current content of
                // _userFunctionObjects; ComputeInternalAddress counts it to offset the input
                // words.
                return _userFunctionObjects.Where(o => o.Type == UserFunctionObjectType.Parameter);
            }
        }

        /// <summary>
        /// Gets the list of variables.
        /// </summary>
        /// <value>
        /// The list of variables.
        /// </value>
        public IEnumerable<UserFunctionObject> Variables
        {
            get
            {
                return _userFunctionObjects.Where(o => o.Type == UserFunctionObjectType.Variable);
            }
        }

        /// <summary>
        /// Builds a new list on every call: internal parameters and variables first, then input
        /// words, output words, and finally the indexed object of each instance function block,
        /// cast to UserFunctionObject.
        /// </summary>
        public IEnumerable<UserFunctionObject> AllUserFunctionObjects
        {
            get
            {
                List<UserFunctionObject> allUserFunctionObjects = new List<UserFunctionObject>(_userFunctionObjects);
                allUserFunctionObjects.AddRange(_inputObjects);
                allUserFunctionObjects.AddRange(_outputObjects);
                allUserFunctionObjects.AddRange(
                    _instanceFunctionBlocks.Select(fb => (UserFunctionObject)fb.IndexedUserFunctionObject));
                return allUserFunctionObjects;
            }
        }

        /// <summary>
        /// Creates an empty block for a management level: all collections start empty, each
        /// forwards its changes as a property notification, and only the parameter and return words
        /// get blank defaults.
        /// </summary>
        public UserDefineFunctionBlock(ManagementLevel managementLevel)
        {
            _inputs = new ObservableCollection<UserDefineFunctionBlockInput>();
            _outputs = new ObservableCollection<UserDefineFunctionBlockOutput>();
            _inputObjects = new ObservableCollection<UserFunctionWordObject>();
            _outputObjects = new ObservableCollection<UserFunctionWordObject>();
            _userFunctionObjects = new ObservableCollection<UserFunctionObject>();
            _instanceFunctionBlocks = new ObservableCollection<InstanceFunctionBlock>();

            _inputs.CollectionChanged += (s, e) => RaisePropertyChanged("Inputs");
            _outputs.CollectionChanged += (s, e) => RaisePropertyChanged("Outputs");

            _inputObjects.CollectionChanged += (s, e) => RaisePropertyChanged("InputObjects");
            _outputObjects.CollectionChanged += (s, e) => RaisePropertyChanged("OutputObjects");
            _userFunctionObjects.CollectionChanged += (s, e) => RaisePropertyChanged("UserFunctionObjects");
            _instanceFunctionBlocks.CollectionChanged += (s, e) => RaisePropertyChanged("InstanceFunctionBlocks");
            
            // Four words per direction on 32-bit capable levels, one otherwise; with four, the
            // defaults get displayed addresses for indexes 0, 1, 2 and 3, and no Address until
            // ComputeInternalAddress runs.
            int nbParam = Supports.SupportsUdfb32bits(managementLevel)
                ? 4
                : 1;

            for (int i = 0; i < nbParam; i++)
            {
                _inputObjects.Insert(i, new UserFunctionWordObject
                {
                    Type = UserFunctionObjectType.Parameter,
                    DisplayedAddress = UserFunctionObject.GetDisplayedAddress(UserFunctionObjectType.Parameter, i),
                });

                _outputObjects.Insert(i, new UserFunctionWordObject
                {
                    Type = UserFunctionObjectType.ReturnValue,
                    DisplayedAddress = UserFunctionObject.GetDisplayedAddress(UserFunctionObjectType.ReturnValue, i),
                });
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserDefineFunctionBlock" /> class.
        /// </summary>
        /// <param name="userFunctionBlockPou">The user function block pou.</param>
        /// <param name="managementLevel">The management level.</param>
        public UserDefineFunctionBlock(UserFunctionBlockPou userFunctionBlockPou, ManagementLevel managementLevel)
        {
            // Only the word collections are created first, because the named inputs and outputs
            // built further down look up their word objects in them.
            _inputObjects = new ObservableCollection<UserFunctionWordObject>();
            _outputObjects = new ObservableCollection<UserFunctionWordObject>();

            _inputObjects.CollectionChanged += (s, e) => RaisePropertyChanged("InputObjects");
            _outputObjects.CollectionChanged += (s, e) => RaisePropertyChanged("OutputObjects");

            // These go through the property setters, so change notifications are raised during
            // construction.
            UserDefineFunctionPouId = userFunctionBlockPou.Id;
            UserDefineFunctionPouName = userFunctionBlockPou.Name;

            int index = 0;

            // Copy selected pou's Line level Input parameter, 
            // Used to pass arguments into functions and function blocks
            foreach (var item in userFunctionBlockPou.InputObjects)
            {
                // index counts copied items and is also the insert position. Without 32-bit
                // support only the POU's first input word is copied; with it, every input word is
                // copied, whatever its count.
                if (index == 0 || Supports.SupportsUdfb32bits(managementLevel))
                {
                    _inputObjects.Insert(index, new UserFunctionWordObject
                    {
                        Address = item.Address,
                        Index = item.Index,
                        DisplayedAddress = item.DisplayedAddress,
                        Type = item.Type,
                    });
                    index++;
                }
            }

            // Pads to four only when exactly one word was copied on a 32-bit level: blank
            // parameters go in at positions 1 to 3. With zero, two or three copied words the count
            // stays as it is.
            if (index == 1 && Supports.SupportsUdfb32bits(managementLevel))
            {
                for (int i = index; i < 4; i++)
                {
                    _inputObjects.Insert(i,
                        new UserFunctionWordObject
                        {
                            Type = UserFunctionObjectType.Parameter,
                            DisplayedAddress = UserFunctionObject.GetDisplayedAddress(UserFunctionObjectType.Parameter, i),
                        });
                }
            }

            // The counter restarts so output words are inserted from position 0.
            index = 0;

            // Copy selected pou's Line level Output parameter, 
            // Used to pass arguments into functions and function blocks
            foreach (var item in userFunctionBlockPou.OutputObjects)
            {
                if (index == 0 || Supports.SupportsUdfb32bits(managementLevel))
                {
                    _outputObjects.Insert(index, new UserFunctionWordObject
                    {
                        Address = item.Address,
                        Index = item.Index,
                        DisplayedAddress = item.DisplayedAddress,
                        Type = item.Type,
                    });
                    index++;
                }
            }

            // Same padding rule for return values: exactly one copied word on a 32-bit level gives
            // three blank return values at positions 1 to 3.
            if (index == 1 && Supports.SupportsUdfb32bits(managementLevel))
            {
                for (int i = index; i < 4; i++)
                {
                    _outputObjects.Insert(i, new UserFunctionWordObject
                    {
                        Type = UserFunctionObjectType.ReturnValue
                        ,
                        DisplayedAddress = UserFunctionObject.GetDisplayedAddress(UserFunctionObjectType.ReturnValue, i),
                    });
                }
            }


            // Each POU input is bound to the word chosen by its position in the POU's Inputs list
            // through InputOutputObjectHelper, so the first input maps to the first word, the
            // second to the second, and so on.
            _inputs = new ObservableCollection<UserDefineFunctionBlockInput>(
                userFunctionBlockPou.Inputs.Select(input => new UserDefineFunctionBlockInput(
                    InputOutputObjectHelper.GetInputObjectFromIndex(_inputObjects, userFunctionBlockPou.Inputs.IndexOf(input)),
                    input.Name,
                    input.Index)));

            _outputs = new ObservableCollection<UserDefineFunctionBlockOutput>(
                userFunctionBlockPou.Outputs.Select(output => new UserDefineFunctionBlockOutput(
                    InputOutputObjectHelper.GetOutputObjectFromIndex(_outputObjects, userFunctionBlockPou.Outputs.IndexOf(output)),
                    output.Name,
                    output.Index)));

            // Subscribed after the collections are built, so their initial content raises no
            // notification.
            _inputs.CollectionChanged += (s, e) => RaisePropertyChanged("Inputs");
            _outputs.CollectionChanged += (s, e) => RaisePropertyChanged("Outputs");

            // Only Parameter and Variable objects are taken from the POU, and each is replaced by
            // its Clone result; other object types from the POU are left out.
            _userFunctionObjects = new ObservableCollection<UserFunctionObject>(
                userFunctionBlockPou.UserFunctionObjects
                .Where(u => u.Type == UserFunctionObjectType.Parameter || u.Type == UserFunctionObjectType.Variable)
                .Select(udfObj => (UserFunctionObject)udfObj.Clone()));

            _userFunctionObjects.CollectionChanged += (s, e) => RaisePropertyChanged("UserFunctionObjects");

            // One InstanceFunctionBlock is created for each template function block of the POU, in
            // the same order.
            _instanceFunctionBlocks = new ObservableCollection<InstanceFunctionBlock>(
                userFunctionBlockPou.TemplateFunctionBlocks
                .Select(x => new InstanceFunctionBlock(x)));

            _instanceFunctionBlocks.CollectionChanged += (s,e)=>RaisePropertyChanged("InstanceFunctionBlocks");

        }

        /// <summary>
        /// Renumbers and readdresses every object for the current UdfbIndex. Input words continue
        /// the Parameter numbering after the internal parameters: with 2 internal parameters and 4
        /// input words, the words get indexes 2, 3, 4 and 5. Output words are numbered from 0.
        /// </summary>
        private void ComputeInternalAddress()
        {
            int parameterCount = Parameters.Count();

            foreach (UserFunctionWordObject inputObject in _inputObjects)
            {
                inputObject.Index = parameterCount;
                inputObject.DisplayedAddress = UserFunctionObject.GetDisplayedAddress(inputObject.Type, parameterCount);
                inputObject.Address = UserFunctionObject.GetUdfAddress(UdfbIndex, inputObject.Type, inputObject.CompiledType, parameterCount);
                parameterCount++;
            }
            int returnCount = 0;
            foreach (UserFunctionWordObject outputObject in _outputObjects)
            {
                outputObject.Index = returnCount;
                outputObject.DisplayedAddress = UserFunctionObject.GetDisplayedAddress(outputObject.Type, returnCount);
                outputObject.Address = UserFunctionObject.GetUdfAddress(UdfbIndex, outputObject.Type, outputObject.CompiledType, returnCount);
                returnCount++;
            }


            // A zero counter for every enum value, so the lookups below never miss a type; each
            // counter is the next free slot of that type.
            var mapByType = Enum.GetValues(typeof(UserFunctionObjectType)).OfType<UserFunctionObjectType>().ToDictionary(type => type, type => 0);

            // Index is the position in the whole list, while the address slot counts per type. For
            // [Parameter, Variable, Parameter] this gives slots 0, 0 and 1. Internal parameters
            // therefore take slots 0 to n-1, ahead of the input words numbered above.
            for (int i = 0; i < _userFunctionObjects.Count; i++)
            {
                var udf = _userFunctionObjects[i];
                udf.Index = i;
                udf.Address = UserFunctionObject.GetUdfAddress(UdfbIndex, udf.Type, udf.CompiledType, mapByType[udf.Type]);
                // A displayed address that is already set is kept, and only an empty or null one
                // is filled from the slot.
                if (String.IsNullOrEmpty(udf.DisplayedAddress))
                {
                    udf.DisplayedAddress = UserFunctionObject.GetDisplayedAddress(udf.Type, mapByType[udf.Type]);
                }
                mapByType[udf.Type] = mapByType[udf.Type] + 1; // NOSONAR
            }


            // Compute address for internals reserved words of UDFB        
            foreach (InstanceFunctionBlock instanceFunctionBlock in _instanceFunctionBlocks)
            {
                // Instance blocks take the return slots after the output words: with four output
                // words, the first instance gets 4 and the next gets 5.
                instanceFunctionBlock.ComputeInternalAddress(UdfbIndex, returnCount);
                returnCount++;
            }
        }


        /// <summary>
        /// Goes through the property, so nothing is recomputed when newIndex equals the current
        /// index.
        /// </summary>
        public void UpdateUdfbIndex(int newIndex)
        {
            UdfbIndex = newIndex;
        }

        /// <summary>
        /// Needed when the UdfbIndex changes: recomputes the internal addresses
        /// and raises the change notification of the UserFunctionBlockObjects.
        /// </summary>
        public void RaiseUserFunctionBlockObjectsChanged()
        {
            // Called by the UdfbIndex setter; it can also be called directly to readdress objects
            // after the collections have changed.
            ComputeInternalAddress(); // also compute address of UserFunctionBlockObjects
            RaisePropertyChanged("UserFunctionBlockObjects", false, false);
        }

        #region IAllocatedManually interface

        public bool IsAllocatedOnline
        {
            get
            {
                // True only when every object from AllUserFunctionObjects is non-null and has a
                // non-empty CompiledAddress; with no objects at all, All returns true.
                return AllUserFunctionObjects.All(udf => udf != null && !String.IsNullOrEmpty(udf.CompiledAddress));
            }
        }

        #endregion

        public override object Clone()
        {
            // Copying is done entirely by ReflectionHelper.Clone on this instance.
            return ReflectionHelper.Clone(this);
        }

        /// <summary>
        /// Gets the configuration by default.
        /// </summary>
        /// <returns>
        /// a boolean
        /// </returns>
        public override bool IsConfigurationByDefault()
        {
            // This block type always reports its configuration as the default one.
            return true;
        }

        #region IsDeepDirty

        /// <summary>
        /// Treats if the entity is deeply dirty.
        /// If at least one of its childs is dirty, the entity will be deeply dirty.
        /// </summary>
        /// <returns>Boolean indicating if the instance is deeply dirty.</returns>
        public override bool IsDeepDirty()
        {
            // Checks the block's own flag, then inputs, outputs and instance function blocks, and
            // stops at the first dirty one; internal objects and word objects are not consulted
            // here.
            if (Dirty)
            {
                return true;
            }

            if (_inputs.Any(i => i.IsDeepDirty()))
            {
                return true;
            }

            if (_outputs.Any(o => o.IsDeepDirty()))
            {
                return true;
            }

            if (_instanceFunctionBlocks.Any(e => e.IsDeepDirty()))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Treats if the entity is local deeply dirty.
        /// If at least one of its childs is dirty, the entity will be deeply dirty.
        /// </summary>
        /// <returns>Boolean indicating if the instance is local deeply dirty.</returns>
        public override bool IsLocalDeepDirty()
        {
            // Same order and short-circuiting as IsDeepDirty, but on the local dirty flags.
            if (LocalDirty)
            {
                return true;
            }

            if (_inputs.Any(i => i.IsLocalDeepDirty()))
            {
                return true;
            }

            if (_outputs.Any(o => o.IsLocalDeepDirty()))
            {
                return true;
            }

            if (_instanceFunctionBlocks.Any(e => e.IsLocalDeepDirty()))
            {
                return true;
            }

            return false;
        }

        #endregion IsDeepDirty

        #region Load

        /// <summary>
        /// Load the data of the specified entity.
        /// </summary>
        /// <param name="source">The source to load.</param>
        public override void Load(BaseEntity source)
        {
            // Only another UserDefineFunctionBlock is loaded; for any other source, neither the
            // base data nor the configuration changes.
            var sourceAsUfb = source as UserDefineFunctionBlock;
            if (sourceAsUfb != null)
            {
                base.Load(sourceAsUfb);
                LoadConfiguration((sourceAsUfb));
            }
        }
        
        /// <summary>
        /// Restores this UDFB from a metadata.
        /// </summary>
        /// <param name="metadatas">The metas.</param>
        public override void RestoreFromMetadatas(BasePlcObject metadatas)
        {
            // Metadata is restored through Load, so it has the same type rule.
            Load(metadatas);
        }

        #endregion Load

        #region SetDeepClean

        /// <summary>
        /// Sets deep clean of the entity.
        /// </summary>
        public override void SetDeepClean()
        {
            // Clears the block's own flag first, then each input, output and instance function
            // block; the word objects and internal objects are not visited.
            SetClean();

            foreach (var item in _inputs)
            {
                item.SetDeepClean();
            }

            foreach (var item in _outputs)
            {
                item.SetDeepClean();
            }

            foreach (var item in _instanceFunctionBlocks)
            {
                item.SetDeepClean();
            }
        }

        /// <summary>
        /// Sets the local deep clean.
        /// </summary>
        public override void SetLocalDeepClean()
        {
            // The local counterpart of SetDeepClean, visiting the same children in the same order.
            SetLocalClean();

            foreach (var item in _inputs)
            {
                item.SetLocalDeepClean();
            }

            foreach (var item in _outputs)
            {
                item.SetLocalDeepClean();
            }

            foreach (var item in _instanceFunctionBlocks)
            {
                item.SetLocalDeepClean();
            }
        }

        #endregion SetDeepClean

        #region AutoReset

        /// <summary>
        /// Loads the configuration of the specified function block
        /// when it is a user defined function block.
        /// </summary>
        /// <param name="functionBlock"></param>
        public void LoadConfiguration(BasePlcObject functionBlock)
        {
            // Sources that are not a UserDefineFunctionBlock are ignored. The word collections are
            // taken over as the same instances, so both blocks share them afterwards. The other
            // collections keep their own instances but are cleared and refilled with the source's
            // item references.
            var srcFunction = functionBlock as UserDefineFunctionBlock;

            if (srcFunction != null)
            {
                InputObjects = srcFunction.InputObjects;
                OutputObjects = srcFunction.OutputObjects;
                
                // Each Clear and Add passes through the CollectionChanged handlers, so a
                // notification is raised for each change.
                _inputs.Clear();
                _outputs.Clear();

                _userFunctionObjects.Clear();

                _instanceFunctionBlocks.Clear();
                
                foreach (var item in srcFunction._inputs)
                {
                    _inputs.Add(item);
                }

                foreach (var item in srcFunction._outputs)
                {
                    _outputs.Add(item);
                }

                foreach (var item in srcFunction._userFunctionObjects)
                {
                    _userFunctionObjects.Add(item);
                }

                foreach (var item in srcFunction.InstanceFunctionBlocks)
                {
                    _instanceFunctionBlocks.Add(item);
                }

                UserDefineFunctionPouName = srcFunction.UserDefineFunctionPouName;
                UserDefineFunctionPouId = srcFunction.UserDefineFunctionPouId;

                // Assigned to the field directly, bypassing the setter, so no addresses are
                // recomputed and no UdfbIndex notification is raised.
                _udfbIndex = srcFunction._udfbIndex;
            }
        }

        #endregion AutoReset

        /// <summary>
        /// Gets the type of the function block.
        /// </summary>
        /// <value>
        /// The type of the function block.
        /// </value>
        public ProgramElementTypes FunctionBlockType
        {
            get
            {
                // Constant: each instance reports the user define function block element type.
                return ProgramElementTypes.UserDefineFunctionBlock;
            }
        }

        /// <summary>
        /// Gets the function block inputs  with their corresponding address.
        /// </summary>
        /// <value>
        /// The function block inputs.
        /// </value>
        public IEnumerable<string> GetFunctionBlockInputs
        {
            get
            {
                // Each entry is "Address.Name" upper-cased with the invariant culture; for
                // example, Address fb1 with an input named start gives FB1.START. ToList takes a
                // snapshot at call time.
                return Inputs
                    .Select(input => String.Format(CultureInfo.InvariantCulture, "{0}.{1}", 
                        Address, input.Name).ToUpperInvariant()).ToList();
            }
        }

        /// <summary>
        /// Gets the function block outputs  with their corresponding address.
        /// </summary>
        /// <value>
        /// The function block outputs.
        /// </value>
        public IEnumerable<string> GetFunctionBlockOutputs
        {
            get
            {
                return Outputs
                    .Select(output => String.Format(CultureInfo.InvariantCulture, "{0}.{1}",
                        Address, output.Name).ToUpperInvariant()).ToList();
            }
        }

        /// <summary>
        /// Gets the function block extensions  with their corresponding address.
        /// </summary>
        /// <value>
        /// The function block extensions.
        /// </value>
        public IEnumerable<string> GetFunctionBlockExtensions
        {
            get
            {
                // The first character of each displayed address is dropped before it is joined to
                // Address. An empty displayed address gives an empty suffix, and a null one makes
                // Substring throw.
                return UserFunctionObjects
                    .Select(u => String.Format(CultureInfo.InvariantCulture, "{0}.{1}",
                        Address, u.DisplayedAddress.Substring(1)).ToUpperInvariant()).ToList();
            }
        }

        public IEnumerable<string> GetFunctionBlockReadableOutputs
        {
            get
            {
                // The readable outputs are the named outputs followed by all bit extraction
                // addresses of the word locals.
                return new List<string>(GetFunctionBlockOutputs).Concat(GetWordBitExtractionAddress);
            }
        }

        public IEnumerable<string> GetWordBitExtractionAddress
        {
            get
            {
                List<string> localAddresses = new List<string>();
                // Only internal objects that are UserFunctionWordObject count. Each contributes 16
                // bit addresses, X0 to X15, so two word locals give 32 strings.
                foreach (var local in UserFunctionObjects.OfType<UserFunctionWordObject>())
                {
                    // The leading character of the displayed address is dropped here too, and the
                    // result is upper-cased with the invariant culture.
                    for (int i = 0; i < 16; i++)
                    {
                        //Getting local X1 must return UdfbIndex.V4000:X1
                        localAddresses.Add(String.Format(CultureInfo.InvariantCulture, "{0}.{1}:X{2}",
                        Address, local.DisplayedAddress.Substring(1), i).ToUpperInvariant());
                    }
                }
                return localAddresses;
            }
        }
    }
}
