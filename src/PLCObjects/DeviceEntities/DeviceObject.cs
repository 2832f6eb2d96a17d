/*
 * Models one PLC device in the hardware configuration. It holds the device's identity and power
 * figures, eight child collections of I/O points, status entries and function blocks, a technical
 * configuration, and layout rectangles for areas of the device picture. Every settable property
 * except the two capacities sends a change notification through RaisePropertyChanged, and
 * DigitalInputs is the only collection whose own changes are forwarded that way. Clone builds a
 * separate device from deep copies of the children and marks it clean, while Load copies values
 * onto an existing instance and can swap in the source's own child objects. The dirty-tracking
 * overrides walk the device, then each collection, then the technical configuration; Dispose and
 * DisposeDevice release children before emptying every collection.
 */
using System;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Collections;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper.Exceptions;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Serialization;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities
{
    /// <summary>
    /// Implements ICloneable through a deep copy and IDisposable by disposing the children in its
    /// collections. The Dirty and LocalDirty flags, SetClean, SetLocalClean and
    /// RaisePropertyChanged used throughout come from BaseEntity.
    /// </summary>
    public class DeviceObject : BaseEntity, ICloneable, IDisposable
    {
        #region Fields

        /// <summary>
        /// The eight child collections are readonly and created once in the constructor. Load,
        /// Dispose and DisposeDevice empty and refill them in place, so handlers hooked to them
        /// stay attached for the object's whole life.
        /// </summary>
        private readonly ObservableCollection<DiscretInput> _digitalInputs;
        private readonly ObservableCollection<DiscretOutput> _digitalOutputs;
        private readonly ObservableCollection<AnalogIO> _analogInputs;
        private readonly ObservableCollection<AnalogIoStatus> _analogInputsStatus;
        private readonly ObservableCollection<AnalogIO> _analogOutputs;
        private readonly ObservableCollection<AnalogIoStatus> _analogOutputsStatus;
        /// <summary>
        /// Counters and pulse outputs use ObservableCollectionExtended rather than
        /// ObservableCollection. This class only adds to, clears, enumerates and copies them, just
        /// as it does the other six.
        /// </summary>
        private readonly ObservableCollectionExtended<HighSpeedCounter> _highSpeedCounters;
        private readonly ObservableCollectionExtended<PulseTrainOutput> _pulseTrainOutputs;
        /// <summary>
        /// The setter can replace this object, but Clone, Load, SetDeepClean, IsDeepDirty and their
        /// local variants all call into it without a null check, so it must stay non-null.
        /// </summary>
        private TechnicalConfiguration _technicalConfiguration;

        private int _index;
        private string _reference = null;
        private string _imagePath;
        private int _consumption24V;
        private int _consumption5V;
        /// <summary>
        /// The capacities are plain values. Unlike the consumption figures, their setters raise no
        /// notification.
        /// </summary>
        private int _capacity24V;
        private int _capacity5V;
        private string _name = null;

        /// <summary>
        /// InputNb, OutputNb and Kind are stored and notified, but neither Clone nor Load copies
        /// them. A clone keeps their defaults, and a Load target keeps its own values.
        /// </summary>
        private int _inputNb;
        private int _outputNb;
        private int _kind;
        private DynamiqueEnumType _inputModule;
        private DynamiqueEnumType _outputModule;
        private ushort _hardwareId;
        private bool _isExpander;

        /// <summary>
        /// Translation and size pairs for five areas of the device picture, twenty values in all.
        /// CopyLayoutTo and Load copy them; nothing else in this class reads them.
        /// </summary>
        private int _anaInTranslationX;
        private int _anaInTranslationY;
        private int _anaInSizeX;
        private int _anaInSizeY;
        private int _anaOutTranslationX;
        private int _anaOutTranslationY;
        private int _anaOutSizeX;
        private int _anaOutSizeY;
        private int _digitalInTranslationX;
        private int _digitalInTranslationY;
        private int _digitalInSizeX;
        private int _digitalInSizeY;
        private int _digitalOutTranslationX;
        private int _digitalOutTranslationY;
        private int _digitalOutSizeX;
        private int _digitalOutSizeY;
        private int _sl1TranslationX;
        private int _sl1TranslationY;
        private int _sl1SizeX;
        private int _sl1SizeY;

        #endregion

        #region Properties

        public int Index
        {
            get { return _index; }
            set
            {
                // Index and Name are the only setters here that skip the notification when the
                // value is unchanged. Every other setter raises it on each assignment, even when
                // the same value is written again.
                if (_index != value)
                {
                    _index = value;
                    RaisePropertyChanged("Index", true, true);
                }
            }
        }

        public int InputNb
        {
            get { return _inputNb; }
            set
            {
                _inputNb = value;
                RaisePropertyChanged("InputNb", true, true);
            }
        }

        public int OutputNb
        {
            get
            {
                return _outputNb;
            }
            set
            {
                _outputNb = value;
                RaisePropertyChanged("OutputNb", true, true);
            }
        }

        public int Kind
        {
            get { return _kind; }
            set
            {
                _kind = value;
                RaisePropertyChanged("Kind", true, true);
            }
        }

        public string Reference
        {
            get { return _reference; }
            set
            {
                _reference = value;
                RaisePropertyChanged("Reference", true, true);
            }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    RaisePropertyChanged("Name", true, true);
                }
            }
        }

        /// <summary>
        /// Excluded from XML serialization, yet Clone and Load still copy it. Its setter passes
        /// false as the first flag to RaisePropertyChanged, where every other setter in this class
        /// passes true.
        /// </summary>
        [XmlIgnore]
        public string ImagePath
        {
            get { return _imagePath; }
            set
            {
                _imagePath = value;
                RaisePropertyChanged("ImagePath", false, true);
            }
        }

        public int Consumption5V
        {
            get { return _consumption5V; }
            set
            {
                _consumption5V = value;
                RaisePropertyChanged("Consumption5V", true, true);
            }
        }

        public int Consumption24V
        {
            get { return _consumption24V; }
            set
            {
                _consumption24V = value;
                RaisePropertyChanged("Consumption24V", true, true);
            }
        }

        public int Capacity5V
        {
            get { return _capacity5V; }
            set { _capacity5V = value; }
        }

        public int Capacity24V
        {
            get { return _capacity24V; }
            set { _capacity24V = value; }
        }

        public TechnicalConfiguration TechnicalConfiguration
        {
            get { return _technicalConfiguration; }
            set
            {
                _technicalConfiguration = value;
                RaisePropertyChanged("TechnicalConfiguration", true, true);
            }
        }

        /// <summary>
        /// Only getters are exposed, so callers change a device's I/O by editing these collections,
        /// never by swapping them for new ones.
        /// </summary>
        public ObservableCollection<DiscretInput> DigitalInputs
        {
            get { return _digitalInputs; }
        }

        public ObservableCollection<DiscretOutput> DigitalOutputs
        {
            get { return _digitalOutputs; }
        }

        public ObservableCollection<AnalogIO> AnalogInputs
        {
            get { return _analogInputs; }
        }

        public ObservableCollection<AnalogIoStatus> AnalogInputsStatus
        {
            get { return _analogInputsStatus; }
        }


        public ObservableCollection<AnalogIO> AnalogOutputs
        {
            get { return _analogOutputs; }
        }

        public ObservableCollection<AnalogIoStatus> AnalogOutputsStatus
        {
            get { return _analogOutputsStatus; }
        }

        public ObservableCollectionExtended<HighSpeedCounter> HighSpeedCounters
        {
            get { return _highSpeedCounters; }
        }

        public ObservableCollectionExtended<PulseTrainOutput> PulseTrainOutputs
        {
            get { return _pulseTrainOutputs; }
        }

        public DynamiqueEnumType InputModule
        {
            get { return _inputModule; }
            set
            {
                _inputModule = value;
                RaisePropertyChanged("InputModule", true, true);
            }
        }

        public DynamiqueEnumType OutputModule
        {
            get { return _outputModule; }
            set
            {
                _outputModule = value;
                RaisePropertyChanged("OutputModule", true, true);
            }
        }

        public ushort HardwareId
        {
            get { return _hardwareId; }
            set
            {
                _hardwareId = value;
                RaisePropertyChanged("HardwareId", true, true);
            }
        }


        public bool IsExpander
        {
            get { return _isExpander; }
            set
            {
                _isExpander = value;
                RaisePropertyChanged("IsExpander", true, true);
            }
        }

        /// <summary>
        /// Computed on every read from the children's addresses; nothing is stored or notified for
        /// it.
        /// </summary>
        public bool IsBehindBusCoupler
        {
            get
            {
                BasePlcObject firstAddresObject = null;

                // Takes the first item of the first non-empty list, checked in this order: digital
                // inputs, digital outputs, analog inputs, analog outputs. Status lists, counters
                // and pulse outputs are never consulted.
                if (_digitalInputs.Count > 0)
                    firstAddresObject = _digitalInputs[0];
                else if (_digitalOutputs.Count > 0)
                    firstAddresObject = _digitalOutputs[0];
                else if (_analogInputs.Count > 0)
                    firstAddresObject = _analogInputs[0];
                else if (_analogOutputs.Count > 0)
                    firstAddresObject = _analogOutputs[0];

                // A device with none of those four kinds of I/O reports false.
                if (firstAddresObject == null)
                    return false;

                // Counts the dots in that one item's address. An address like "a.b" has one dot
                // and gives false; "a.b.c" has two and gives true. The other items' addresses play
                // no part.
                var dot = 0;
                foreach (var c in firstAddresObject.Address)
                {
                    if (c == '.')
                        dot++;
                }

                return dot > 1;
            }
        }

        public int AnaInTranslationX
        {
            get { return _anaInTranslationX; }
            set
            {
                _anaInTranslationX = value;
                RaisePropertyChanged("AnaInTranslationX", true, true);
            }
        }

        public int AnaInTranslationY
        {
            get { return _anaInTranslationY; }
            set
            {
                _anaInTranslationY = value;
                RaisePropertyChanged("AnaInTranslationY", true, true);
            }
        }

        public int AnaInSizeX
        {
            get { return _anaInSizeX; }
            set
            {
                _anaInSizeX = value;
                RaisePropertyChanged("AnaInSizeX", true, true);
            }
        }

        public int AnaInSizeY
        {
            get { return _anaInSizeY; }
            set
            {
                _anaInSizeY = value;
                RaisePropertyChanged("AnaInSizeY", true, true);
            }
        }

        public int AnaOutTranslationX
        {
            get { return _anaOutTranslationX; }
            set
            {
                _anaOutTranslationX = value;
                RaisePropertyChanged("AnaOutTranslationX", true, true);
            }
        }

        public int AnaOutTranslationY
        {
            get { return _anaOutTranslationY; }
            set
            {
                _anaOutTranslationY = value;
                RaisePropertyChanged("AnaOutTranslationY", true, true);
            }
        }

        public int AnaOutSizeX
        {
            get { return _anaOutSizeX; }
            set
            {
                _anaOutSizeX = value;
                RaisePropertyChanged("AnaOutSizeX", true, true);
            }
        }

        public int AnaOutSizeY
        {
            get { return _anaOutSizeY; }
            set
            {
                _anaOutSizeY = value;
                RaisePropertyChanged("AnaOutSizeY", true, true);
            }
        }

        public int DigitalInTranslationX
        {
            get { return _digitalInTranslationX; }
            set
            {
                _digitalInTranslationX = value;
                RaisePropertyChanged("DigitalInTranslationX", true, true);
            }
        }

        public int DigitalInTranslationY
        {
            get { return _digitalInTranslationY; }
            set
            {
                _digitalInTranslationY = value;
                RaisePropertyChanged("DigitalInTranslationY", true, true);
            }
        }

        public int DigitalInSizeX
        {
            get { return _digitalInSizeX; }
            set
            {
                _digitalInSizeX = value;
                RaisePropertyChanged("DigitalInSizeX", true, true);
            }
        }

        public int DigitalInSizeY
        {
            get { return _digitalInSizeY; }
            set
            {
                _digitalInSizeY = value;
                RaisePropertyChanged("DigitalInSizeY", true, true);
            }
        }

        public int DigitalOutTranslationX
        {
            get { return _digitalOutTranslationX; }
            set
            {
                _digitalOutTranslationX = value;
                RaisePropertyChanged("DigitalOutTranslationX", true, true);
            }
        }

        public int DigitalOutTranslationY
        {
            get { return _digitalOutTranslationY; }
            set
            {
                _digitalOutTranslationY = value;
                RaisePropertyChanged("DigitalOutTranslationY", true, true);
            }
        }

        public int DigitalOutSizeX
        {
            get { return _digitalOutSizeX; }
            set
            {
                _digitalOutSizeX = value;
                RaisePropertyChanged("DigitalOutSizeX", true, true);
            }
        }

        public int DigitalOutSizeY
        {
            get { return _digitalOutSizeY; }
            set
            {
                _digitalOutSizeY = value;
                RaisePropertyChanged("DigitalOutSizeY", true, true);
            }
        }

        public int Sl1TranslationX
        {
            get { return _sl1TranslationX; }
            set
            {
                _sl1TranslationX = value;
                RaisePropertyChanged("Sl1TranslationX", true, true);
            }
        }

        public int Sl1TranslationY
        {
            get { return _sl1TranslationY; }
            set
            {
                _sl1TranslationY = value;
                RaisePropertyChanged("Sl1TranslationY", true, true);
            }
        }

        public int Sl1SizeX
        {
            get { return _sl1SizeX; }
            set
            {
                _sl1SizeX = value;
                RaisePropertyChanged("Sl1SizeX", true, true);
            }
        }

        public int Sl1SizeY
        {
            get { return _sl1SizeY; }
            set
            {
                _sl1SizeY = value;
                RaisePropertyChanged("Sl1SizeY", true, true);
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Builds the empty collections and a fresh TechnicalConfiguration. The backing fields are
        /// written directly rather than through setters, so construction raises no change
        /// notifications.
        /// </summary>
        public DeviceObject()
        {
            _reference = null;
            _name = null;
            _digitalInputs = new ObservableCollection<DiscretInput>();
            _digitalOutputs = new ObservableCollection<DiscretOutput>();
            _analogInputs = new ObservableCollection<AnalogIO>();
            _analogInputsStatus = new ObservableCollection<AnalogIoStatus>();
            _analogOutputs = new ObservableCollection<AnalogIO>();
            _analogOutputsStatus = new ObservableCollection<AnalogIoStatus>();
            _highSpeedCounters = new ObservableCollectionExtended<HighSpeedCounter>();
            _pulseTrainOutputs = new ObservableCollectionExtended<PulseTrainOutput>();
            _technicalConfiguration = new TechnicalConfiguration();

            // Any add, remove or clear on DigitalInputs raises a "DigitalInputs" change, including
            // those made by Clone, Load, Dispose and DisposeDevice. The other seven collections
            // have no such handler, so their changes raise nothing from this class.
            DigitalInputs.CollectionChanged += (s, e) =>
                {RaisePropertyChanged("DigitalInputs", true, true);};
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Builds a separate DeviceObject in four steps. Scalar properties are assigned first, then
        /// the technical configuration is loaded into the clone's own instance. Each collection is
        /// then filled from DeepCopyHelper.DeepCopy of the matching source collection rather than
        /// with the source items, and finally the layout is copied. This implementation always
        /// constructs a plain DeviceObject.
        /// </summary>
        public virtual object Clone()
        {
            // The object initializer runs each property setter, so each one raises its
            // notification on the new object. Index, InputNb, OutputNb and Kind are not set here
            // and keep their defaults.
            var clonedDevice = new DeviceObject
                                   {
                                       ImagePath = ImagePath,
                                       Reference = Reference,
                                       Name = Name,
                                       InputModule = InputModule,
                                       OutputModule = OutputModule,
                                       Consumption24V = Consumption24V,
                                       Consumption5V = Consumption5V,
                                       Capacity24V = Capacity24V,
                                       Capacity5V = Capacity5V,
                                       HardwareId = HardwareId,
                                       IsExpander = IsExpander
                                   };
            // Loads values into the TechnicalConfiguration the clone's constructor created,
            // instead of pointing the clone at this device's instance.
            clonedDevice.TechnicalConfiguration.Load(TechnicalConfiguration);

            // Each collection is copied as a whole by DeepCopyHelper and then added item by item.
            // Adding to the clone's DigitalInputs fires its change handler once per item.
            foreach (var digitalInput in DeepCopyHelper.DeepCopy(DigitalInputs))
                clonedDevice.DigitalInputs.Add(digitalInput);

            foreach (var digitalOutput in DeepCopyHelper.DeepCopy(DigitalOutputs))
                clonedDevice.DigitalOutputs.Add(digitalOutput);

            foreach (var analogInput in DeepCopyHelper.DeepCopy(AnalogInputs))
                clonedDevice.AnalogInputs.Add(analogInput);

            foreach (var analogInputStatus in DeepCopyHelper.DeepCopy(AnalogInputsStatus))
                clonedDevice.AnalogInputsStatus.Add(analogInputStatus);

            foreach (var analogOutput in DeepCopyHelper.DeepCopy(AnalogOutputs))
                clonedDevice.AnalogOutputs.Add(analogOutput);

            foreach (var analogOutputStatus in DeepCopyHelper.DeepCopy(AnalogOutputsStatus))
                clonedDevice.AnalogOutputsStatus.Add(analogOutputStatus);

            foreach (var pulseTrainOutput in DeepCopyHelper.DeepCopy(PulseTrainOutputs))
                clonedDevice.PulseTrainOutputs.Add(pulseTrainOutput);

            foreach (var highSpeedCounter in DeepCopyHelper.DeepCopy(HighSpeedCounters))
                clonedDevice.HighSpeedCounters.Add(highSpeedCounter);
            // Layout values are copied after the children, through the same notifying setters.
            CopyLayoutTo(clonedDevice);

            // Runs after every assignment and Add above, so nothing in this method changes the
            // clone after it is marked clean.
            clonedDevice.SetClean();

            return clonedDevice;
        }

        /// <summary>
        /// Copies the translations and sizes of the device picture's I/O and serial line areas.
        /// </summary>
        protected void CopyLayoutTo(DeviceObject clonedDevice)
        {
            // Protected, so derived types can call it too. Each assignment goes through the
            // target's setter and raises a notification there, which is why Clone calls SetClean
            // only after this method.
            clonedDevice.AnaInTranslationX = AnaInTranslationX;
            clonedDevice.AnaInTranslationY = AnaInTranslationY;
            clonedDevice.AnaInSizeX = AnaInSizeX;
            clonedDevice.AnaInSizeY = AnaInSizeY;
            clonedDevice.AnaOutTranslationX = AnaOutTranslationX;
            clonedDevice.AnaOutTranslationY = AnaOutTranslationY;
            clonedDevice.AnaOutSizeX = AnaOutSizeX;
            clonedDevice.AnaOutSizeY = AnaOutSizeY;

            clonedDevice.DigitalInTranslationX = DigitalInTranslationX;
            clonedDevice.DigitalInTranslationY = DigitalInTranslationY;
            clonedDevice.DigitalInSizeX = DigitalInSizeX;
            clonedDevice.DigitalInSizeY = DigitalInSizeY;
            clonedDevice.DigitalOutTranslationX = DigitalOutTranslationX;
            clonedDevice.DigitalOutTranslationY = DigitalOutTranslationY;
            clonedDevice.DigitalOutSizeX = DigitalOutSizeX;
            clonedDevice.DigitalOutSizeY = DigitalOutSizeY;

            clonedDevice.Sl1TranslationX = Sl1TranslationX;
            clonedDevice.Sl1TranslationY = Sl1TranslationY;
            clonedDevice.Sl1SizeX = Sl1SizeX;
            clonedDevice.Sl1SizeY = Sl1SizeY;
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Disposes every child in all eight collections, then clears them. TechnicalConfiguration
        /// is neither disposed nor replaced. A second call finds the collections empty and does
        /// nothing more.
        /// </summary>
        public void Dispose()
        {
            foreach (var i in _digitalInputs)
                i.Dispose();

            foreach (var i in _digitalOutputs)
                i.Dispose();

            foreach (var i in _analogInputs)
                i.Dispose();

            foreach (var i in _analogInputsStatus)
                i.Dispose();

            foreach (var i in _analogOutputs)
                i.Dispose();

            foreach (var i in _analogOutputsStatus)
                i.Dispose();

            foreach (var i in _highSpeedCounters)
                i.Dispose();

            foreach (var i in _pulseTrainOutputs)
                i.Dispose();

            // The collections are cleared only after every disposal loop has finished, so none is
            // modified while it is being enumerated. Clearing DigitalInputs also raises its change
            // notification.
            _digitalInputs.Clear();
            _digitalOutputs.Clear();
            _analogInputs.Clear();
            _analogInputsStatus.Clear();
            _analogOutputs.Clear();
            _analogOutputsStatus.Clear();
            _highSpeedCounters.Clear();
            _pulseTrainOutputs.Clear();
        }

        #endregion

        #region DeepCleaning

        /// <summary>
        /// Sets all Dirty properties to false
        /// This method resets all dirty properties in a deep mode
        /// </summary>
        public override void SetDeepClean()
        {
            // Clears this object's own flags first, then each child's, then the technical
            // configuration's.
            SetClean();

            //Set clean state to all childs collections.
            foreach (var input in AnalogInputs.ToArray())
                input.SetDeepClean();

            // Each loop walks a snapshot taken with ToArray or ToList. If a child changes its
            // parent collection while being cleaned, the enumeration still runs over the copy and
            // does not fail.
            foreach (var input in AnalogInputsStatus.ToArray())
                input.SetDeepClean();

            foreach (var output in AnalogOutputs.ToArray())
                output.SetDeepClean();

            foreach (AnalogIoStatus t in AnalogOutputsStatus.ToList())
                t.SetDeepClean();

            foreach (var input in DigitalInputs.ToArray())
                input.SetDeepClean();

            foreach (var output in DigitalOutputs.ToArray())
                output.SetDeepClean();

            foreach (var counter in HighSpeedCounters.ToArray())
                counter.SetDeepClean();

            foreach (var output in PulseTrainOutputs.ToArray())
                output.SetDeepClean();

            this.TechnicalConfiguration.SetDeepClean();
        }

        /// <summary>
        /// True if this device or any child reports unsaved changes. The checks stop at the first
        /// dirty one found.
        /// </summary>
        public override bool IsDeepDirty()
        {
            // Checks run in a fixed order: the device's own Dirty flag, analog inputs, analog
            // input status together with analog outputs, analog output status, digital inputs,
            // digital outputs, high-speed counters, pulse outputs, and the technical configuration
            // last. Example: if only one pulse output is dirty, every earlier test passes,
            // PulseTrainOutputs.Any returns true, control falls through to return true, and
            // TechnicalConfiguration is never asked.
            if (!Dirty)
            {
                if (!AnalogInputs.Any(a => a.IsDeepDirty()))
                {
                    if (!AnalogInputsStatus.Any(a => a.IsDeepDirty()) && !AnalogOutputs.Any(a => a.IsDeepDirty()))
                    {
                        if (!AnalogOutputsStatus.Any(a => a.IsDeepDirty()))
                        {
                            if (!DigitalInputs.Any(a => a.IsDeepDirty()))
                            {
                                if (!DigitalOutputs.Any(a => a.IsDeepDirty()))
                                {
                                    if (!HighSpeedCounters.Any(a => a.IsDeepDirty()))
                                    {
                                        if (!PulseTrainOutputs.Any(a => a.IsDeepDirty()))
                                        {
                                            // Reached only when the device flag and all eight
                                            // collections are clean, so the result then depends on
                                            // the technical configuration alone. A device with
                                            // clean flags and empty collections returns whatever
                                            // the configuration reports.
                                            return TechnicalConfiguration.IsDeepDirty();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

            }
            // Every failed test along the nested chain lands here, as does a set Dirty flag on the
            // device itself.
            return true;
        }

        /// <summary>
        /// Same walk as IsDeepDirty but over the local dirty flags.
        /// </summary>
        public override bool IsLocalDeepDirty()
        {
            //Look if one child is Local Dirty
            if (!LocalDirty)
            {
                // ReSharper disable once ConvertIfStatementToReturnStatement
                if (!AnalogInputs.Any(a => a.IsLocalDeepDirty()))
                {
                    // Uses the same order and grouping as IsDeepDirty, including the paired status
                    // and output test, but calls IsLocalDeepDirty on each child and on the
                    // technical configuration.
                    if (!AnalogInputsStatus.Any(a => a.IsLocalDeepDirty()) && !AnalogOutputs.Any(a => a.IsLocalDeepDirty()))
                    {
                        if (!AnalogOutputsStatus.Any(a => a.IsLocalDeepDirty()))
                        {
                            if (!DigitalInputs.Any(a => a.IsLocalDeepDirty()))
                            {
                                if (!DigitalOutputs.Any(a => a.IsLocalDeepDirty()))
                                {
                                    if (!HighSpeedCounters.Any(a => a.IsLocalDeepDirty()))
                                    {
                                        if (!PulseTrainOutputs.Any(a => a.IsLocalDeepDirty()))
                                        {
                                            return TechnicalConfiguration.IsLocalDeepDirty();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Reached when LocalDirty is set on this device or when any child reports local
            // changes.
            return true;
        }

        /// <summary>
        /// The local counterpart of SetDeepClean. It clears this object's local flag, then every
        /// child's, then the technical configuration's.
        /// </summary>
        public override void SetLocalDeepClean()
        {
            SetLocalClean();

            //Set clean state to all childs collections.
            foreach (var input in AnalogInputs)
                input.SetLocalDeepClean();

            // Unlike SetDeepClean, these loops enumerate the live collections. A child's
            // SetLocalDeepClean must therefore not add to or remove from them, or the enumeration
            // throws InvalidOperationException.
            foreach (var input in AnalogInputsStatus)
                input.SetLocalDeepClean();

            foreach (var output in AnalogOutputs)
                output.SetLocalDeepClean();

            foreach (var output in AnalogOutputsStatus)
                output.SetLocalDeepClean();

            foreach (var input in DigitalInputs)
                input.SetLocalDeepClean();

            foreach (var output in DigitalOutputs)
                output.SetLocalDeepClean();

            foreach (var counter in HighSpeedCounters)
                counter.SetLocalDeepClean();

            foreach (var output in PulseTrainOutputs)
                output.SetLocalDeepClean();

            this.TechnicalConfiguration.SetLocalDeepClean();
        }
        #endregion

        #region Load Methods

        /// <summary>
        /// Load the source to current instance
        /// </summary>
        /// <param name="source">the source entity to load from</param>
        public override void Load(BaseEntity source)
        {
            // Always loads the I/O too. To copy only the device values and keep the current
            // children, call the two-argument overload with false.
            Load(source, true);
        }

        /// <summary>
        /// Load the source to current instance
        /// </summary>
        /// <param name="source">the source entity to load from</param>
        /// <param name="loadIo">true to load information about I/O</param>
        public void Load(BaseEntity source, bool loadIo)
        {
            // The clear happens before the type check. With loadIo true, a source that is not a
            // DeviceObject, or is null, empties all eight collections and copies nothing else. The
            // source must not be this device itself, because its collections would be emptied
            // before they are read.
            if (loadIo)
            {
                // Items removed here are not disposed. DisposeDevice is the member that disposes
                // surplus children before clearing.
                AnalogInputs.Clear();
                AnalogInputsStatus.Clear();
                AnalogOutputs.Clear();
                AnalogOutputsStatus.Clear();
                DigitalInputs.Clear();
                DigitalOutputs.Clear();
                HighSpeedCounters.Clear();
                PulseTrainOutputs.Clear();
            }

            var sourceObject = source as DeviceObject;
            if (sourceObject != null)
            {
                // The source's child objects are added as they are, not copied, so afterwards both
                // devices hold the same item instances. Clone, by contrast, adds copies made by
                // DeepCopyHelper.
                if (loadIo)
                {
                    //Load all analog IO
                    foreach (var input in sourceObject.AnalogInputs)
                        AnalogInputs.Add(input);

                    foreach (var input in sourceObject.AnalogInputsStatus)
                        AnalogInputsStatus.Add(input);

                    foreach (var output in sourceObject.AnalogOutputs)
                        AnalogOutputs.Add(output);

                    foreach (var output in sourceObject.AnalogOutputsStatus)
                        AnalogOutputsStatus.Add(output);

                    //Load all digital IO
                    foreach (var input in sourceObject.DigitalInputs)
                        DigitalInputs.Add(input);

                    foreach (var output in sourceObject.DigitalOutputs)
                        DigitalOutputs.Add(output);

                    //Load all functions block
                    foreach (var counter in sourceObject.HighSpeedCounters)
                        HighSpeedCounters.Add(counter);

                    foreach (var output in sourceObject.PulseTrainOutputs)
                        PulseTrainOutputs.Add(output);
                }

                // Scalar values are copied through the setters, so each raises its notification on
                // this device. Index, InputNb, OutputNb and Kind are not copied.
                Name = sourceObject.Name;
                ImagePath = sourceObject.ImagePath;
                Reference = sourceObject.Reference;

                // Loads into the existing TechnicalConfiguration instead of assigning the source's
                // object, so the two devices keep separate configuration instances.
                _technicalConfiguration.Load(sourceObject.TechnicalConfiguration);
                
                InputModule = sourceObject.InputModule;
                OutputModule = sourceObject.OutputModule;
                IsExpander = sourceObject.IsExpander;
                Consumption5V = sourceObject.Consumption5V;
                Consumption24V = sourceObject.Consumption24V;
                // The capacities go through setters that raise no notification.
                Capacity24V = sourceObject.Capacity24V;
                Capacity5V = sourceObject.Capacity5V;
                HardwareId = sourceObject.HardwareId;
                // These are the same twenty layout values that CopyLayoutTo writes, set here one
                // by one.
                AnaInTranslationX = sourceObject.AnaInTranslationX;
                AnaInTranslationY = sourceObject.AnaInTranslationY;
                AnaInSizeX = sourceObject.AnaInSizeX;
                AnaInSizeY = sourceObject.AnaInSizeY;
                AnaOutTranslationX = sourceObject.AnaOutTranslationX;
                AnaOutTranslationY = sourceObject.AnaOutTranslationY;
                AnaOutSizeX = sourceObject.AnaOutSizeX;
                AnaOutSizeY = sourceObject.AnaOutSizeY;
                DigitalInTranslationX = sourceObject.DigitalInTranslationX;
                DigitalInTranslationY = sourceObject.DigitalInTranslationY;
                DigitalInSizeX = sourceObject.DigitalInSizeX;
                DigitalInSizeY = sourceObject.DigitalInSizeY;
                DigitalOutTranslationX = sourceObject.DigitalOutTranslationX;
                DigitalOutTranslationY = sourceObject.DigitalOutTranslationY;
                DigitalOutSizeX = sourceObject.DigitalOutSizeX;
                DigitalOutSizeY = sourceObject.DigitalOutSizeY;
                Sl1TranslationX = sourceObject.Sl1TranslationX;
                Sl1TranslationY = sourceObject.Sl1TranslationY;
                Sl1SizeX = sourceObject.Sl1SizeX;
                Sl1SizeY = sourceObject.Sl1SizeY;
            }
        }

        /// <summary>
        /// Disposes the children whose Index is at or beyond the count of the matching collection
        /// in newDevice, then clears every collection. Example: with digital inputs indexed 0 to 7
        /// and a newDevice holding 6, items 6 and 7 are disposed and all eight are removed; items 0
        /// to 5 are removed without being disposed. newDevice is only read for its counts and is
        /// not changed.
        /// </summary>
        public void DisposeDevice(DeviceObject newDevice)
        {
            // Items are chosen by their Index property, not their position in the collection. An
            // empty collection never runs the predicate, so newDevice is not touched for that
            // collection.
            foreach (
                var i in
                    DigitalInputs.Where(i => i.Index >= newDevice.DigitalInputs.Count))
                i.Dispose();

            foreach (
                var i in
                    DigitalOutputs.Where(i => i.Index >= newDevice.DigitalOutputs.Count))
                i.Dispose();

            foreach (var i in AnalogInputs.Where(i => i.Index >= newDevice.AnalogInputs.Count))
                i.Dispose();

            foreach (
                var i in
                    AnalogInputsStatus.Where(i => i.Index >= newDevice.AnalogInputsStatus.Count))
                i.Dispose();

            foreach (
                var i in AnalogOutputs.Where(i => i.Index >= newDevice.AnalogOutputs.Count))
                i.Dispose();

            foreach (
                var i in
                    AnalogOutputsStatus.Where(i => i.Index >= newDevice.AnalogOutputsStatus.Count))
                i.Dispose();

            foreach (
                var i in HighSpeedCounters.Where(i => i.Index >= newDevice.HighSpeedCounters.Count))
                i.Dispose();

            foreach (
                var i in PulseTrainOutputs.Where(i => i.Index >= newDevice.PulseTrainOutputs.Count))
                i.Dispose();

            // The clears come after all the Where loops. Where is lazy, so clearing first would
            // leave nothing to enumerate and nothing would be disposed.
            DigitalInputs.Clear();
            DigitalOutputs.Clear();
            AnalogInputs.Clear();
            AnalogInputsStatus.Clear();
            AnalogOutputs.Clear();
            AnalogOutputsStatus.Clear();
            HighSpeedCounters.Clear();
            PulseTrainOutputs.Clear();
        }

        #endregion
    }
}
