/*
 * Holds one PLC's capability limits, memory layout numbers and feature flags as a change-notifying
 * entity, with three sub-configurations and a mapping collection beneath it. Each scalar property
 * writes its backing field and then reports the change by name through the inherited
 * RaisePropertyChanged; some setters do this only when the value actually differs. The Pto and Com
 * sub-configurations are exposed to callers through interface-typed properties and to XML
 * serialization through concrete-typed twin properties. The private Children sequence feeds the
 * four overridden dirty and clean methods, which recurse into each child. Load copies another
 * instance's sub-configurations and scalars into this one through the same setters, so copying
 * raises the same notifications as editing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using JaldeMex.Automation.SoMachineBasic.LanguageModel;
using JaldeMex.Automation.SoMachineBasic.CommonHelper;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    /// <summary>
    /// Technical configuration information for a PLC
    /// </summary>
    public class TechnicalConfiguration : BaseEntity
    {
        #region Private Fields
        /// <summary>
        /// These fields back the public properties below. Until a setter or Load runs, they hold
        /// the CLR defaults of false and 0. No setter in the class checks a range, so negative
        /// counts, zero sizes or a Min above its Max are stored exactly as given.
        /// </summary>
        private bool _internalRtc;
        private int _compatibility;
        private int _fourInputsEventTask;
        private int _grafcetBitsMax;
        private int _memoryConstantWordsMax;
        private int _memoryWordsMax;
        private int _numRelays;
        private int _numRelaysMax;
        private int _numTransistors;
        private int _numTransistorsMax;
        private int _pidAmountMax;
        private int _plcNumberSysBits;
        private int _plcNumberSysWords;
        private int _plcStartAddrSysBits;
        private int _plcType;
        private int _timersMax;
        private int _analogInputPrecision;
        private int _analogOutputPrecision;
        private int _stepCountersMax;
        private int _countersMax;
        private int _drumsMax;
        private int _externalRamSize;
        private int _externalRamSizeWithDisplay;
        private int _externalRamStart;
        private int _internalRamAppStart;
        private int _internalRamSize;
        private int _internalBitsMax;
        private int _scheduleBlocksMax;
        private int _subroutinesMax;
        private int _shiftBitRegistersMax;
        private bool _supportEvents;
        private bool _supportFloatingPoint;
        private bool _supportDoubleWord;
        private int _metadataAreaSize;
        private int _internalEepromSize;
        private int _internalRamStart;
        private int _labelsMax;
        /// <summary>
        /// This field backs the property LfRegistersMax, which raises its notification under the
        /// name LfRegistersMax rather than this field's name. Search by the property name when
        /// tracing listeners or the Load copy.
        /// </summary>
        private int _registersMax;
        private int _numberOf1MsTimerBase;
        private int _fastCounterMax;
        private bool _supportEthIp;
        /// <summary>
        /// The assembly instance and size fields come in Default, Min and Max triples. Nothing in
        /// the class ties a triple together, so a Default of 5 with Min 10 and Max 20 is accepted
        /// and kept.
        /// </summary>
        private int _defaultOutputAssemblyInstance;
        private int _minOutputAssemblyInstance;
        private int _maxOutputAssemblyInstance;
        private int _defaultOutputAssemblySize;
        private int _minOutputAssemblySize;
        private int _maxOutputAssemblySize;
        private int _defaultInputAssemblyInstance;
        private int _minInputAssemblyInstance;
        private int _maxInputAssemblyInstance;
        private int _defaultInputAssemblySize;
        private int _minInputAssemblySize;
        private int _maxInputAssemblySize;
        private bool _supportEthModbusMapping;
        /// <summary>
        /// The holding and input register fields follow the same Default, Min and Max pattern as
        /// the assembly fields above, again with no cross-check among the three values.
        /// </summary>
        private int _defaultHoldingRegister;
        private int _minHoldingRegister;
        private int _maxHoldingRegister;
        private int _defaultInputRegister;
        private int _minInputRegister;
        private int _maxInputRegister;
        private int _defaultAllocatedMemoryBit;
        private int _defaultAllocatedMemoryWord;
        private bool _allowStartWithAutoRunForced;
        private int _ptoMax;
        private int _plsPwmMax;
        private int _freqGenMax;
        private int _modbusIoScanManagerMax;
        /// <summary>
        /// This is the only field of a reference type. The constructor assigns it, the property
        /// below exposes it, and Children and Load both read it through that property.
        /// </summary>
        private PtoIoMappingCollection _ptoIoMappingCollection;
        private int _modbusIoScanDigitalInputMax;
        private int _modbusIoScanDigitalOutputMax;
        private int _modbusIoScanRegisterInputMax;
        private int _modbusIoScanRegisterOutputMax;
        private int _modbusIoScanChannelMax;
        private int _modbusIoScanInitRequestMax;
        private int _rtcMax;
        private int _maxProgramLines;
        private int _dataLoggingMax;
        private int _udfbInstanceMax;
        private int _udfMax;
        private int _udfObjectsMax;
        private int _risingMax;
        private int _fallingMax;
        private int _loopConditionsMax;
        private int _modbusIoScanTM3BCMax;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="TechnicalConfiguration" /> class.
        /// </summary>
        public TechnicalConfiguration()
        {
            // The constructor fills every sub-configuration and the mapping collection, so a new
            // instance never hands out null for these before deserialization replaces them; Load
            // fills them in place.
            PtoConfiguration = new PtoTechnicalConfiguration();
            // XmlSerializer calls this parameterless constructor before applying elements. An
            // element found in the XML therefore replaces the matching instance created here
            // through its property setter, while an absent element leaves the constructor's
            // instance in place.
            ComConfiguration = new ComTechnicalConfiguration();
            DriveTechnicalConfiguration = new DriveTechnicalConfiguration();
            // This assignment writes the field directly, and the PtoIoMappingCollection setter
            // raises no notification anyway, so construction sends out no change events for the
            // collection.
            _ptoIoMappingCollection = new PtoIoMappingCollection();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Configuration of the Pto and Pls Pwm Freq Gen
        /// </summary>
        [XmlIgnore]
        public IPtoTechnicalConfiguration PtoConfiguration { get; set; }

        /// <summary>
        /// Serialization helper for PtoConfiguration
        /// </summary>
        [XmlElement("PtoConfiguration")]
        public PtoTechnicalConfiguration PtoTechnicalConfigurationSerialized
        {
            // The as cast returns null when PtoConfiguration holds an IPtoTechnicalConfiguration
            // implementation other than PtoTechnicalConfiguration. By default, XmlSerializer then
            // writes no PtoConfiguration element. The interface-typed property is marked XmlIgnore
            // because XmlSerializer cannot serialize members typed as an interface.
            get { return this.PtoConfiguration as PtoTechnicalConfiguration; }
            // Deserialization assigns through here, replacing the instance made by the
            // constructor. PtoConfiguration is an auto-property, so the swap raises no change
            // notification.
            set { this.PtoConfiguration = value; }
        }

        /// <summary>
        /// Gets ComConfiguration.
        /// </summary>
        [XmlIgnore]
        public IComTechnicalConfiguration ComConfiguration { get; set; }

        /// <summary>
        /// Serialization helper for ComConfiguration
        /// </summary>
        [XmlElement("ComConfiguration")]
        public ComTechnicalConfiguration ComTechnicalConfigurationSerialized
        {
            // This behaves the same as the Pto helper. A ComConfiguration that is not a
            // ComTechnicalConfiguration serializes as null and produces no ComConfiguration
            // element.
            get { return this.ComConfiguration as ComTechnicalConfiguration; }
            // Deserialization replaces the constructor's Com instance here without raising a
            // notification.
            set { this.ComConfiguration = value; }
        }

        /// <summary>
        /// Configuration of the Drives
        /// </summary>
        public DriveTechnicalConfiguration DriveTechnicalConfiguration { get; set; }

        /// <summary>
        /// Gets or sets MaxProgramLines
        /// </summary>
        public int MaxProgramLines
        {
            // This getter reads the field directly and computes nothing. No property in the class
            // derives its value from another property.
            get { return _maxProgramLines; }
            set
            {
                // Setters of this form store the value and call RaisePropertyChanged without
                // comparing first. Assigning 500 over an existing 500 still raises
                // MaxProgramLines.
                _maxProgramLines = value;
                RaisePropertyChanged("MaxProgramLines");
            }
        }

        /// <summary>
        /// Gets or sets InternalRtc
        /// </summary>
        public bool InternalRtc
        {
            get { return _internalRtc; }
            set
            {
                _internalRtc = value;
                // The name passed to RaisePropertyChanged is a plain string literal that the
                // compiler does not check against the property. Renaming InternalRtc means editing
                // this literal too, or listeners keyed on the name stop matching.
                RaisePropertyChanged("InternalRtc");
            }
        }

        /// <summary>
        /// Gets or sets Compatibility
        /// </summary>
        public int Compatibility
        {
            get { return _compatibility; }
            set
            {
                _compatibility = value;
                // Compatibility is a plain int with no set of allowed values enforced here. Any
                // int, including 0 or a negative number, is stored and announced.
                RaisePropertyChanged("Compatibility");
            }
        }

        /// <summary>
        /// Gets or sets FastCounterMax
        /// </summary>
        public int FastCounterMax
        {
            get { return _fastCounterMax; }
            set
            {
                _fastCounterMax = value;
                // FastCounterMax is independent of CountersMax. Neither setter reads the other, so
                // the two limits can be set in either order.
                RaisePropertyChanged("FastCounterMax");
            }
        }

        /// <summary>
        /// Gets or sets FourInputsEventTask
        /// </summary>
        public int FourInputsEventTask
        {
            get { return _fourInputsEventTask; }
            set
            {
                _fourInputsEventTask = value;
                // This is an int like the other limits, not a bool, so callers may assign any
                // count. The class itself reads it nowhere.
                RaisePropertyChanged("FourInputsEventTask");
            }
        }

        /// <summary>
        /// Gets or sets GrafcetBitsMax
        /// </summary>
        public int GrafcetBitsMax
        {
            get { return _grafcetBitsMax; }
            set
            {
                _grafcetBitsMax = value;
                // This follows the same unconditional store-then-notify pattern as
                // MaxProgramLines.
                RaisePropertyChanged("GrafcetBitsMax");
            }
        }

        /// <summary>
        /// Gets or sets InternalRamStart
        /// </summary>
        public int InternalRamStart
        {
            get { return _internalRamStart; }
            set
            {
                _internalRamStart = value;
                // InternalRamStart, InternalRamAppStart and InternalRamSize are stored separately.
                // No end address or offset is computed from them in this class.
                RaisePropertyChanged("InternalRamStart");
            }
        }

        /// <summary>
        /// Gets or sets LabelsMax
        /// </summary>
        public int LabelsMax
        {
            get { return _labelsMax; }
            set
            {
                _labelsMax = value;
                // LabelsMax raises its own name after storing and does not touch any other limit.
                RaisePropertyChanged("LabelsMax");
            }
        }

        /// <summary>
        /// Gets or sets LfRegistersMax
        /// </summary>
        public int LfRegistersMax
        {
            // The getter and setter both use _registersMax, while the notification name is
            // LfRegistersMax, matching the property.
            get { return _registersMax; }
            set
            {
                _registersMax = value;
                RaisePropertyChanged("LfRegistersMax");
            }
        }

        /// <summary>
        /// Gets or sets MemoryConstantWordsMax
        /// </summary>
        public int MemoryConstantWordsMax
        {
            get { return _memoryConstantWordsMax; }
            set
            {
                // The constant-word limit and the plain word limit are separate fields. Changing
                // one never changes or announces the other.
                _memoryConstantWordsMax = value;
                RaisePropertyChanged("MemoryConstantWordsMax");
            }
        }

        /// <summary>
        /// Gets or sets MemoryWordsMax
        /// </summary>
        public int MemoryWordsMax
        {
            get { return _memoryWordsMax; }
            set
            {
                _memoryWordsMax = value;
                RaisePropertyChanged("MemoryWordsMax");
            }
        }

        /// <summary>
        /// Gets or sets NumRelays
        /// </summary>
        public int NumRelays
        {
            get { return _numRelays; }
            set
            {
                // NumRelays is never compared with NumRelaysMax. Setting NumRelays to 12 while
                // NumRelaysMax is 8 is accepted, and either value can be assigned first.
                _numRelays = value;
                RaisePropertyChanged("NumRelays");
            }
        }

        /// <summary>
        /// Gets or sets NumRelaysMax
        /// </summary>
        public int NumRelaysMax
        {
            get { return _numRelaysMax; }
            set
            {
                _numRelaysMax = value;
                RaisePropertyChanged("NumRelaysMax");
            }
        }

        /// <summary>
        /// Gets or sets NumTransistors
        /// </summary>
        public int NumTransistors
        {
            get { return _numTransistors; }
            set
            {
                // NumTransistors and NumTransistorsMax have the same independence as the relay
                // pair above, with no cap applied between them.
                _numTransistors = value;
                RaisePropertyChanged("NumTransistors");
            }
        }

        /// <summary>
        /// Gets or sets NumTransistorsMax
        /// </summary>
        public int NumTransistorsMax
        {
            get { return _numTransistorsMax; }
            set
            {
                _numTransistorsMax = value;
                RaisePropertyChanged("NumTransistorsMax");
            }
        }

        /// <summary>
        /// Gets or sets PidAmountMax
        /// </summary>
        public int PidAmountMax
        {
            get { return _pidAmountMax; }
            set
            {
                // PidAmountMax follows the unconditional notification pattern, so a Load that
                // copies an equal value still raises PidAmountMax.
                _pidAmountMax = value;
                RaisePropertyChanged("PidAmountMax");
            }
        }

        /// <summary>
        /// Gets or sets PlcNumberSysBits
        /// </summary>
        public int PlcNumberSysBits
        {
            get { return _plcNumberSysBits; }
            set
            {
                // PlcNumberSysBits, PlcNumberSysWords and PlcStartAddrSysBits are unrelated fields
                // here. A start address plus a count is never summed or checked in this class.
                _plcNumberSysBits = value;
                RaisePropertyChanged("PlcNumberSysBits");
            }
        }

        /// <summary>
        /// Gets or sets PlcNumberSysWords
        /// </summary>
        public int PlcNumberSysWords
        {
            get { return _plcNumberSysWords; }
            set
            {
                _plcNumberSysWords = value;
                RaisePropertyChanged("PlcNumberSysWords");
            }
        }

        /// <summary>
        /// Gets or sets PlcStartAddrSysBits
        /// </summary>
        public int PlcStartAddrSysBits
        {
            get { return _plcStartAddrSysBits; }
            set
            {
                _plcStartAddrSysBits = value;
                RaisePropertyChanged("PlcStartAddrSysBits");
            }
        }

        /// <summary>
        /// Gets or sets PlcType
        /// </summary>
        public int PlcType
        {
            get { return _plcType; }
            set
            {
                // PlcType is stored as a raw int. The class attaches no meaning to particular
                // values and switches on none of them.
                _plcType = value;
                RaisePropertyChanged("PlcType");
            }
        }

        /// <summary>
        /// Gets or sets TimersMax
        /// </summary>
        public int TimersMax
        {
            get { return _timersMax; }
            set
            {
                // TimersMax is separate from NumberOf1MsTimerBase. Neither setter reads the other.
                _timersMax = value;
                RaisePropertyChanged("TimersMax");
            }
        }

        /// <summary>
        /// Gets or sets AnalogInputPrecision
        /// </summary>
        public int AnalogInputPrecision
        {
            get { return _analogInputPrecision; }
            set
            {
                // The analog input and output precision values are independent ints that are
                // stored and announced as given.
                _analogInputPrecision = value;
                RaisePropertyChanged("AnalogInputPrecision");
            }
        }

        /// <summary>
        /// Gets or sets AnalogOutputPrecision
        /// </summary>
        public int AnalogOutputPrecision
        {
            get { return _analogOutputPrecision; }
            set
            {
                _analogOutputPrecision = value;
                RaisePropertyChanged("AnalogOutputPrecision");
            }
        }

        /// <summary>
        /// Gets or sets StepCountersMax
        /// </summary>
        public int StepCountersMax
        {
            get { return _stepCountersMax; }
            set
            {
                // StepCountersMax is separate from CountersMax and FastCounterMax, with one field
                // each and no shared total.
                _stepCountersMax = value;
                RaisePropertyChanged("StepCountersMax");
            }
        }

        /// <summary>
        /// Gets or sets CountersMax
        /// </summary>
        public int CountersMax
        {
            get { return _countersMax; }
            set
            {
                _countersMax = value;
                RaisePropertyChanged("CountersMax");
            }
        }

        /// <summary>
        /// Gets or sets DrumsMax
        /// </summary>
        public int DrumsMax
        {
            get { return _drumsMax; }
            set
            {
                // DrumsMax follows the same unconditional pattern as the other limits.
                _drumsMax = value;
                RaisePropertyChanged("DrumsMax");
            }
        }

        /// <summary>
        /// Gets or sets ExternalRamSize
        /// </summary>
        public int ExternalRamSize
        {
            get { return _externalRamSize; }
            set
            {
                // ExternalRamSize and ExternalRamSizeWithDisplay are two independent fields. The
                // class never chooses between them, so whichever one a caller reads is the one
                // that applies.
                _externalRamSize = value;
                RaisePropertyChanged("ExternalRamSize");
            }
        }

        /// <summary>
        /// Gets or sets ExternalRamSizeWithDisplay
        /// </summary>
        public int ExternalRamSizeWithDisplay
        {
            get { return _externalRamSizeWithDisplay; }
            set
            {
                _externalRamSizeWithDisplay = value;
                RaisePropertyChanged("ExternalRamSizeWithDisplay");
            }
        }

        /// <summary>
        /// Gets or sets ExternalRamStart
        /// </summary>
        public int ExternalRamStart
        {
            get { return _externalRamStart; }
            set
            {
                // ExternalRamStart is kept apart from the external sizes, with no address range
                // built from them here.
                _externalRamStart = value;
                RaisePropertyChanged("ExternalRamStart");
            }
        }

        /// <summary>
        /// Gets or sets InternalRamAppStart
        /// </summary>
        public int InternalRamAppStart
        {
            get { return _internalRamAppStart; }
            set
            {
                // InternalRamAppStart is not checked against InternalRamStart or InternalRamSize.
                // An application start outside that span is stored unchanged.
                _internalRamAppStart = value;
                RaisePropertyChanged("InternalRamAppStart");
            }
        }

        /// <summary>
        /// Gets or sets InternalRamSize
        /// </summary>
        public int InternalRamSize
        {
            get { return _internalRamSize; }
            set
            {
                _internalRamSize = value;
                RaisePropertyChanged("InternalRamSize");
            }
        }

        /// <summary>
        /// Gets or sets InternalBitsMax
        /// </summary>
        public int InternalBitsMax
        {
            get { return _internalBitsMax; }
            set
            {
                _internalBitsMax = value;
                RaisePropertyChanged("InternalBitsMax");
            }
        }

        /// <summary>
        /// Gets or sets MetadataAreaSize
        /// </summary>
        public int MetadataAreaSize
        {
            get { return _metadataAreaSize; }
            set
            {
                // MetadataAreaSize is not subtracted from, or otherwise combined with, any RAM or
                // EEPROM size in this class.
                _metadataAreaSize = value;
                RaisePropertyChanged("MetadataAreaSize");
            }
        }

        /// <summary>
        /// Gets or sets InternalEepromSize
        /// </summary>
        public int InternalEepromSize
        {
            get { return _internalEepromSize; }
            set
            {
                _internalEepromSize = value;
                RaisePropertyChanged("InternalEepromSize");
            }
        }

        /// <summary>
        /// Gets or sets ScheduleBlocksMax
        /// </summary>
        public int ScheduleBlocksMax
        {
            get { return _scheduleBlocksMax; }
            set
            {
                // ScheduleBlocksMax, ShiftBitRegistersMax and SubroutinesMax each keep a single
                // count, with the same store-then-notify setter.
                _scheduleBlocksMax = value;
                RaisePropertyChanged("ScheduleBlocksMax");
            }
        }

        /// <summary>
        /// Gets or sets ShiftBitRegistersMax
        /// </summary>
        public int ShiftBitRegistersMax
        {
            get { return _shiftBitRegistersMax; }
            set
            {
                _shiftBitRegistersMax = value;
                RaisePropertyChanged("ShiftBitRegistersMax");
            }
        }

        /// <summary>
        /// Gets or sets SubroutinesMax
        /// </summary>
        public int SubroutinesMax
        {
            get { return _subroutinesMax; }
            set
            {
                _subroutinesMax = value;
                RaisePropertyChanged("SubroutinesMax");
            }
        }

        /// <summary>
        /// Gets or sets SupportDoubleWord
        /// </summary>
        public bool SupportDoubleWord
        {
            get { return _supportDoubleWord; }
            set
            {
                // The capability bools SupportDoubleWord, SupportEvents, SupportFloatingPoint and
                // SupportEthIp notify unconditionally. Assigning false over false still raises the
                // name.
                _supportDoubleWord = value;
                RaisePropertyChanged("SupportDoubleWord");
            }
        }

        /// <summary>
        /// Gets or sets SupportEvents
        /// </summary>
        public bool SupportEvents
        {
            get { return _supportEvents; }
            set
            {
                // SupportEvents is not linked to FourInputsEventTask. Turning it off leaves that
                // count as it was.
                _supportEvents = value;
                RaisePropertyChanged("SupportEvents");
            }
        }

        /// <summary>
        /// Gets or sets SupportFloatingPoint
        /// </summary>
        public bool SupportFloatingPoint
        {
            get { return _supportFloatingPoint; }
            set
            {
                _supportFloatingPoint = value;
                RaisePropertyChanged("SupportFloatingPoint");
            }
        }

        /// <summary>
        /// Gets or sets NumberOf1MsTimerBase
        /// </summary>
        public int NumberOf1MsTimerBase
        {
            get { return _numberOf1MsTimerBase; }
            set
            {
                // NumberOf1MsTimerBase is an int count, not a flag, and is announced on every
                // assignment.
                _numberOf1MsTimerBase = value;
                RaisePropertyChanged("NumberOf1MsTimerBase");
            }
        }

        /// <summary>
        /// Gets or sets SupportEthIp
        /// </summary>
        public bool SupportEthIp
        {
            get { return _supportEthIp; }
            set
            {
                // SupportEthIp does not gate the assembly instance and size properties. Those stay
                // readable and writable whatever this flag holds.
                _supportEthIp = value;
                RaisePropertyChanged("SupportEthIp");
            }
        }

        /// <summary>
        /// Gets or sets DefaultOutputAssemblyInstance
        /// </summary>
        public int DefaultOutputAssemblyInstance
        {
            get { return _defaultOutputAssemblyInstance; }
            set
            {
                // DefaultOutputAssemblyInstance uses the unconditional form, while its Min and Max
                // partners below compare before writing.
                _defaultOutputAssemblyInstance = value;
                RaisePropertyChanged("DefaultOutputAssemblyInstance");
            }
        }

        /// <summary>
        /// Gets or sets MinOutputAssemblyInstance
        /// </summary>
        public int MinOutputAssemblyInstance
        {
            get { return _minOutputAssemblyInstance;}
            set
            {
                // From here, the Min and Max assembly setters compare before writing. Setting 100
                // over 100 raises nothing, while setting 101 stores it and raises
                // MinOutputAssemblyInstance once.
                if (value != _minOutputAssemblyInstance)
                {
                    _minOutputAssemblyInstance = value;
                    RaisePropertyChanged("MinOutputAssemblyInstance");
                }
            }
        }

        /// <summary>
        /// Gets or sets MaxOutputAssemblyInstance
        /// </summary>
        public int MaxOutputAssemblyInstance
        {
            get { return _maxOutputAssemblyInstance; }
            set
            {
                // This has the same guard as the Min setter. It does not compare against
                // MinOutputAssemblyInstance, so Max may end up below Min.
                if (value != _maxOutputAssemblyInstance)
                {
                    _maxOutputAssemblyInstance = value;
                    RaisePropertyChanged("MaxOutputAssemblyInstance");
                }
            }
        }

        /// <summary>
        /// Gets or sets DefaultInputAssemblyInstance
        /// </summary>
        public int DefaultInputAssemblyInstance
        {
            get { return _defaultInputAssemblyInstance; }
            set
            {
                // DefaultInputAssemblyInstance is unguarded, like the output default, and so
                // notifies even for an equal value.
                _defaultInputAssemblyInstance = value;
                RaisePropertyChanged("DefaultInputAssemblyInstance");
            }
        }

        /// <summary>
        /// Gets or sets MinInputAssemblyInstance
        /// </summary>
        public int MinInputAssemblyInstance
        {
            get { return _minInputAssemblyInstance; }
            set
            {
                if (value != _minInputAssemblyInstance)
                {
                    _minInputAssemblyInstance = value;
                    RaisePropertyChanged("MinInputAssemblyInstance");
                }
            }
        }

        /// <summary>
        /// Gets or sets MaxInputAssemblyInstance
        /// </summary>
        public int MaxInputAssemblyInstance
        {
            get { return _maxInputAssemblyInstance; }
            set
            {
                if (value != _maxInputAssemblyInstance)
                {
                    _maxInputAssemblyInstance = value;
                    RaisePropertyChanged("MaxInputAssemblyInstance");
                }
            }
        }

        /// <summary>
        /// Gets or sets DefaultOutputAssemblySize
        /// </summary>
        public int DefaultOutputAssemblySize
        {
            get { return _defaultOutputAssemblySize; }
            set
            {
                // The size defaults, both output and input, use the unconditional form. Only the
                // sizes' Min and Max are guarded.
                _defaultOutputAssemblySize = value;
                RaisePropertyChanged("DefaultOutputAssemblySize");
            }
        }

        /// <summary>
        /// Gets or sets MinOutputAssemblySize
        /// </summary>
        public int MinOutputAssemblySize
        {
            get { return _minOutputAssemblySize; }
            set
            {
                // The guard compares with the stored field only. Min 0 and Max 0 are both
                // accepted, as is any inverted pair.
                if (value != _minOutputAssemblySize)
                {
                    _minOutputAssemblySize = value;
                    RaisePropertyChanged("MinOutputAssemblySize");
                }
            }
        }

        /// <summary>
        /// Gets or sets MaxOutputAssemblySize
        /// </summary>
        public int MaxOutputAssemblySize
        {
            get { return _maxOutputAssemblySize; }
            set
            {
                if (value != _maxOutputAssemblySize)
                {
                    _maxOutputAssemblySize = value;
                    RaisePropertyChanged("MaxOutputAssemblySize");
                }
            }
        }

        /// <summary>
        /// Gets or sets DefaultInputAssemblySize
        /// </summary>
        public int DefaultInputAssemblySize
        {
            get { return _defaultInputAssemblySize; }
            set
            {
                // DefaultInputAssemblySize notifies on every assignment, unlike
                // MinInputAssemblySize and MaxInputAssemblySize.
                _defaultInputAssemblySize = value;
                RaisePropertyChanged("DefaultInputAssemblySize");
            }
        }

        /// <summary>
        /// Gets or sets MinInputAssemblySize
        /// </summary>
        public int MinInputAssemblySize
        {
            get { return _minInputAssemblySize; }
            set
            {
                if (value != _minInputAssemblySize)
                {
                    _minInputAssemblySize = value;
                    RaisePropertyChanged("MinInputAssemblySize");
                }
            }
        }

        /// <summary>
        /// Gets or sets MaxInputAssemblySize
        /// </summary>
        public int MaxInputAssemblySize
        {
            get { return _maxInputAssemblySize; }
            set
            {
                if (value != _maxInputAssemblySize)
                {
                    _maxInputAssemblySize = value;
                    RaisePropertyChanged("MaxInputAssemblySize");
                }
            }
        }

        /// <summary>
        /// Gets or sets SupportEthModbusMapping
        /// </summary>
        public bool SupportEthModbusMapping
        {
            get { return _supportEthModbusMapping; }
            set
            {
                // SupportEthModbusMapping compares before writing, unlike SupportEthIp above, so
                // re-applying the same flag raises nothing.
                if (value != _supportEthModbusMapping)
                {
                    _supportEthModbusMapping = value;
                    RaisePropertyChanged("SupportEthModbusMapping");
                }
            }
        }

        /// <summary>
        /// Gets or sets DefaultHoldingRegister
        /// </summary>
        public int DefaultHoldingRegister
        {
            get { return _defaultHoldingRegister; }
            set
            {
                // All three holding register properties, Default included, are guarded, unlike the
                // assembly defaults. Reassigning an equal Default here stays silent.
                if (value != _defaultHoldingRegister)
                {
                    _defaultHoldingRegister = value;
                    RaisePropertyChanged("DefaultHoldingRegister");
                }
            }
        }

        /// <summary>
        /// Gets or sets MinHoldingRegister
        /// </summary>
        public int MinHoldingRegister
        {
            get { return _minHoldingRegister; }
            set
            {
                if (value != _minHoldingRegister)
                {
                    _minHoldingRegister = value;
                    RaisePropertyChanged("MinHoldingRegister");
                }
            }
        }

        /// <summary>
        /// Gets or sets MaxHoldingRegister
        /// </summary>
        public int MaxHoldingRegister
        {
            get { return _maxHoldingRegister; }
            set
            {
                if (value != _maxHoldingRegister)
                {
                    _maxHoldingRegister = value;
                    RaisePropertyChanged("MaxHoldingRegister");
                }
            }
        }

        /// <summary>
        /// Gets or sets DefaultInputRegister
        /// </summary>
        public int DefaultInputRegister
        {
            get { return _defaultInputRegister; }
            set
            {
                // The input register Default is guarded like its Min and Max. Equal values raise
                // no notification, and no value is checked against the others.
                if (value != _defaultInputRegister)
                {
                    _defaultInputRegister = value;
                    RaisePropertyChanged("DefaultInputRegister");
                }
            }
        }

        /// <summary>
        /// Gets or sets MinInputRegister
        /// </summary>
        public int MinInputRegister
        {
            get { return _minInputRegister; }
            set
            {
                if (value != _minInputRegister)
                {
                    _minInputRegister = value;
                    RaisePropertyChanged("MinInputRegister");
                }
            }
        }

        /// <summary>
        /// Gets or sets MaxInputRegister
        /// </summary>
        public int MaxInputRegister
        {
            get { return _maxInputRegister; }
            set
            {
                if (value != _maxInputRegister)
                {
                    _maxInputRegister = value;
                    RaisePropertyChanged("MaxInputRegister");
                }
            }
        }

        /// <summary>
        /// Gets or sets DefaultAllocatedMemoryBit
        /// </summary>
        public int DefaultAllocatedMemoryBit
        {
            get { return _defaultAllocatedMemoryBit; }
            set
            {
                // The two allocated-memory defaults go back to the unconditional form and are not
                // checked against MemoryWordsMax or InternalBitsMax.
                _defaultAllocatedMemoryBit = value;
                RaisePropertyChanged("DefaultAllocatedMemoryBit");
            }
        }

        /// <summary>
        /// Gets or sets DefaultAllocatedMemoryWord
        /// </summary>
        public int DefaultAllocatedMemoryWord
        {
            get { return _defaultAllocatedMemoryWord; }
            set
            {
                _defaultAllocatedMemoryWord = value;
                RaisePropertyChanged("DefaultAllocatedMemoryWord");
            }
        }

        /// <summary>
        /// Gets or sets AllowStartWithAutoRunForced
        /// </summary>
        public bool AllowStartWithAutoRunForced
        {
            get { return _allowStartWithAutoRunForced; }
            set
            {
                // The comparison puts the field first but is equivalent to the guarded setters
                // above: a notification is raised only when the flag actually flips.
                if (_allowStartWithAutoRunForced != value)
                {
                    _allowStartWithAutoRunForced = value;
                    RaisePropertyChanged("AllowStartWithAutoRunForced");
                }
            }
        }


        /// <summary>
        /// Gets or sets PtoMax
        /// </summary>
        public int PtoMax
        {
            get { return _ptoMax; }
            set
            {
                // PtoMax, PlsPwmMax and FreqGenMax are plain counts. Nothing here compares them
                // with the entries in PtoIoMappingCollection or with PtoConfiguration.
                _ptoMax = value;
                RaisePropertyChanged("PtoMax");
            }
        }

        /// <summary>
        /// Gets or sets PlsPwmMax
        /// </summary>
        public int PlsPwmMax
        {
            get { return _plsPwmMax; }
            set
            {
                _plsPwmMax = value;
                RaisePropertyChanged("PlsPwmMax");
            }
        }
        
        /// <summary>
        /// Gets or sets FreqGenMax
        /// </summary>
        public int FreqGenMax
        {
            get { return _freqGenMax; }
            set
            {
                _freqGenMax = value;
                RaisePropertyChanged("FreqGenMax");
            }
        }

        /// <summary>
        /// Gets or sets PtoIoMappingCollection
        /// </summary>
        public PtoIoMappingCollection PtoIoMappingCollection
        {
            // This returns the owned collection. The constructor sets it, so it is non-null until
            // a caller assigns something else.
            get { return _ptoIoMappingCollection; }
            // This setter only swaps the reference, with no notification and no null check. A null
            // drops the collection from Children, so the deep dirty and clean methods skip it, but
            // Load calls Load on it directly and needs it non-null.
            set { _ptoIoMappingCollection = value; }
        }

        /// <summary>
        /// Gets or sets ModbusIoScanManagerMax
        /// </summary>
        public int ModbusIoScanManagerMax
        {
            get { return _modbusIoScanManagerMax; }
            set
            {
                // The ModbusIoScan limits that follow are independent ints with the unconditional
                // setter. No total across manager, channel and request counts is kept.
                _modbusIoScanManagerMax = value;
                RaisePropertyChanged("ModbusIoScanManagerMax");
            }
        }

        /// <summary>
        /// Gets or sets ModbusIoScanDigitalInputMax
        /// </summary>
        public int ModbusIoScanDigitalInputMax
        {
            get { return _modbusIoScanDigitalInputMax; }
            set
            {
                // The digital input and output limits are separate from the register input and
                // output limits. Changing one kind leaves the other untouched.
                _modbusIoScanDigitalInputMax = value;
                RaisePropertyChanged("ModbusIoScanDigitalInputMax");
            }
        }

        /// <summary>
        /// Gets or sets ModbusIoScanDigitalOutputMax
        /// </summary>
        public int ModbusIoScanDigitalOutputMax
        {
            get { return _modbusIoScanDigitalOutputMax; }
            set
            {
                _modbusIoScanDigitalOutputMax = value;
                RaisePropertyChanged("ModbusIoScanDigitalOutputMax");
            }
        }

        /// <summary>
        /// Gets or sets ModbusIoScanRegisterInputMax
        /// </summary>
        public int ModbusIoScanRegisterInputMax
        {
            get { return _modbusIoScanRegisterInputMax; }
            set
            {
                _modbusIoScanRegisterInputMax = value;
                RaisePropertyChanged("ModbusIoScanRegisterInputMax");
            }
        }

        /// <summary>
        /// Gets or sets ModbusIoScanRegisterOutputMax
        /// </summary>
        public int ModbusIoScanRegisterOutputMax
        {
            get { return _modbusIoScanRegisterOutputMax; }
            set
            {
                _modbusIoScanRegisterOutputMax = value;
                RaisePropertyChanged("ModbusIoScanRegisterOutputMax");
            }
        }

        /// <summary>
        /// Gets or sets ModbusIoScanChannelMax
        /// </summary>
        public int ModbusIoScanChannelMax
        {
            get { return _modbusIoScanChannelMax; }
            set
            {
                // ModbusIoScanChannelMax is not compared with ModbusIoScanManagerMax, so either
                // may be larger.
                _modbusIoScanChannelMax = value;
                RaisePropertyChanged("ModbusIoScanChannelMax");
            }
        }

        /// <summary>
        /// Gets or sets ModbusIoScanInitRequestMax
        /// </summary>
        public int ModbusIoScanInitRequestMax
        {
            get { return _modbusIoScanInitRequestMax; }
            set
            {
                // ModbusIoScanInitRequestMax is stored and announced like the other scan limits.
                _modbusIoScanInitRequestMax = value;
                RaisePropertyChanged("ModbusIoScanInitRequestMax");
            }
        }

        /// <summary>
        /// Gets or sets RTC max
        /// </summary>
        public int RtcMax
        {
            get { return _rtcMax; }
            set
            {
                // RtcMax is not tied to the InternalRtc flag. A count is kept even when that flag
                // is false.
                _rtcMax = value;
                RaisePropertyChanged("RtcMax");
            }
        }

        /// <summary>
        /// Gets or sets DataLoggingMax
        /// </summary>
        public int DataLoggingMax
        {
            get { return _dataLoggingMax; }
            set
            {
                // DataLoggingMax follows the standard unconditional pattern.
                _dataLoggingMax = value;
                RaisePropertyChanged("DataLoggingMax");
            }
        }

        /// <summary>
        /// Gets or sets UdfbInstanceMax
        /// </summary>
        public int UdfbInstanceMax
        {
            get { return _udfbInstanceMax; }
            set
            {
                // UdfbInstanceMax is separate from UdfMax and UdfObjectsMax, with no shared budget
                // computed from them.
                _udfbInstanceMax = value;
                RaisePropertyChanged("UdfbInstanceMax");
            }
        }
        
        /// <summary>
        /// Gets or sets ModbusIoScanTM3BCMax
        /// </summary>
        public int ModbusIoScanTM3BCMax
        {
            get { return _modbusIoScanTM3BCMax; }
            set
            {
                // This is declared after UdfbInstanceMax, away from the other ModbusIoScan
                // properties, but it behaves like them and is copied by Load in the same way.
                _modbusIoScanTM3BCMax = value;
                RaisePropertyChanged("ModbusIoScanTM3BCMax");
            }
        }

        /// <summary>
        /// Gets or sets number of UDF max
        /// </summary>        
        public int UdfMax
        {
            get { return _udfMax; }
            set
            {
                // UdfMax and UdfObjectsMax are independent counts, so objects per UDF are not
                // derived from them here.
                _udfMax = value;
                RaisePropertyChanged("UdfMax");
            }
        }

        /// <summary>
        /// Gets or sets number of UDF objects max       
        /// </summary>        
        public int UdfObjectsMax
        {
            get { return _udfObjectsMax; }
            set
            {
                _udfObjectsMax = value;
                RaisePropertyChanged("UdfObjectsMax");
            }
        }

        /// <summary>
        /// Gets or sets number of Rising max     
        /// </summary>        
        public int RisingMax
        {
            get { return _risingMax; }
            set
            {
                // RisingMax and FallingMax each hold their own limit. Neither caps or mirrors the
                // other.
                _risingMax = value;
                RaisePropertyChanged("RisingMax");
            }
        }

        /// <summary>
        /// Gets or sets number of Falling max
        /// </summary>        
        public int FallingMax
        {
            get { return _fallingMax; }
            set
            {
                _fallingMax = value;
                RaisePropertyChanged("FallingMax");
            }
        }

        /// <summary>
        /// Gets or sets number of LoopConditions max
        /// </summary>        
        public int LoopConditionsMax
        {
            get { return _loopConditionsMax; }
            set
            {
                // LoopConditionsMax is the last scalar property and uses the same unconditional
                // setter.
                _loopConditionsMax = value;
                RaisePropertyChanged("LoopConditionsMax");
            }
        }
        #endregion

        #region BaseEntity

        /// <summary>
        /// The sub-configurations and the mapping collection this configuration owns.
        /// </summary>
        private IEnumerable<BaseEntity> Children
        {
            get
            {
                // This builds a fresh four-entry array on every access and filters it lazily, so
                // each enumeration re-reads the properties and sees any replacement made through
                // their setters. The as casts turn a Pto or Com implementation that is not a
                // BaseEntity into null, which the Where filter then drops. Drive and mapping
                // entries need no cast, because the implicitly typed array requires them to
                // convert to BaseEntity already.
                return new[] { PtoConfiguration as BaseEntity, ComConfiguration as BaseEntity, DriveTechnicalConfiguration, PtoIoMappingCollection }.Where(child => child != null);
            }
        }

        /// <summary>
        /// Sets the Internal State to Clean, recursively setting all children IsDeepDirty
        /// </summary>
        public override void SetDeepClean()
        {
            // The inherited SetClean clears this object's own state first. Each non-null child
            // then cleans itself and its descendants, in the order Pto, Com, Drive, mapping
            // collection.
            SetClean();
            foreach (BaseEntity child in Children)
            {
                child.SetDeepClean();
            }
        }

        /// <summary>
        /// Determines if there was a change in value in the object or any of its children
        /// </summary>
        /// <returns>True if anything is IsDirty</returns>
        public override bool IsDeepDirty()
        {
            // This short-circuits. When Dirty is true, no child is asked, and Any stops at the
            // first child that reports true. For example, with Dirty false, Pto clean and Com
            // dirty, the Drive configuration and the mapping collection are never queried.
            return Dirty || Children.Any(child => child.IsDeepDirty());
        }

        /// <summary>
        /// Determines if there was a change in value in the object or is IsLocalDirty set recursively
        /// </summary>
        /// <returns>True if anything is IsDirty</returns>
        public override bool IsLocalDeepDirty()
        {
            // This mirrors IsDeepDirty but reads LocalDirty and the children's local checks. The
            // two answers can differ, because each method consults its own flag.
            return LocalDirty || Children.Any(child => child.IsLocalDeepDirty());
        }

        /// <summary>
        /// Sets the IsDirty to Clean, recursively setting all children IsLocalDeepDirty
        /// </summary>
        public override void SetLocalDeepClean()
        {
            // This has the same shape as SetDeepClean but clears the local flag through
            // SetLocalClean before recursing. This class never calls the two clean methods
            // together.
            this.SetLocalClean();
            foreach (BaseEntity child in Children)
            {
                child.SetLocalDeepClean();
            }
        }

        /// <summary>
        /// Copies the state of the specified source
        /// </summary>
        /// <param name="source">Source to copy from</param>
        public override void Load(BaseEntity source)
        {
            // The as cast yields null both for a null source and for any BaseEntity that is not a
            // TechnicalConfiguration.
            TechnicalConfiguration source1 = source as TechnicalConfiguration;

            // When the cast fails, the method returns without changing anything and without
            // throwing, so a wrong source type goes unnoticed by the caller.
            if (source1 != null)
            {
                // The three sub-configurations and the mapping collection are loaded into this
                // object's own instances, so this object shares none of them with the source.
                ((BaseEntity)PtoConfiguration).Load(source1.PtoConfiguration as BaseEntity);
                ((BaseEntity)ComConfiguration).Load(source1.ComConfiguration as BaseEntity);
                // The Pto and Com lines above cast this object's configurations to BaseEntity
                // directly, so both must be BaseEntity instances here or the cast throws. Drive
                // and mapping need no cast. Each of the four must be non-null on this side.
                DriveTechnicalConfiguration.Load(source1.DriveTechnicalConfiguration);
                PtoIoMappingCollection.Load(source1.PtoIoMappingCollection);
                // Scalars are copied through the public setters, not the fields, so each copy
                // passes through RaisePropertyChanged. Unconditional setters notify even when
                // source and target already agree, while guarded ones such as
                // MinOutputAssemblyInstance notify only on a real difference.
                InternalRtc = source1.InternalRtc;
                Compatibility = source1.Compatibility;
                CountersMax = source1.CountersMax;
                FastCounterMax = source1.FastCounterMax;
                DrumsMax = source1.DrumsMax;
                ExternalRamSize = source1.ExternalRamSize;
                ExternalRamSizeWithDisplay = source1.ExternalRamSizeWithDisplay;
                ExternalRamStart = source1.ExternalRamStart;
                FourInputsEventTask = source1.FourInputsEventTask;
                GrafcetBitsMax = source1.GrafcetBitsMax;
                InternalBitsMax = source1.InternalBitsMax;
                InternalEepromSize = source1.InternalEepromSize;
                MetadataAreaSize = source1.MetadataAreaSize;
                InternalRamAppStart = source1.InternalRamAppStart;
                InternalRamSize = source1.InternalRamSize;
                InternalRamStart = source1.InternalRamStart;
                LabelsMax = source1.LabelsMax;
                LfRegistersMax = source1.LfRegistersMax;
                MemoryConstantWordsMax = source1.MemoryConstantWordsMax;
                MemoryWordsMax = source1.MemoryWordsMax;
                NumRelays = source1.NumRelays;
                NumRelaysMax = source1.NumRelaysMax;
                NumTransistors = source1.NumTransistors;
                NumTransistorsMax = source1.NumTransistorsMax;
                PidAmountMax = source1.PidAmountMax;
                PlcNumberSysBits = source1.PlcNumberSysBits;
                PlcNumberSysWords = source1.PlcNumberSysWords;
                PlcStartAddrSysBits = source1.PlcStartAddrSysBits;
                PlcType = source1.PlcType;
                ScheduleBlocksMax = source1.ScheduleBlocksMax;
                ShiftBitRegistersMax = source1.ShiftBitRegistersMax;
                StepCountersMax = source1.StepCountersMax;
                SubroutinesMax = source1.SubroutinesMax;
                SupportDoubleWord = source1.SupportDoubleWord;
                SupportEvents = source1.SupportEvents;
                SupportFloatingPoint = source1.SupportFloatingPoint;
                TimersMax = source1.TimersMax;
                AnalogInputPrecision = source1.AnalogInputPrecision;
                AnalogOutputPrecision = source1.AnalogOutputPrecision;
                NumberOf1MsTimerBase = source1.NumberOf1MsTimerBase;
                SupportEthIp = source1.SupportEthIp;
                DefaultOutputAssemblyInstance = source1.DefaultOutputAssemblyInstance;
                // Min and Max pairs are copied one at a time, so a listener can observe Min
                // already taken from the source while Max still holds the old value. No check
                // between them runs in either state.
                MinOutputAssemblyInstance = source1.MinOutputAssemblyInstance;
                MaxOutputAssemblyInstance = source1.MaxOutputAssemblyInstance;
                DefaultOutputAssemblySize = source1.DefaultOutputAssemblySize;
                MinOutputAssemblySize = source1.MinOutputAssemblySize;
                MaxOutputAssemblySize = source1.MaxOutputAssemblySize;
                DefaultInputAssemblyInstance = source1.DefaultInputAssemblyInstance;
                MinInputAssemblyInstance = source1.MinInputAssemblyInstance;
                MaxInputAssemblyInstance = source1.MaxInputAssemblyInstance;
                DefaultInputAssemblySize = source1.DefaultInputAssemblySize;
                MinInputAssemblySize = source1.MinInputAssemblySize;
                MaxInputAssemblySize = source1.MaxInputAssemblySize;
                SupportEthModbusMapping = source1.SupportEthModbusMapping;
                DefaultHoldingRegister = source1.DefaultHoldingRegister;
                MinHoldingRegister = source1.MinHoldingRegister;
                MaxHoldingRegister = source1.MaxHoldingRegister;
                DefaultInputRegister = source1.DefaultInputRegister;
                MinInputRegister = source1.MinInputRegister;
                MaxInputRegister = source1.MaxInputRegister;
                DefaultAllocatedMemoryBit = source1.DefaultAllocatedMemoryBit;
                DefaultAllocatedMemoryWord = source1.DefaultAllocatedMemoryWord;
                AllowStartWithAutoRunForced = source1.AllowStartWithAutoRunForced;
                PtoMax = source1.PtoMax;
                PlsPwmMax = source1.PlsPwmMax;
                FreqGenMax = source1.FreqGenMax;
                // This is copied before the other ModbusIoScan limits. The order of the scalar
                // copies carries no dependency, since no setter reads another property.
                ModbusIoScanTM3BCMax = source1.ModbusIoScanTM3BCMax;
                ModbusIoScanManagerMax = source1.ModbusIoScanManagerMax;
                ModbusIoScanDigitalInputMax = source1.ModbusIoScanDigitalInputMax;
                ModbusIoScanDigitalOutputMax = source1.ModbusIoScanDigitalOutputMax;
                ModbusIoScanRegisterInputMax = source1.ModbusIoScanRegisterInputMax;
                ModbusIoScanRegisterOutputMax = source1.ModbusIoScanRegisterOutputMax;
                ModbusIoScanChannelMax = source1.ModbusIoScanChannelMax;
                ModbusIoScanInitRequestMax = source1.ModbusIoScanInitRequestMax;
                RtcMax = source1.RtcMax;
                // MaxProgramLines is declared first among the properties but copied near the end,
                // which does not change the result.
                MaxProgramLines = source1.MaxProgramLines;
                DataLoggingMax = source1.DataLoggingMax;
                UdfbInstanceMax = source1.UdfbInstanceMax;
                UdfMax = source1.UdfMax;
                UdfObjectsMax = source1.UdfObjectsMax;
                RisingMax = source1.RisingMax;
                FallingMax = source1.FallingMax;
                // After the last copy, this method makes no call to any clean method. A caller
                // that wants the loaded state treated as unchanged must call SetDeepClean or
                // SetLocalDeepClean itself.
                LoopConditionsMax = source1.LoopConditionsMax;                   
            }
        }
        #endregion
    }
}
