/*
 * Gathers a project's program units, task settings, PLC object lists and memory allocations into
 * one entity. All of its members are built in the constructor and can only be set privately. Two
 * private getters tie them together: Settings lists the single entities and Collections the lists,
 * each in a fixed order. Children flattens both into one sequence of owned entities, which the
 * deep dirty and clean overrides walk. Load pairs this object's settings and lists with those of
 * another configuration by their position in those same orders.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.UserDefineFunctionBlock;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou
{
    /// <summary>
    /// The software side of a project: its program units by task, its task settings, and the
    /// PLC objects it declares (memory, constants, function block instances, symbols) with the
    /// allocation of each kind of object. The collections are created once and never replaced,
    /// so handlers attached to them stay attached.
    /// </summary>
    public class SoftwareConfiguration : BaseEntity
    {
        /// <summary>
        /// Every member is created here and none is assigned again in this class, so none is null
        /// after construction and a reference taken to one keeps pointing at the live object.
        /// </summary>
        public SoftwareConfiguration()
        {
            MastPous = new ObservableCollection<ProgramOrganizationUnits>();
            PeriodicPous = new ObservableCollection<PeriodicPou>();
            EventPous = new ObservableCollection<EventPou>();
            FreePous = new ObservableCollection<FreePou>();
            UserFunctionPous = new ObservableCollection<UserFunctionPou>();
            UserFunctionBlockPous = new ObservableCollection<UserFunctionBlockPou>();
            MastTask = new MastTaskConfiguration();
            FastTask = new FastTaskConfiguration();
            FunctionBlocks = new FunctionBlockCollection();
            MotionTaskTables = new ObservableCollection<MotionTaskTable>();
            UserDefineFunctionBlocks = new ObservableCollection<UserDefineFunctionBlock>();
            TimersMemoryAllocation = new MemoryAllocationEntity();
            CountersMemoryAllocation = new MemoryAllocationEntity();
            RegistersMemoryAllocation = new MemoryAllocationEntity();
            DrumsMemoryAllocation = new MemoryAllocationEntity();
            SbrsMemoryAllocation = new MemoryAllocationEntity();
            ScsMemoryAllocation = new MemoryAllocationEntity();
            SchsMemoryAllocation = new MemoryAllocationEntity();
            MemoryBitsMemoryAllocation = new MemoryAllocationEntity();
            MemoryWordsMemoryAllocation = new MemoryAllocationEntity();
            ConstantWordsMemoryAllocation = new MemoryAllocationEntity();
            GrafcetSteps = new ObservableCollection<GrafcetStep>();
            CustomSymbols = new ObservableCollection<CustomSymbol>();
            SystemBits = new ObservableCollection<MemoryBit>();
            SystemWords = new ObservableCollection<SystemWord>();
            MemoryBits = new ObservableCollection<MemoryBit>();
            MemoryWords = new ObservableCollection<MemoryWord>();
            MemoryDoubleWords = new ObservableCollection<MemoryDoubleWord>();
            MemoryFloats = new ObservableCollection<MemoryFloat>();
            ConstantWords = new ObservableCollection<ConstantWord>();
            ConstantDoubleWords = new ObservableCollection<ConstantDoubleWord>();
            ConstantMemoryFloats = new ObservableCollection<ConstantFloat>();
            Timers = new ObservableCollection<TimerTM>();
            Counters = new ObservableCollection<Counter>();
            StepCounters = new ObservableCollection<StepCounter>();
            FastCounters = new ObservableCollection<FastCounter>();
            Registers = new ObservableCollection<Register>();
            ShiftBitRegisters = new ObservableCollection<ShiftBitRegister>();
            Drums = new ObservableCollection<Drum>();
            MessageBlocks = new ObservableCollection<MessageBlock>();
            Pids = new ObservableCollection<Pid>();
            ScheduleBlocks = new ObservableCollection<ScheduleBlock>();
        }

        public ObservableCollection<ProgramOrganizationUnits> MastPous { get; private set; }

        public ObservableCollection<PeriodicPou> PeriodicPous { get; private set; }

        public ObservableCollection<EventPou> EventPous { get; private set; }

        public ObservableCollection<FreePou> FreePous { get; private set; }

        public ObservableCollection<UserFunctionPou> UserFunctionPous { get; private set; }

        public ObservableCollection<UserFunctionBlockPou> UserFunctionBlockPous { get; private set; }

        public MastTaskConfiguration MastTask { get; private set; }

        public FastTaskConfiguration FastTask { get; private set; }

        /// <summary>
        /// Appears in Collections as an IList alongside the observable lists, so Load and Children
        /// reach it only through that interface.
        /// </summary>
        public FunctionBlockCollection FunctionBlocks { get; private set; }

        public ObservableCollection<MotionTaskTable> MotionTaskTables { get; private set; }

        public ObservableCollection<UserDefineFunctionBlock> UserDefineFunctionBlocks { get; private set; }

        /// <summary>
        /// The ten allocation entities are settings, not lists: Load copies into them in place
        /// through their own Load.
        /// </summary>
        public MemoryAllocationEntity TimersMemoryAllocation { get; private set; }

        public MemoryAllocationEntity CountersMemoryAllocation { get; private set; }

        public MemoryAllocationEntity RegistersMemoryAllocation { get; private set; }

        public MemoryAllocationEntity DrumsMemoryAllocation { get; private set; }

        public MemoryAllocationEntity SbrsMemoryAllocation { get; private set; }

        public MemoryAllocationEntity ScsMemoryAllocation { get; private set; }

        public MemoryAllocationEntity SchsMemoryAllocation { get; private set; }

        public MemoryAllocationEntity MemoryBitsMemoryAllocation { get; private set; }

        public MemoryAllocationEntity MemoryWordsMemoryAllocation { get; private set; }

        public MemoryAllocationEntity ConstantWordsMemoryAllocation { get; private set; }

        public ObservableCollection<GrafcetStep> GrafcetSteps { get; private set; }

        public ObservableCollection<CustomSymbol> CustomSymbols { get; private set; }

        /// <summary>
        /// SystemBits shares its item type with MemoryBits, but the two are separate lists, and
        /// each is loaded from its counterpart by position.
        /// </summary>
        public ObservableCollection<MemoryBit> SystemBits { get; private set; }

        public ObservableCollection<SystemWord> SystemWords { get; private set; }

        public ObservableCollection<MemoryBit> MemoryBits { get; private set; }

        public ObservableCollection<MemoryWord> MemoryWords { get; private set; }

        public ObservableCollection<MemoryDoubleWord> MemoryDoubleWords { get; private set; }

        public ObservableCollection<MemoryFloat> MemoryFloats { get; private set; }

        public ObservableCollection<ConstantWord> ConstantWords { get; private set; }

        public ObservableCollection<ConstantDoubleWord> ConstantDoubleWords { get; private set; }

        public ObservableCollection<ConstantFloat> ConstantMemoryFloats { get; private set; }

        public ObservableCollection<TimerTM> Timers { get; private set; }

        public ObservableCollection<Counter> Counters { get; private set; }

        public ObservableCollection<StepCounter> StepCounters { get; private set; }

        public ObservableCollection<FastCounter> FastCounters { get; private set; }

        public ObservableCollection<Register> Registers { get; private set; }

        public ObservableCollection<ShiftBitRegister> ShiftBitRegisters { get; private set; }

        public ObservableCollection<Drum> Drums { get; private set; }

        public ObservableCollection<MessageBlock> MessageBlocks { get; private set; }

        public ObservableCollection<Pid> Pids { get; private set; }

        public ObservableCollection<ScheduleBlock> ScheduleBlocks { get; private set; }

        /// <summary>
        /// Every collection of the configuration, in declaration order.
        /// </summary>
        private IEnumerable<IList> Collections
        {
            get
            {
                // A fresh array is built on each read. Load pairs lists by their index in this
                // array, and both sides use this same getter, so the pairing holds. A list left
                // out here is neither loaded nor checked for dirt.
                return new IList[]
                {
                    MastPous, PeriodicPous, EventPous, FreePous, UserFunctionPous, UserFunctionBlockPous, FunctionBlocks,
                    MotionTaskTables, UserDefineFunctionBlocks, GrafcetSteps, CustomSymbols, SystemBits, SystemWords,
                    MemoryBits, MemoryWords, MemoryDoubleWords, MemoryFloats, ConstantWords, ConstantDoubleWords,
                    ConstantMemoryFloats, Timers, Counters, StepCounters, FastCounters, Registers, ShiftBitRegisters,
                    Drums, MessageBlocks, Pids, ScheduleBlocks
                };
            }
        }

        /// <summary>
        /// The settings of the configuration: the tasks and the allocations.
        /// </summary>
        private BaseEntity[] Settings
        {
            get
            {
                // Same rule as Collections: MastTask and FastTask come first, then the
                // allocations. Any setting left out of this array is skipped by Load and by the
                // deep dirty and clean calls.
                return new BaseEntity[]
                {
                    MastTask, FastTask, TimersMemoryAllocation, CountersMemoryAllocation, RegistersMemoryAllocation,
                    DrumsMemoryAllocation, SbrsMemoryAllocation, ScsMemoryAllocation, SchsMemoryAllocation,
                    MemoryBitsMemoryAllocation, MemoryWordsMemoryAllocation, ConstantWordsMemoryAllocation
                };
            }
        }

        /// <summary>
        /// The entities the configuration owns: its settings and every item of its collections.
        /// </summary>
        private IEnumerable<BaseEntity> Children
        {
            // Settings come first, then the items of each list in order. OfType keeps only items
            // that are BaseEntity and skips nulls. The items are read only when the sequence is
            // enumerated.
            get { return Settings.Concat(Collections.SelectMany(collection => collection.OfType<BaseEntity>())); }
        }

        public override void SetDeepClean()
        {
            // Cleans this object's own flags first, then each child through its own SetDeepClean.
            SetClean();
            // ToList enumerates all the lists once up front, so the loop walks a fixed snapshot of
            // the children rather than the live collections.
            foreach (BaseEntity child in Children.ToList())
            {
                child.SetDeepClean();
            }
        }

        public override bool IsDeepDirty()
        {
            // The own flag is checked first. Any stops at the first child found dirty, while a
            // clean configuration walks every setting and every item.
            return Dirty || Children.Any(child => child.IsDeepDirty());
        }

        public override bool IsLocalDeepDirty()
        {
            return LocalDirty || Children.Any(child => child.IsLocalDeepDirty());
        }

        public override void SetLocalDeepClean()
        {
            SetLocalClean();
            // Same snapshot walk as SetDeepClean, for the local flags.
            foreach (BaseEntity child in Children.ToList())
            {
                child.SetLocalDeepClean();
            }
        }

        /// <summary>
        /// Loads another configuration into this one: the settings are loaded in place and each
        /// collection takes the items of its counterpart.
        /// </summary>
        public override void Load(BaseEntity source)
        {
            var src = source as SoftwareConfiguration;
            // A null source, or one of another type, returns at once and leaves this configuration
            // untouched.
            if (src == null)
            {
                return;
            }
            BaseEntity[] settings = Settings;
            BaseEntity[] sourceSettings = src.Settings;
            // Both arrays come from the same getter, so index i is the same kind of setting on
            // both sides, e.g. 0 is MastTask and 2 is TimersMemoryAllocation.
            for (int i = 0; i < settings.Length; i++)
            {
                // Each setting loads in place, so the objects this configuration already holds
                // keep their identity.
                settings[i].Load(sourceSettings[i]);
            }
            // ToArray lets the two sets of lists be indexed side by side; index 6 is
            // FunctionBlocks on both sides.
            IList[] collections = Collections.ToArray();
            IList[] sourceCollections = src.Collections.ToArray();
            for (int i = 0; i < collections.Length; i++)
            {
                // Clearing before adding replaces the list's contents rather than appending to
                // them; on the observable lists, Clear raises a Reset notification and each Add
                // raises its own.
                collections[i].Clear();
                // Items are added in the order the source list yields them, and an empty source
                // list leaves this one empty.
                foreach (object item in sourceCollections[i])
                {
                    collections[i].Add(item);
                }
            }
        }
    }
}
