/*
 * Root metadata record for a whole project. It holds the device list, two cartridge slots, memory
 * and constant variables, function block instances, POU metadata, watch lists, symbols and global
 * properties. Lists with an XmlElement name serialize as flat repeated elements with short names,
 * and the other lists get wrapper elements named after the property. The constructor creates every
 * list empty and sets the trace time base. Cartridge1, Cartridge2, ProjectName, ModemReference,
 * GlobalProperties, SerialLineIoScanner and MultiOperandRanges are left unassigned.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;
using System.Collections.Generic;
using System.Xml.Serialization;
using CustomSymbol = JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.CustomSymbol;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Metadatas
{
    public class MetaDataEntity
    {
        public List<DeviceMetadata> Devices { get; set; }

        /// <summary>
        /// The cartridge slots are kept outside Devices and are not created by the constructor, so
        /// code reading them must handle null.
        /// </summary>
        public DeviceMetadata Cartridge1 { get; set; }
        public DeviceMetadata Cartridge2 { get; set; }

        public string ProjectName { get; set; }

        /// <summary>
        /// XmlSerializer runs the constructor before reading elements, so a document without this
        /// element keeps the Time5Sec default.
        /// </summary>
        public TraceTimeBaseEnum TraceTimeBase { get; set; }

        public string ModemReference { get; set; }

        /// <summary>
        /// Each memory bit is written as its own MB element directly under the root, with no list
        /// wrapper; the attributed lists that follow do the same with their own short names.
        /// </summary>
        [XmlElement(ElementName = "MB")]
        public List<MemoryBit> MemoryBits { get; set; }

        [XmlElement(ElementName = "MW")]
        public List<MemoryWord> MemoryWords { get; set; }

        [XmlElement(ElementName = "MDW")]
        public List<MemoryDoubleWord> MemoryDoubleWords { get; set; }

        [XmlElement(ElementName = "MF")]
        public List<MemoryFloat> MemoryFloats { get; set; }

        [XmlElement(ElementName = "CW")]
        public List<ConstantWord> ConstantWords { get; set; }

        [XmlElement(ElementName = "CDW")]
        public List<ConstantDoubleWord> ConstantDoubleWords { get; set; }

        /// <summary>
        /// This list holds ConstantFloat items under the element name CMW.
        /// </summary>
        [XmlElement(ElementName = "CMW")]
        public List<ConstantFloat> ConstantMemoryFloats { get; set; }

        [XmlElement(ElementName = "T")]
        public List<TimerTM> Timers { get; set; }

        [XmlElement(ElementName = "C")]
        public List<Counter> Counters { get; set; }

        [XmlElement(ElementName = "R")]
        public List<Register> Registers { get; set; }

        [XmlElement(ElementName = "D")]
        public List<Drum> Drums { get; set; }

        [XmlElement(ElementName = "SBR")]
        public List<ShiftBitRegister> ShiftBitRegisters { get; set; }

        [XmlElement(ElementName = "SC")]
        public List<StepCounter> StepCounters { get; set; }

        [XmlElement(ElementName = "SB")]
        public List<ScheduleBlock> ScheduleBlocks { get; set; }

        /// <summary>
        /// Pids and the POU lists below have no XmlElement attribute, so each is serialized inside
        /// a wrapper element named after the property.
        /// </summary>
        public List<Pid> Pids { get; set; }

        public List<UserFunctionPouMetadata> UserFunctionPous { get; set; }

        public List<UserFunctionBlockPouMetadata> UserFunctionBlockPous { get; set; }

        public List<UserFunctionBlockMetadata> UserFunctionBlocks { get; set; }

        /// <summary>
        /// MastIlLadderPous and Subroutines share PouMetadata, but only Subroutines is written flat
        /// as SR elements; this list keeps its wrapper.
        /// </summary>
        public List<PouMetadata> MastIlLadderPous { get; set; }

        public List<GrafcetPouMetadata> GrafcetIlLadderPous { get; set; }

        [XmlElement(ElementName = "SR")]
        public List<PouMetadata> Subroutines { get; set; }

        [XmlElement(ElementName = "FC")]
        public List<FastCounter> FastCounters { get; set; }

        [XmlElement(ElementName = "WL")]
        public List<WatchListEntity> WatchLists { get; set; }

        [XmlElement(ElementName = "CustomSymbols")]
        public List<CustomSymbol> CustomSymbols { get; set; }

        public List<GrafcetStep> GrafcetSteps { get; set; }

        /// <summary>
        /// System bits reuse the MemoryBit type but stay in their own wrapped list, so they never
        /// mix with the flat MB entries in MemoryBits.
        /// </summary>
        public List<MemoryBit> SystemBits { get; set; }

        public List<SystemWord> SystemWords { get; set; }

        public GlobalProperties GlobalProperties { get; set; }

        public List<MessageBlock> MessageBlocks { get; set; }

        public List<FunctionBlockBase> GenericFunctionBlocks { get; set; }

        [XmlElement(ElementName = "MT")]
        public List<MotionTaskTable> MotionTaskTables { get; set; }
        /// <summary>
        /// The constructor does not assign this scanner, so it stays null until it is set or
        /// deserialized.
        /// </summary>
        public PLCObjects.IoScannerEntityBase SerialLineIoScanner { get; set; }

        public List<LoopCondLabelRelationMetadata> LoopCondLabelRelations { get; set; }

        public List<TempMemoryRelationMetadata> TempMemoriesRelations { get; set; }

        public MultiOperandRangesMetadata MultiOperandRanges { get; set; }

        public List<BuscouplerModuleExtensionMetadata> BuscouplerModuleExtensionMetadata { get; set; }

        /// <summary>
        /// Each list starts empty so callers can add to it at once, and XmlSerializer adds
        /// deserialized items to these existing lists.
        /// </summary>
        public MetaDataEntity()
        {
            Devices = new List<DeviceMetadata>();
            MemoryBits = new List<MemoryBit>();
            MemoryWords = new List<MemoryWord>();
            MemoryDoubleWords = new List<MemoryDoubleWord>();
            MemoryFloats = new List<MemoryFloat>();
            ConstantWords = new List<ConstantWord>();
            ConstantDoubleWords = new List<ConstantDoubleWord>();
            ConstantMemoryFloats = new List<ConstantFloat>();
            Timers = new List<TimerTM>();
            Counters = new List<Counter>();
            Registers = new List<Register>();
            Drums = new List<Drum>();
            ShiftBitRegisters = new List<ShiftBitRegister>();
            StepCounters = new List<StepCounter>();
            ScheduleBlocks = new List<ScheduleBlock>();
            Pids = new List<Pid>();
            UserFunctionPous = new List<UserFunctionPouMetadata>();
            UserFunctionBlockPous = new List<UserFunctionBlockPouMetadata>();
            UserFunctionBlocks = new List<UserFunctionBlockMetadata>();
            MastIlLadderPous = new List<PouMetadata>();
            GrafcetIlLadderPous = new List<GrafcetPouMetadata>();
            Subroutines = new List<PouMetadata>();
            FastCounters = new List<FastCounter>();
            WatchLists = new List<WatchListEntity>();
            SystemBits = new List<MemoryBit>();
            SystemWords = new List<SystemWord>();
            GrafcetSteps = new List<GrafcetStep>();
            MessageBlocks = new List<MessageBlock>();
            CustomSymbols = new List<CustomSymbol>();
            MotionTaskTables = new List<MotionTaskTable>();
            LoopCondLabelRelations = new List<LoopCondLabelRelationMetadata>();
            TempMemoriesRelations = new List<TempMemoryRelationMetadata>();
            GenericFunctionBlocks = new List<FunctionBlockBase>();
            // This default applies to new projects and to loaded documents that omit the trace
            // time base.
            TraceTimeBase = TraceTimeBaseEnum.Time5Sec;
            BuscouplerModuleExtensionMetadata = new List<BuscouplerModuleExtensionMetadata>();
        }
    }
}
