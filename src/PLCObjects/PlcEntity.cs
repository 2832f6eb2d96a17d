/*
 * Models a PLC configuration as a tree: a CPU, two optional cartridges, an observable list of
 * extension modules and a serial line configuration. Changes in those children are turned into
 * property notifications on the PLC itself. Each child setter raises a "...Changing" notification
 * before the swap and the plain property name after it. The dirty queries and clean calls walk
 * every non-null child, so the PLC is dirty when any child is. Load copies another PLC into this
 * instance, and Clone builds a new tree from cloned children that starts clean.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;

    /// <summary>
    /// Represent PLC entity.
    /// </summary>
    public class PlcEntity : BaseEntity, ICloneable
    {
        #region Constant

        /// <summary>
        /// Define "Bus Coupler" index.
        /// </summary>
        public const int BusCouplerIndex = -2;

        /// <summary>
        /// Define "Cpu" index.
        /// </summary>
        public const int CpuIndex = -1;

        /// <summary>
        /// Define "Slot 1" index.
        /// </summary>
        public const int Slot1Index = 100;

        /// <summary>
        /// Define "Slot 2" index.
        /// </summary>
        public const int Slot2Index = 200;

        #endregion

        #region Fields

        /// <summary>
        /// Created once in the constructor and never replaced, so its CollectionChanged
        /// subscription lasts for the object's lifetime; Load empties and refills it rather than
        /// swapping it.
        /// </summary>
        private readonly ObservableCollection<ModuleExtensionObject> _extensions;
        /// <summary>
        /// Backing field for Cpu; the object it holds is the one subscribed to
        /// OnCpuPropertyChanged, and the Cpu setter moves that subscription whenever the value
        /// changes.
        /// </summary>
        private CpuDeviceObject _cpu;
        /// <summary>
        /// Null when no cartridge is fitted; the constructor starts both cartridges as null, and
        /// every deep query and clean call checks for null before calling into them.
        /// </summary>
        private CartridgeObject _cartridge1;
        private CartridgeObject _cartridge2;
        /// <summary>
        /// Created in the constructor; the deep dirty and clean methods call into it without a null
        /// check, and Load and Clone fill it through its own Load instead of replacing it.
        /// </summary>
        private SerialLineEntity _serialLineConfiguration;

        #endregion

        #region Properties

        /// <summary>
        /// Extension list.
        /// </summary>
        public ObservableCollection<ModuleExtensionObject> Extensions
        {
            get { return _extensions; }
        }

        /// <summary>
        /// CPU child.
        /// </summary>
        public CpuDeviceObject Cpu
        {
            get
            {
                return _cpu;
            }
            set
            {
                // "CpuChanging" goes out while the old CPU is still in place, so listeners can
                // read it before the swap; "Cpu" follows once the new one is stored.
                RaisePropertyChanged("CpuChanging", true, true);
                if (_cpu != null)
                {
                    // Detaching the outgoing CPU stops its later Reference changes from being
                    // reported as changes of this PLC.
                    _cpu.PropertyChanged -= OnCpuPropertyChanged;
                }

                _cpu = value;
                if (_cpu != null)
                {
                    _cpu.PropertyChanged += OnCpuPropertyChanged;
                }

                RaisePropertyChanged("Cpu", true, true);
            }
        }

        /// <summary>
        /// Cartridge 1 child.
        /// </summary>
        public CartridgeObject Cartridge1
        {
            get
            {
                return _cartridge1;
            }
            set
            {
                RaisePropertyChanged("Cartridge1Changing", true, true);
                _cartridge1 = value;
                RaisePropertyChanged("Cartridge1", true, true);
            }
        }

        /// <summary>
        /// Cartridge 2 child.
        /// </summary>
        public CartridgeObject Cartridge2
        {
            get
            {
                return _cartridge2;
            }
            set
            {
                RaisePropertyChanged("Cartridge2Changing", true, true);
                _cartridge2 = value;
                RaisePropertyChanged("Cartridge2", true, true);
            }
        }

        /// <summary>
        /// Serial Line configuration.
        /// </summary>
        public SerialLineEntity SerialLineConfiguration
        {
            get
            {
                return _serialLineConfiguration;
            }
            set
            {
                RaisePropertyChanged("SerialLineConfigurationChanging", true, true);
                _serialLineConfiguration = value;
                RaisePropertyChanged("SerialLineConfiguration", true, true);
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public PlcEntity()
        {
            if (_extensions != null)
            {
                _extensions.CollectionChanged -= OnExtensionCollectionChanged;
            }

            if (_cpu != null)
            {
                _cpu.PropertyChanged -= OnCpuPropertyChanged;
            }

            _extensions = new ObservableCollection<ModuleExtensionObject>();

            _serialLineConfiguration = new SerialLineEntity();
            _cpu = new CpuDeviceObject();
            _cartridge1 = null;
            _cartridge2 = null;

            _extensions.CollectionChanged += OnExtensionCollectionChanged;
            // The CPU is stored in the field directly rather than through the setter, so
            // construction raises no Cpu notifications, and the handler has to be attached here by
            // hand.
            _cpu.PropertyChanged += OnCpuPropertyChanged;
        }

        #endregion

        #region Methods


        private void OnExtensionCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Any add, remove, replace or clear of the extension list is raised as a change of
            // Extensions, including each step of Load's clear-and-refill.
            RaisePropertyChanged("Extensions", true, true);
        }

        private void OnCpuPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of the CPU's Reference is forwarded as a change of Cpu; other CPU
            // property changes are not passed on.
            if (e.PropertyName == "Reference")
            {
                RaisePropertyChanged("Cpu", true, true);
            }
        }

        /// <summary>
        /// Flag this object as clean.
        /// </summary>
        public override void SetDeepClean()
        {
            SetClean();

            if (Cpu != null)
            {
                Cpu.SetDeepClean();
            }

            if (Cartridge1 != null)
            {
                Cartridge1.SetDeepClean();
            }

            if (Cartridge2 != null)
            {
                Cartridge2.SetDeepClean();
            }

            foreach (DeviceObject deviceObject in Extensions.ToArray())
            {
                deviceObject.SetDeepClean();
            }

            _serialLineConfiguration.SetDeepClean();
        }

        /// <summary>
        /// Check whether the plc is dirty.
        /// </summary>
        /// <returns>True if the PLC is dirty, False otherwise.</returns>
        public override bool IsDeepDirty()
        {
            // Checks in order: this object's own flag, then the CPU, the cartridges, the
            // extensions and the serial line, stopping at the first dirty part. A null CPU or
            // cartridge counts as clean.
            return Dirty || (Cpu != null && Cpu.IsDeepDirty()) || (Cartridge1 != null && Cartridge1.IsDeepDirty()) || (Cartridge2 != null && Cartridge2.IsDeepDirty()) ||
                Extensions.Any(a => a.IsDeepDirty()) || SerialLineConfiguration.IsDeepDirty();
        }

        /// <summary>
        /// Check whether the plc is dirty.
        /// </summary>
        /// <returns>True if the PLC is dirty, False otherwise.</returns>
        public override bool IsLocalDeepDirty()
        {
            return LocalDirty || (Cpu != null && Cpu.IsLocalDeepDirty()) || (Cartridge1 != null && Cartridge1.IsLocalDeepDirty()) || (Cartridge2 != null && Cartridge2.IsLocalDeepDirty()) ||
                Extensions.Any(a => a.IsLocalDeepDirty()) || SerialLineConfiguration.IsLocalDeepDirty();
        }

        /// <summary>
        /// Set the entity as a cleaned structure.
        /// </summary>
        public override void SetLocalDeepClean()
        {
            SetLocalClean();

            if (Cpu != null)
            {
                Cpu.SetLocalDeepClean();
            }

            if (Cartridge1 != null)
            {
                Cartridge1.SetLocalDeepClean();
            }

            if (Cartridge2 != null)
            {
                Cartridge2.SetLocalDeepClean();
            }

            foreach (DeviceObject deviceObject in Extensions)
            {
                deviceObject.SetLocalDeepClean();
            }

            SerialLineConfiguration.SetLocalDeepClean();
        }

        /// <summary>
        /// Load a PLC into the current one.
        /// </summary>
        /// <param name="source">Source to load.</param>
        public override void Load(BaseEntity source)
        {
            Load(source, true);
        }

        /// <summary>
        /// Load a PLC into the current one with possibility to ignore IO load
        /// </summary>
        /// <param name="source">Source to load</param>
        /// <param name="loadIo">if true, load Io, if false load only modules</param>
        public void Load(BaseEntity source, bool loadIo)
        {
            // A source that is not a PlcEntity leaves this instance unchanged.
            var plc = source as PlcEntity;
            if (plc != null)
            {
                // The CPU is loaded into the existing object, which keeps its event subscription.
                // The cartridges are assigned through their setters, so this PLC then holds the
                // source's own cartridge objects and raises their notifications.
                Cpu.Load(plc.Cpu);
                Cartridge1 = plc.Cartridge1;
                Cartridge2 = plc.Cartridge2;

                // Counter I/O usage is refreshed after the CPU and cartridges are taken from the
                // source but before the extension list is replaced, so each counter sees the new
                // CPU and cartridges alongside the old extensions.
                foreach (HighSpeedCounter counter in Cpu.HighSpeedCounters)
                {
                    counter.UpdateIoUsage(this);
                }

                // Clearing and re-adding raises one Extensions notification for the clear and one
                // per added module; the modules added are the source's own instances.
                Extensions.Clear();

                foreach (ModuleExtensionObject module in plc.Extensions)
                {
                    Extensions.Add(module);
                }

                SerialLineConfiguration.Load(plc.SerialLineConfiguration);
            }
        }

        /// <summary>
        /// Raise the tcp io scanner property changed
        /// </summary>
        public void RaiseTcpIoScanner()
        {
            RaisePropertyChanged("TcpIoScanner", false, true);
        }

        /// <summary>
        /// Clone the current element without the id.
        /// </summary>
        /// <returns>Cloned element.</returns>
        public object Clone()
        {
            // The new PLC already has a default CPU and serial line from its constructor. The CPU
            // is replaced through the setter so the subscription follows it, and the serial line
            // is filled by Load.
            var result = new PlcEntity();

            result.Cpu = Cpu.Clone() as CpuDeviceObject;
            // Null cartridges stay null in the clone, while each present cartridge and each
            // extension is cloned individually.
            result.Cartridge1 = Cartridge1 == null ? null : Cartridge1.Clone() as CartridgeObject;
            result.Cartridge2 = Cartridge2 == null ? null : Cartridge2.Clone() as CartridgeObject;

            foreach (ModuleExtensionObject moduleExtensionObject in Extensions)
            {
                result.Extensions.Add(moduleExtensionObject.Clone() as ModuleExtensionObject);
            }

            result.SerialLineConfiguration.Load((SerialLineEntity)SerialLineConfiguration.Clone());

            // Both the dirty and the local-dirty flags are cleared last, so the clone starts clean
            // whatever the building steps above recorded.
            result.SetDeepClean();
            result.SetLocalDeepClean();

            return result;
        }
        #endregion
    }
}
