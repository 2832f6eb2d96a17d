/*
 * Models a controller CPU that carries layout geometry (translation and size pairs for C1, C2, SL2
 * and Ethernet), the counts MaxCartridge and MaxSerialLine, a HasEthernet flag, and four
 * collections of NetworkObject exposed through IIoBusManager. Every scalar setter stores its value
 * and calls RaisePropertyChanged. Load and Clone copy all of these members one by one, and they
 * refill the four collections instead of replacing them. The dirty checks and clean operations
 * first look at this entity's own state, then walk the four collections in a fixed order, and
 * finish with the base implementation. The deep variants and the local variants follow the same
 * path but use separate flags.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Serialization;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper.Exceptions;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities
{
    /// <summary>
    /// Adds the CPU-specific layout values and the four bus collections to ControllerBaseObject.
    /// The members that IIoBusManager requires are the read-only collection properties below.
    /// </summary>
    public class CpuDeviceObject : ControllerBaseObject, IIoBusManager
    {
        #region Fields

        /// <summary>
        /// A plain count with no range check. It stays 0 until it is set through MaxCartridge, Load
        /// or Clone.
        /// </summary>
        private int _maxCartridge = 0;
        /// <summary>
        /// The translation and size fields below default to 0 and are only reached through their
        /// properties. No setter checks or links one value to another.
        /// </summary>
        private int _c1TranslationX = 0;
        private int _c1TranslationY = 0;
        private int _c2TranslationX = 0;
        private int _c2TranslationY = 0;
        private int _c1SizeX = 0;
        private int _c1SizeY = 0;
        private int _c2SizeX = 0;
        private int _c2SizeY = 0;
        private int _maxSerialLine = 0;
        private int _sl2TranslationX = 0;
        private int _sl2TranslationY = 0;
        private int _sl2SizeX = 0;
        private int _sl2SizeY = 0;
        /// <summary>
        /// Nothing ties this flag to the Ethernet translation and size fields, so those keep their
        /// values when it is false.
        /// </summary>
        private bool _hasEthernet = false;
        private int _ethernetTranslationX = 0;
        private int _ethernetTranslationY = 0;
        private int _ethernetSizeX = 0;
        private int _ethernetSizeY = 0;
        /// <summary>
        /// The four collections are readonly and created in both constructors. After that they are
        /// only cleared or filled, never reassigned, so a reference handed out by a getter stays
        /// the live collection for the life of the object.
        /// </summary>
        private readonly ObservableCollection<NetworkObject> _inputAssemblys;
        private readonly ObservableCollection<NetworkObject> _outputAssemblys;
        private readonly ObservableCollection<NetworkObject> _inputRegisters;
        private readonly ObservableCollection<NetworkObject> _holdingRegisters;

        #endregion

        #region Propreties

        /// <summary>
        /// Max number of Cartridge of the CPU
        /// </summary>
        public int MaxCartridge
        {
            get
            {
                return _maxCartridge;
            }
            set
            {
                // There is no comparison with the old value, so assigning the same number still
                // calls RaisePropertyChanged. Every scalar setter in this class works the same
                // way.
                _maxCartridge = value;
                RaisePropertyChanged("MaxCartridge", true, true);
            }
        }

        /// <summary>
        /// C1 Translation X of the CPU
        /// </summary>
        public int C1TranslationX
        {
            get
            {
                return _c1TranslationX;
            }
            set
            {
                _c1TranslationX = value;
                RaisePropertyChanged("C1TranslationX", true, true);
            }
        }

        /// <summary>
        /// C1 Translation Y of the CPU
        /// </summary>
        public int C1TranslationY
        {
            get
            {
                return _c1TranslationY;
            }
            set
            {
                _c1TranslationY = value;
                RaisePropertyChanged("C1TranslationY", true, true);
            }
        }

        /// <summary>
        /// C2 Translation X of the CPU
        /// </summary>
        public int C2TranslationX
        {
            get
            {
                return _c2TranslationX;
            }
            set
            {
                _c2TranslationX = value;
                RaisePropertyChanged("C2TranslationX", true, true);
            }
        }

        /// <summary>
        /// C2 Translation Y of the CPU
        /// </summary>
        public int C2TranslationY
        {
            get
            {
                return _c2TranslationY;
            }
            set
            {
                _c2TranslationY = value;
                RaisePropertyChanged("C2TranslationY", true, true);
            }
        }

        /// <summary>
        /// C1 Size X of the CPU
        /// </summary>
        public int C1SizeX
        {
            get
            {
                return _c1SizeX;
            }
            set
            {
                _c1SizeX = value;
                RaisePropertyChanged("C1SizeX", true, true);
            }
        }

        /// <summary>
        /// C1 Size Y of the CPU
        /// </summary>
        public int C1SizeY
        {
            get
            {
                return _c1SizeY;
            }
            set
            {
                _c1SizeY = value;
                RaisePropertyChanged("C1SizeY", true, true);
            }
        }

        /// <summary>
        /// C2 Size X of the CPU
        /// </summary>
        public int C2SizeX
        {
            get
            {
                return _c2SizeX;
            }
            set
            {
                _c2SizeX = value;
                RaisePropertyChanged("C2SizeX", true, true);
            }
        }

        /// <summary>
        /// C2 Size Y of the CPU
        /// </summary>
        public int C2SizeY
        {
            get
            {
                return _c2SizeY;
            }
            set
            {
                _c2SizeY = value;
                RaisePropertyChanged("C2SizeY", true, true);
            }
        }

        /// <summary>
        /// Max number of SL Cartridge of the CPU
        /// </summary>
        public int MaxSerialLine
        {
            get
            {
                return _maxSerialLine;
            }
            set
            {
                _maxSerialLine = value;
                RaisePropertyChanged("MaxSerialLine", true, true);
            }
        }

        /// <summary>
        /// SL2 Translation X of the CPU
        /// </summary>
        public int Sl2TranslationX
        {
            get
            {
                return _sl2TranslationX;
            }
            set
            {
                _sl2TranslationX = value;
                RaisePropertyChanged("Sl2TranslationX", true, true);
            }
        }

        /// <summary>
        /// SL2 Translation Y of the CPU
        /// </summary>
        public int Sl2TranslationY
        {
            get
            {
                return _sl2TranslationY;
            }
            set
            {
                _sl2TranslationY = value;
                RaisePropertyChanged("Sl2TranslationY", true, true);
            }
        }

        /// <summary>
        /// SL2 Size X of the CPU
        /// </summary>
        public int Sl2SizeX
        {
            get
            {
                return _sl2SizeX;
            }
            set
            {
                _sl2SizeX = value;
                RaisePropertyChanged("Sl2SizeX", true, true);
            }
        }

        /// <summary>
        /// SL2 Size Y of the CPU
        /// </summary>
        public int Sl2SizeY
        {
            get
            {
                return _sl2SizeY;
            }
            set
            {
                _sl2SizeY = value;
                RaisePropertyChanged("Sl2SizeY", true, true);
            }
        }

        /// <summary>
        /// True if the CPU has an ethernet port
        /// </summary>
        public bool HasEthernet
        {
            get
            {
                return _hasEthernet;
            }
            set
            {
                // Like the int setters, this stores and notifies even when the value is unchanged.
                _hasEthernet = value;
                RaisePropertyChanged("HasEthernet", true, true);
            }
        }

        /// <summary>
        /// Ethernet Translation X of the CPU
        /// </summary>
        public int EthernetTranslationX
        {
            get
            {
                return _ethernetTranslationX;
            }
            set
            {
                _ethernetTranslationX = value;
                RaisePropertyChanged("EthernetTranslationX", true, true);
            }
        }

        /// <summary>
        /// Ethernet Translation Y of the CPU
        /// </summary>
        public int EthernetTranslationY
        {
            get
            {
                return _ethernetTranslationY;
            }
            set
            {
                _ethernetTranslationY = value;
                RaisePropertyChanged("EthernetTranslationY", true, true);
            }
        }

        /// <summary>
        /// Ethernet Size X of the CPU
        /// </summary>
        public int EthernetSizeX
        {
            get
            {
                return _ethernetSizeX;
            }
            set
            {
                _ethernetSizeX = value;
                RaisePropertyChanged("EthernetSizeX", true, true);
            }
        }

        /// <summary>
        /// Ethernet Size Y of the CPU
        /// </summary>
        public int EthernetSizeY
        {
            get
            {
                return _ethernetSizeY;
            }
            set
            {
                _ethernetSizeY = value;
                RaisePropertyChanged("EthernetSizeY", true, true);
            }
        }
        #endregion

        #region IIoBusManager Members
        /// <summary>
        /// Inputs assemblies
        /// </summary>
        public ObservableCollection<NetworkObject> InputAssemblys
        {
            // Returns the live collection, so callers add or remove items directly. Those items
            // then take part in the dirty checks and clean operations below.
            get { return _inputAssemblys; }
        }

        /// <summary>
        /// Outputs assemblies
        /// </summary>
        public ObservableCollection<NetworkObject> OutputAssemblys
        {
            get { return _outputAssemblys; }
        }

        /// <summary>
        /// Input registers
        /// </summary>
        public ObservableCollection<NetworkObject> InputRegisters
        {
            get { return _inputRegisters; }
        }

        /// <summary>
        /// holding registers
        /// </summary>
        public ObservableCollection<NetworkObject> HoldingRegisters
        {
            get { return _holdingRegisters; }
        }

        #endregion


        /// <summary>
        /// Default constructor
        /// </summary>
        public CpuDeviceObject() : base()
        {
            // Both constructors must create all four collections, because Load, Clone and the
            // dirty checks call into them without null checks.
            _inputAssemblys = new ObservableCollection<NetworkObject>();
            _outputAssemblys = new ObservableCollection<NetworkObject>();
            _inputRegisters = new ObservableCollection<NetworkObject>();
            _holdingRegisters = new ObservableCollection<NetworkObject>();
        }

        /// <summary>
        /// Constructor avec reference
        /// </summary>
        /// <param name="cpuReference">cpu reference</param>
        public CpuDeviceObject(string cpuReference)
            : base(cpuReference)
        {
            // Same collection setup as the default constructor. Only the base initialisation
            // differs, because it receives cpuReference.
            _inputAssemblys = new ObservableCollection<NetworkObject>();
            _outputAssemblys = new ObservableCollection<NetworkObject>();
            _inputRegisters = new ObservableCollection<NetworkObject>();
            _holdingRegisters = new ObservableCollection<NetworkObject>();
           
        }

        /// <summary>
        /// Load an entity
        /// </summary>
        /// <param name="baseEntity">Entity to load from</param>
        public override void Load(BaseEntity baseEntity)
        {
            // The base part is loaded first, so controller data is copied even when the source is
            // not a CpuDeviceObject.
            base.Load(baseEntity);
            var sourceCpu = baseEntity as CpuDeviceObject;
            // When the cast fails, only base.Load has acted, and the CPU values and collections
            // are left as they were.
            if (sourceCpu != null)
            {
                // Each of these assignments goes through a setter, so loading raises one property
                // change per value, nineteen in all.
                this.MaxCartridge = sourceCpu.MaxCartridge;
                this.C1TranslationX = sourceCpu.C1TranslationX;
                this.C1TranslationY = sourceCpu.C1TranslationY;
                this.C2TranslationX = sourceCpu.C2TranslationX;
                this.C2TranslationY = sourceCpu.C2TranslationY;
                this.C1SizeX = sourceCpu.C1SizeX;
                this.C1SizeY = sourceCpu.C1SizeY;
                this.C2SizeX = sourceCpu.C2SizeX;
                this.C2SizeY = sourceCpu.C2SizeY;
                this.MaxSerialLine = sourceCpu.MaxSerialLine;
                this.Sl2TranslationX = sourceCpu.Sl2TranslationX;
                this.Sl2TranslationY = sourceCpu.Sl2TranslationY;
                this.Sl2SizeX = sourceCpu.Sl2SizeX;
                this.Sl2SizeY = sourceCpu.Sl2SizeY;
                this.HasEthernet = sourceCpu.HasEthernet;
                this.EthernetTranslationX = sourceCpu.EthernetTranslationX;
                this.EthernetTranslationY = sourceCpu.EthernetTranslationY;
                this.EthernetSizeX = sourceCpu.EthernetSizeX;
                this.EthernetSizeY = sourceCpu.EthernetSizeY;

                // Clearing and then adding keeps the same collection instances. Anything holding
                // InputAssemblys or the other three sees the contents replaced rather than losing
                // its reference.
                _inputAssemblys.Clear();
                _outputAssemblys.Clear();
                _inputRegisters.Clear();
                _holdingRegisters.Clear();  
                // The items come from DeepCopy of the source collection, and are then added one at
                // a time to this object's own collection.
                foreach (var obj in sourceCpu.InputAssemblys.DeepCopy())
                {
                    _inputAssemblys.Add(obj);
                }
                foreach (var obj in sourceCpu.OutputAssemblys.DeepCopy())
                {
                    _outputAssemblys.Add(obj);
                }
                foreach (var obj in sourceCpu.InputRegisters.DeepCopy())
                {
                    _inputRegisters.Add(obj);
                }
                foreach (var obj in sourceCpu.HoldingRegisters.DeepCopy())
                {
                    _holdingRegisters.Add(obj);
                }
            }
        }

        /// <summary>
        /// Clone a entity
        /// </summary>
        /// <returns>Cloned entity</returns>
        public object Clone()
        {
            // Built with the parameterless constructor, so the clone's four collections start
            // empty. Its base state comes only from the Load call that follows.
            var clonedCpu = new CpuDeviceObject();
            // Load copies the base part from the base clone. The CPU-specific values are then set
            // explicitly from this instance.
            clonedCpu.Load(base.Clone() as DeviceObject);
            clonedCpu.MaxCartridge = this.MaxCartridge;
            clonedCpu.C1TranslationX = this.C1TranslationX;
            clonedCpu.C1TranslationY = this.C1TranslationY;
            clonedCpu.C2TranslationX = this.C2TranslationX;
            clonedCpu.C2TranslationY = this.C2TranslationY;
            clonedCpu.C1SizeX = this.C1SizeX;
            clonedCpu.C1SizeY = this.C1SizeY;
            clonedCpu.C2SizeX = this.C2SizeX;
            clonedCpu.C2SizeY = this.C2SizeY;
            clonedCpu.MaxSerialLine = this.MaxSerialLine;
            clonedCpu.Sl2TranslationX = this.Sl2TranslationX;
            clonedCpu.Sl2TranslationY = this.Sl2TranslationY;
            clonedCpu.Sl2SizeX = this.Sl2SizeX;
            clonedCpu.Sl2SizeY = this.Sl2SizeY;
            clonedCpu.HasEthernet = this.HasEthernet;
            clonedCpu.EthernetTranslationX = this.EthernetTranslationX;
            clonedCpu.EthernetTranslationY = this.EthernetTranslationY;
            clonedCpu.EthernetSizeX = this.EthernetSizeX;
            clonedCpu.EthernetSizeY = this.EthernetSizeY;

            // Because the clone's collections are empty at this point, these loops alone decide
            // their contents, filled from DeepCopy of each of this object's collections.
            foreach (var obj in this.InputAssemblys.DeepCopy())
            {
                clonedCpu.InputAssemblys.Add(obj);
            }
            foreach (var obj in this.OutputAssemblys.DeepCopy())
            {
                clonedCpu.OutputAssemblys.Add(obj);
            }
            foreach (var obj in this.InputRegisters.DeepCopy())
            {
                clonedCpu.InputRegisters.Add(obj);
            }
            foreach (var obj in this.HoldingRegisters.DeepCopy())
            {
                clonedCpu.HoldingRegisters.Add(obj);
            }

            // Called after every setter above has run, so the clean state set here is the one the
            // caller receives.
            clonedCpu.SetClean();
            return clonedCpu;
        }

        #region DEEP


        /// <summary>
        /// Determine if the entity is dirty
        /// </summary>
        /// <returns>True if the entity is dirty</returns>
        public override bool IsDeepDirty()
        {
            // The checks stop at the first dirty source found. Order: own Dirty flag,
            // InputAssemblys, OutputAssemblys, InputRegisters, HoldingRegisters, then
            // base.IsDeepDirty. For example, one dirty item in OutputAssemblys returns true
            // without examining either register collection.
            if (!base.Dirty)
            {
                if (!this.InputAssemblys.Any(a => a.IsDeepDirty()))
                {
                    if (!this.OutputAssemblys.Any(a => a.IsDeepDirty()))
                    {
                        if (!this.InputRegisters.Any(a => a.IsDeepDirty()))
                        {
                            if (!this.HoldingRegisters.Any(a => a.IsDeepDirty()))
                            {
                                // Reached only when this entity and every item in all four
                                // collections report clean. Empty collections pass, because Any on
                                // an empty sequence is false.
                                return base.IsDeepDirty();
                            }
                        }
                    }
                }
            }

            // Any dirty source found along the chain ends here.
            return true;
        }

        /// <summary>
        /// Determine if at least one property is dirty
        /// </summary>
        /// <returns>True if at least the one property of the entity is dirty</returns>
        public override bool IsLocalDeepDirty()
        {
            // Same chain as IsDeepDirty, but built on LocalDirty and each item's IsLocalDeepDirty.
            // The two answers can therefore differ.
            if (!base.LocalDirty)
            {
                if (!this.InputAssemblys.Any(a => a.IsLocalDeepDirty()))
                {
                    if (!this.OutputAssemblys.Any(a => a.IsLocalDeepDirty()))
                    {
                        if (!this.InputRegisters.Any(a => a.IsLocalDeepDirty()))
                        {
                            if (!this.HoldingRegisters.Any(a => a.IsLocalDeepDirty()))
                            {
                                return base.IsLocalDeepDirty();
                            }
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Set clean the current entity and its children
        /// </summary>
        public override void SetDeepClean()
        {
            // Order: this entity's own flag first, then the children of each collection, then
            // base.SetDeepClean.
            SetClean();

            // Iterates a ToArray snapshot, so the loop is not invalidated if a child's
            // SetDeepClean changes the collection.
            foreach (var obj in InputAssemblys.ToArray())
            {
                obj.SetDeepClean();
            }

            foreach (var obj in OutputAssemblys.ToArray())
            {
                obj.SetDeepClean();
            }

            foreach (var obj in InputRegisters.ToArray())
            {
                obj.SetDeepClean();
            }

            foreach (var obj in HoldingRegisters.ToArray())
            {
                obj.SetDeepClean();
            }

            // The base call comes last, after all four collections have been cleaned.
            base.SetDeepClean();
        }

        /// <summary>
        /// Set clean the current entity and its children relying on composition relationship
        /// </summary>
        public override void SetLocalDeepClean()
        {
            // Same order as SetDeepClean, using the local clean methods. These loops enumerate the
            // live collections rather than snapshots.
            SetLocalClean();

            foreach (var obj in InputAssemblys)
            {
                obj.SetLocalDeepClean();
            }

            foreach (var obj in OutputAssemblys)
            {
                obj.SetLocalDeepClean();
            }

            foreach (var obj in InputRegisters)
            {
                obj.SetLocalDeepClean();
            }

            foreach (var obj in HoldingRegisters)
            {
                obj.SetLocalDeepClean();
            }
            base.SetLocalDeepClean();
        }
        #endregion

    }
}
