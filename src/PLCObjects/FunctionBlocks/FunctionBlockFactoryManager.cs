/*
 * Builds and hands out PLC function block instances, using tables filled once when the single
 * shared instance is first built. The constructor scans every loaded assembly for concrete
 * IFunctionBlock classes and instantiates each one once to read its program element type and base
 * address. It then registers, per class, a delegate that reads from a device's technical
 * configuration how many blocks of that class the device allows. The CreateAll and
 * CreateMissingFunctionBlocks methods use that count to make numbered blocks with their index and
 * address set, while the CreateSingle overloads return one bare instance looked up by element type
 * or by address prefix.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Common.CommonCore.Extensions;
    using Common.CommonHelper;
    using DeviceEntities;
    using Program;

    [Serializable]
    public class FunctionBlockFactoryManager : IFunctionBlockFactoryManager
    {
        /// <summary>
        /// Name of the property read by reflection on each discovered class to learn which program
        /// element type it stands for.
        /// </summary>
        private const string ProgramElementTypeName = "ProgramElementType";
        /// <summary>
        /// Filled on the first read of Instance and reused for every later read.
        /// </summary>
        private static FunctionBlockFactoryManager _instance;
        /// <summary>
        /// Maps each discovered program element type to its concrete class; filled by
        /// LoadFunctionBlockTypes.
        /// </summary>
        private readonly Dictionary<ProgramElementTypes, Type> _elementTypesFunctionBlocks;
        /// <summary>
        /// Maps a concrete class to a delegate returning how many blocks of it the given device
        /// allows; only the classes listed in RegisterFunctionBlockFactories have an entry.
        /// </summary>
        private readonly Dictionary<Type, Func<DeviceObject, int>> _elementTypesGetAll;
        /// <summary>
        /// Maps each discovered class to the base address its instance reported, used as the prefix
        /// of every block address of that class.
        /// </summary>
        private readonly Dictionary<Type, string> _baseAddressesFunctionBlocks;
        /// <summary>
        /// Snapshot of the keys of _elementTypesFunctionBlocks, taken right after discovery, for
        /// fast membership tests.
        /// </summary>
        private readonly HashSet<ProgramElementTypes> _functionBlockProgramElementTypes;

        public static IFunctionBlockFactoryManager Instance
        {
            get { return _instance ?? (_instance = new FunctionBlockFactoryManager()); }
        }

        public IEnumerable<string> FunctionBlockBaseAddresses
        {
            // Returns the dictionary's live value collection rather than a copy.
            get { return _baseAddressesFunctionBlocks.Values; }
        }

        public IEnumerable<ProgramElementTypes> FunctionBlockTypes
        {
            get { return _functionBlockProgramElementTypes; }
        }

        private FunctionBlockFactoryManager()
        {
            _elementTypesFunctionBlocks = new Dictionary<ProgramElementTypes, Type>();
            _elementTypesGetAll = new Dictionary<Type, Func<DeviceObject, int>>();
            _baseAddressesFunctionBlocks = new Dictionary<Type, string>();
            LoadFunctionBlockTypes();
            // Must run after LoadFunctionBlockTypes, otherwise the set would be empty and
            // IsFunctionBlock and CreateSingle would reject every type.
            _functionBlockProgramElementTypes = new HashSet<ProgramElementTypes>(_elementTypesFunctionBlocks.Keys);
            RegisterFunctionBlockFactories();
        }

        private void LoadFunctionBlockTypes()
        {
            List<Type> types = new List<Type>();
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                // Abstract classes are excluded because they cannot be instantiated in the loop
                // below.
                types.AddRange(assembly.GetLoadedTypes().Where(item => typeof(IFunctionBlock).IsAssignableFrom(item) && !item.IsAbstract));
            }

            foreach (var type in types)
            {
                // Instanciate the Function Block.
                IFunctionBlock instance = (IFunctionBlock)ReflectionHelper.Instanciate(type);

                // Retreive the ProgramElementType of the Function Block.
                var programElementTypeProperty = type.GetProperty(ProgramElementTypeName);

                // If the Function Block instance is null or the ProgramElementType property is not valid, we continue to the next type.
                if (instance == null || programElementTypeProperty == null)
                {
                    // Such a class is left out of all three tables, so every lookup for it fails
                    // or returns empty.
                    continue;
                }

                // The value comes from a throwaway instance, so it must be fixed per class and not
                // depend on construction arguments.
                ProgramElementTypes programElementType = (ProgramElementTypes)programElementTypeProperty.GetValue(instance, null);

                // Dictionary.Add throws if two classes report the same program element type, which
                // would make the constructor, and so Instance, fail.
                _elementTypesFunctionBlocks.Add(programElementType, instance.GetType());

                // Keyed by the scanned type while the line above uses the instance's runtime type;
                // lookups in GetFunctionBaseAddress rely on these being the same class.
                _baseAddressesFunctionBlocks.Add(type, instance.BaseAddress);
            }
        }

        private void RegisterFunctionBlockFactories()
        {
            // Each entry is a function of the device rather than a fixed number, so the count is
            // read from whichever device is passed at creation time; a class listed here twice
            // would make Add throw.
            _elementTypesGetAll.Add(typeof(PLCObjects.FunctionBlocks.Pto.McAbortTriggerPto), device => device.TechnicalConfiguration.PtoConfiguration.McAbortTriggerPtoMax);
            _elementTypesGetAll.Add(typeof(PLCObjects.FunctionBlocks.Pto.McHaltPto), device => device.TechnicalConfiguration.PtoConfiguration.McHaltPtoMax);
            _elementTypesGetAll.Add(typeof(PLCObjects.FunctionBlocks.Pto.McHomePto), device => device.TechnicalConfiguration.PtoConfiguration.McHomePtoMax);
            _elementTypesGetAll.Add(typeof(PLCObjects.FunctionBlocks.Pto.McMotionTaskPto), device => device.TechnicalConfiguration.PtoConfiguration.McMotionTaskPtoMax);
            _elementTypesGetAll.Add(typeof(PLCObjects.FunctionBlocks.Pto.McMoveAbsolutePto), device => device.TechnicalConfiguration.PtoConfiguration.McMoveAbsPtoMax);
            _elementTypesGetAll.Add(typeof(PLCObjects.FunctionBlocks.Pto.McMoveRelativePto), device => device.TechnicalConfiguration.PtoConfiguration.McMoveRelPtoMax);
            _elementTypesGetAll.Add(typeof(PLCObjects.FunctionBlocks.Pto.McMoveVelocityPto), device => device.TechnicalConfiguration.PtoConfiguration.McMoveVelPtoMax);
            _elementTypesGetAll.Add(typeof(PLCObjects.FunctionBlocks.Pto.McPowerPto), device => device.TechnicalConfiguration.PtoConfiguration.McPowerPtoMax);
            _elementTypesGetAll.Add(typeof(PLCObjects.FunctionBlocks.Pto.McSetPositionPto), device => device.TechnicalConfiguration.PtoConfiguration.McSetPosPtoMax);
            _elementTypesGetAll.Add(typeof(PLCObjects.FunctionBlocks.Pto.McStopPto), device => device.TechnicalConfiguration.PtoConfiguration.McStopPtoMax);
            _elementTypesGetAll.Add(typeof(PLCObjects.FunctionBlocks.Pto.McReadActualPositionPto), device => device.TechnicalConfiguration.PtoConfiguration.McReadActPosPtoMax);
            _elementTypesGetAll.Add(typeof(PLCObjects.FunctionBlocks.Pto.McReadActualVelocityPto), device => device.TechnicalConfiguration.PtoConfiguration.McReadActVelPtoMax);
            _elementTypesGetAll.Add(typeof(PLCObjects.FunctionBlocks.Pto.McReadAxisErrorPto), device => device.TechnicalConfiguration.PtoConfiguration.McReadAxisErrorPtoMax);
            _elementTypesGetAll.Add(typeof(PLCObjects.FunctionBlocks.Pto.McReadMotionStatePto), device => device.TechnicalConfiguration.PtoConfiguration.McReadMotionStatePtoMax);
            _elementTypesGetAll.Add(typeof(PLCObjects.FunctionBlocks.Pto.McReadParameterPto), device => device.TechnicalConfiguration.PtoConfiguration.McReadParPtoMax);
            _elementTypesGetAll.Add(typeof(PLCObjects.FunctionBlocks.Pto.McReadStsPto), device => device.TechnicalConfiguration.PtoConfiguration.McReadStsPtoMax);
            _elementTypesGetAll.Add(typeof(PLCObjects.FunctionBlocks.Pto.McResetPto), device => device.TechnicalConfiguration.PtoConfiguration.McResetPtoMax);
            _elementTypesGetAll.Add(typeof(PLCObjects.FunctionBlocks.Pto.McTouchProbePto), device => device.TechnicalConfiguration.PtoConfiguration.McTouchProbePtoMax);
            _elementTypesGetAll.Add(typeof(PLCObjects.FunctionBlocks.Pto.McWriteParameterPto), device => device.TechnicalConfiguration.PtoConfiguration.McWriteParPtoMax);
            _elementTypesGetAll.Add(typeof(PLCObjects.FunctionBlocks.Com.ReadVarBasic), device => device.TechnicalConfiguration.ComConfiguration.ReadVarBasicMax);
            _elementTypesGetAll.Add(typeof(PLCObjects.FunctionBlocks.Com.SendRecvMsgBasic), device => device.TechnicalConfiguration.ComConfiguration.SendRecvMsgBasicMax);
            _elementTypesGetAll.Add(typeof(PLCObjects.FunctionBlocks.Com.SendRecvSMS), device => device.TechnicalConfiguration.ComConfiguration.SendRecvSmsMax);
            _elementTypesGetAll.Add(typeof(PLCObjects.FunctionBlocks.Com.WriteReadVarBasic), device => device.TechnicalConfiguration.ComConfiguration.WriteReadVarBasicMax);
            _elementTypesGetAll.Add(typeof(PLCObjects.FunctionBlocks.Com.WriteVarBasic), device => device.TechnicalConfiguration.ComConfiguration.WriteVarBasicMax);
            _elementTypesGetAll.Add(typeof(FunctionBlocks.RtcFunctionBlock), device => device.TechnicalConfiguration.RtcMax);
            _elementTypesGetAll.Add(typeof(PLCObjects.FunctionBlocks.Drive.McPowerAtv), device => device.TechnicalConfiguration.DriveTechnicalConfiguration.McPowerAtvMax);
            _elementTypesGetAll.Add(typeof(PLCObjects.FunctionBlocks.Drive.McResetAtv), device => device.TechnicalConfiguration.DriveTechnicalConfiguration.McResetAtvMax);
            _elementTypesGetAll.Add(typeof(PLCObjects.FunctionBlocks.Drive.McJogAtv), device => device.TechnicalConfiguration.DriveTechnicalConfiguration.McJogAtvMax);
            _elementTypesGetAll.Add(typeof(PLCObjects.FunctionBlocks.Drive.McMoveVelocityAtv), device => device.TechnicalConfiguration.DriveTechnicalConfiguration.McMoveVelAtvMax);
            _elementTypesGetAll.Add(typeof(PLCObjects.FunctionBlocks.Drive.McStopAtv), device => device.TechnicalConfiguration.DriveTechnicalConfiguration.McStopAtvMax);
            _elementTypesGetAll.Add(typeof(PLCObjects.FunctionBlocks.Drive.McReadStatusAtv), device => device.TechnicalConfiguration.DriveTechnicalConfiguration.McReadStatusAtvMax);
            _elementTypesGetAll.Add(typeof(PLCObjects.FunctionBlocks.Drive.McReadMotionStateAtv), device => device.TechnicalConfiguration.DriveTechnicalConfiguration.McReadMotionStateAtvMax);
            _elementTypesGetAll.Add(typeof(PLCObjects.FunctionBlocks.DataLogging.DataLoggingBlock), device => device.TechnicalConfiguration.DataLoggingMax);
        }

        /// <summary>
        /// Makes one block per index from start up to but not including end, so end less than or
        /// equal to start gives an empty list.
        /// </summary>
        private IEnumerable<IFunctionBlock> CreateFunctionBlocks(Type functionBlockType, int start, int end)
        {
            List<IFunctionBlock> functionBlocks = new List<IFunctionBlock>();
            for (int i = start; i < end; i++)
            {
                IFunctionBlock newFunctionBlock = ReflectionHelper.Instanciate(functionBlockType) as IFunctionBlock;
                BasePlcObject plcObject = newFunctionBlock as BasePlcObject;

                // Instances that are not BasePlcObject are skipped without error, so the result
                // can hold fewer than end minus start blocks.
                if (plcObject != null)
                {
                    plcObject.Index = i;
                    // The index is appended to the base address string; for a base address "B" and
                    // i = 3 the address becomes "B3".
                    plcObject.Address = newFunctionBlock.BaseAddress + i;
                    // Only blocks made here get their element events subscribed; the CreateSingle
                    // overloads return instances without this step, index or address.
                    newFunctionBlock.SubscribeElementEvents();
                    functionBlocks.Add(newFunctionBlock);
                }
            }

            return functionBlocks;
        }

        public IEnumerable<IFunctionBlock> CreateAll(JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities.DeviceObject device, Type functionBlockType)
        {
            if (device == null)
            {
                throw new ArgumentNullException("device");
            }

            if (functionBlockType == null)
            {
                throw new ArgumentNullException("functionBlockType");
            }

            // A class found by discovery but not registered in RegisterFunctionBlockFactories
            // yields an empty sequence instead of an error.
            if (_elementTypesGetAll.ContainsKey(functionBlockType))
            {
                var max = _elementTypesGetAll[functionBlockType](device);
                // Numbering starts at zero, so a device maximum of 4 yields blocks with indices 0,
                // 1, 2 and 3.
                return CreateFunctionBlocks(functionBlockType, 0, max);
            }
            else
            {
                return new IFunctionBlock[0];
            }
        }

        public IEnumerable<IFunctionBlock> CreateAll(JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities.DeviceObject device, ProgramElementTypes functionBlockType)
        {
            if (device == null)
            {
                throw new ArgumentNullException("device");
            }
          
            // The indexer throws KeyNotFoundException when the element type was never discovered,
            // unlike the Type overload which returns empty.
            return this.CreateAll(device, _elementTypesFunctionBlocks[functionBlockType]);
        }

        public IFunctionBlock CreateSingle(ProgramElementTypes programElementType)
        {
            // Checked first so an unknown type raises NotSupportedException with a readable
            // message instead of KeyNotFoundException from the indexer below.
            if (!_functionBlockProgramElementTypes.Contains(programElementType))
            {
                throw new NotSupportedException(string.Format("{0} is not a valid generic Function Block.", programElementType));
            }

            Type functionBlockType = _elementTypesFunctionBlocks[programElementType];

            return ReflectionHelper.Instanciate(functionBlockType) as IFunctionBlock;
        }

        public IFunctionBlock CreateSingle(string baseAddress)
        {
            // Matches when the given address begins with a stored base address, ignoring case;
            // SingleOrDefault throws InvalidOperationException if more than one base address is a
            // prefix of it.
            var functionBlockType = _baseAddressesFunctionBlocks.SingleOrDefault(address => baseAddress.StartsWith(address.Value, StringComparison.OrdinalIgnoreCase));

            // When nothing matched, SingleOrDefault returns a default pair whose key and value are
            // both null, so this test is what sends the method to return null.
            if (functionBlockType.Key != null && functionBlockType.Value != null)
            {
                return ReflectionHelper.Instanciate(functionBlockType.Key) as IFunctionBlock;
            }

            return null;
        }

        public IEnumerable<IFunctionBlock> CreateMissingFunctionBlocks(JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities.DeviceObject device, ProgramElementTypes functionBlockType, int start, int end)
        {
            // Looks up the class through the element type first, so an element type never
            // discovered throws KeyNotFoundException here.
            if (_elementTypesGetAll.ContainsKey(_elementTypesFunctionBlocks[functionBlockType]))
            {
                var max = _elementTypesGetAll[_elementTypesFunctionBlocks[functionBlockType]](device);

                // The following operation permits the pooling of the most Function Blocks possible even if for any reason, the end offset is out of range of the maximum authorized for the device.
                return CreateFunctionBlocks(_elementTypesFunctionBlocks[functionBlockType], start, Math.Min(end, max));
            }
            else
            {
                return new IFunctionBlock[0];
            }
        }

        public bool IsFunctionBlock(ProgramElementTypes elementType)
        {
            return _functionBlockProgramElementTypes.Contains(elementType);
        }

        public string GetFunctionBaseAddress(ProgramElementTypes functionBlockType)
        {
            // Tested first because the dictionary indexer would throw for an element type that is
            // not a function block.
            if (this.IsFunctionBlock(functionBlockType))
            {
                var type = _elementTypesFunctionBlocks[functionBlockType];
                return _baseAddressesFunctionBlocks[type];
            }
     
            // An empty string marks an element type that is not a function block; callers get no
            // exception.
            return string.Empty;
        }
    }
}
