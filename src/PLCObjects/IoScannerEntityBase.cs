/*
 * Holds the child items of an IO scanner in eight observable collections: serial line devices,
 * digital inputs and outputs, register inputs and outputs, two kinds of register status, and
 * drives. Each BaseEntity operation is passed on to every collection. The dirty checks look first
 * at the entity's own flag and then at each collection, stopping at the first dirty item. The
 * clean methods reset every child before the entity itself. The collections are created once and
 * never replaced, so Load, Clone and Dispose only change their contents, and anything bound to a
 * collection stays attached.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    using System.Collections.ObjectModel;
    using System.Linq;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper.Exceptions;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Drive;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;
    using System;

    /// <summary>
    /// Base class for IO scanner devices
    /// </summary>
    public class IoScannerEntityBase : BaseEntity, ICloneable, IDisposable
    {
        #region Public constants
        /// <summary>
        /// Tcp GenericDeviceType Id.
        /// </summary>        
        public const int TcpGenericDeviceTypeId = 23;

        /// <summary>
        /// Tcp GenericDeviceType Name.
        /// </summary>        
        public const string TcpGenericDeviceTypeName = "Generic Device";

        /// <summary>
        /// Sl BusCoupler DeviceType Id.
        /// </summary>        
        public const int SlBusCouplerDeviceTypeId = 38;

        /// <summary>
        /// Tcp BusCoupler DeviceType Id.
        /// </summary>        
        public const int TcpBusCouplerDeviceTypeId = 39; 
        #endregion
        #region Private Members

        /// <summary>
        /// the devices
        /// </summary>
        private readonly ObservableCollection<SerialLineIoScannerDeviceEntity> _devices;

        /// <summary>
        /// The digital inputs IO scanner
        /// </summary>
        private readonly ObservableCollection<DigitalIoScanner> _digitalInputsIoScanner;

        /// <summary>
        /// The digital outputs IO scanner
        /// </summary>
        private readonly ObservableCollection<DigitalIoScanner> _digitalOutputsIoScanner;

        /// <summary>
        /// the register inputs
        /// </summary>
        private readonly ObservableCollection<RegisterIoScanner> _registerInputsIoScanner;

        /// <summary>
        ///the register outputs
        /// </summary>
        private readonly ObservableCollection<RegisterIoScanner> _registerOutputsIoScanner;

        /// <summary>
        ///The register input Status
        /// </summary>
        private readonly ObservableCollection<RegisterIoScannerStatus> _registerInputsStatusIoScanner;

        /// <summary>
        /// The register device Status
        /// </summary>
        private readonly ObservableCollection<RegisterIoScannerStatus> _registerDeviceStatusIoScanner;

        /// <summary>
        /// the drives
        /// </summary>
        private readonly ObservableCollection<Drive> _drives;
        #endregion

        #region PropertyDetails
        /// <summary>
        /// Gets the devices
        /// </summary>
        public ObservableCollection<SerialLineIoScannerDeviceEntity> Devices
        {
            get
            {
                // Returns the readonly instance created in the constructor, so callers add and
                // remove items on it directly and never get null; the other collection getters
                // below follow the same rule.
                return this._devices;
            }
        }

        /// <summary>
        /// Gets the digital inputs IO scanner
        /// </summary>
        public ObservableCollection<DigitalIoScanner> DigitalInputsIoScanner
        {
            get
            {
                return this._digitalInputsIoScanner;
            }
        }

        /// <summary>
        /// Gets the digital outputs IO scanner
        /// </summary>
        public ObservableCollection<DigitalIoScanner> DigitalOutputsIoScanner
        {
            get
            {
                return this._digitalOutputsIoScanner;
            }
        }

        /// <summary>
        /// Gets RegisterIoScanner inputs
        /// </summary>
        public ObservableCollection<RegisterIoScanner> RegisterInputsIoScanner
        {
            get
            {
                return this._registerInputsIoScanner;
            }
        }

        /// <summary>
        /// Gets RegisterIoScanner outputs          
        /// </summary>
        public ObservableCollection<RegisterIoScanner> RegisterOutputsIoScanner
        {
            get
            {
                return this._registerOutputsIoScanner;
            }
        }

        /// <summary>
        /// Gets the register Device Status IO scanner
        /// </summary>
        public ObservableCollection<RegisterIoScannerStatus> RegisterDeviceStatusIoScanner
        {
            get
            {
                return this._registerDeviceStatusIoScanner;
            }
        }

        /// <summary>
        /// Gets the register input Status IO scanner
        /// </summary>
        public ObservableCollection<RegisterIoScannerStatus> RegisterInputsStatusIoScanner
        {
            get
            {
                return this._registerInputsStatusIoScanner;
            }
        }

        /// <summary>
        /// Gets the drives
        /// </summary>        
        public ObservableCollection<Drive> Drives
        {
            get
            {
                return this._drives;
            }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="IoScannerEntityBase" /> class.
        /// </summary>
        public IoScannerEntityBase()
        {
            // Every collection starts empty here and is never reassigned, which is why the other
            // methods can iterate all eight without null checks.
            this._devices = new ObservableCollection<SerialLineIoScannerDeviceEntity>();
            this._digitalInputsIoScanner = new ObservableCollection<DigitalIoScanner>();
            this._digitalOutputsIoScanner = new ObservableCollection<DigitalIoScanner>();
            this._registerInputsIoScanner = new ObservableCollection<RegisterIoScanner>();
            this._registerOutputsIoScanner = new ObservableCollection<RegisterIoScanner>();
            this._registerDeviceStatusIoScanner = new ObservableCollection<RegisterIoScannerStatus>();
            this._registerInputsStatusIoScanner = new ObservableCollection<RegisterIoScannerStatus>();
            this._drives = new ObservableCollection<Drive>();
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Resets all properties to their default value.
        /// </summary>
        public override void SetDeepClean()
        {
            // ToArray takes a snapshot before looping, so if anything triggered during a child's
            // SetDeepClean adds or removes items in this collection, the loop still visits the
            // items present at the start instead of throwing InvalidOperationException.
            foreach (SerialLineIoScannerDeviceEntity device in this.Devices.ToArray())
            {
                device.SetDeepClean();
            }

            // The collections are cleaned in a fixed order: devices, digital inputs, digital
            // outputs, register inputs, register outputs, device status, input status, then
            // drives.
            foreach (DigitalIoScanner eventIO in this.DigitalInputsIoScanner.ToArray())
            {
                eventIO.SetDeepClean();
            }

            foreach (DigitalIoScanner eventIO in this.DigitalOutputsIoScanner.ToArray())
            {
                eventIO.SetDeepClean();
            }

            foreach (RegisterIoScanner register in this.RegisterInputsIoScanner.ToArray())
            {
                register.SetDeepClean();
            }

            foreach (RegisterIoScanner register in this.RegisterOutputsIoScanner.ToArray())
            {
                register.SetDeepClean();
            }

            foreach (RegisterIoScannerStatus register in this.RegisterDeviceStatusIoScanner.ToArray())
            {
                register.SetDeepClean();
            }

            foreach (RegisterIoScannerStatus register in this.RegisterInputsStatusIoScanner.ToArray())
            {
                register.SetDeepClean();
            }

            foreach (Drive drive in this.Drives.ToArray())
            {
                drive.SetDeepClean();
            }

            // The entity's own state is reset only after every child has been cleaned, so it is
            // the last step of the deep clean.
            this.SetClean();
        }

        /// <summary>
        /// Determines whether this instance is deep dirty.
        /// </summary>
        /// <returns>Is deep dirty</returns>
        public override bool IsDeepDirty()
        {
            // Returns true as soon as the entity's own Dirty flag or any child reports deep dirty.
            // The order is: own flag, digital inputs, digital outputs, devices, register inputs,
            // register outputs, device status, input status, drives. Any stops at the first dirty
            // item, so later children are not queried. Example: if only one register output is
            // dirty, neither status collection nor drives are checked, and control falls through
            // to the final return true.
            if (!this.Dirty)
            {
                if (!this.DigitalInputsIoScanner.Any(a => a.IsDeepDirty()) && !this.DigitalOutputsIoScanner.Any(a => a.IsDeepDirty()))
                {
                    if (!this.Devices.Any(a => a.IsDeepDirty()))
                    {
                        if (!this.RegisterInputsIoScanner.Any(a => a.IsDeepDirty()))
                        {
                            if (!this.RegisterOutputsIoScanner.Any(a => a.IsDeepDirty()))
                            {
                                if (!this.RegisterDeviceStatusIoScanner.Any(a => a.IsDeepDirty()))
                                {
                                    if (!this.RegisterInputsStatusIoScanner.Any(a => a.IsDeepDirty()))
                                    {
                                        // This check's result is returned directly. It is false
                                        // only when every earlier check found nothing. With Dirty
                                        // false and all eight collections empty, Any on the empty
                                        // drives collection yields false, so the method returns
                                        // false.
                                        return this.Drives.Any(a => a.IsDeepDirty());
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Reached whenever any of the nested conditions fails, which means either the own flag
            // or some child was dirty.
            return true;
        }

        /// <summary>
        /// Determines whether this instance [is local deep dirty].
        /// </summary>
        /// <returns>Is local deep dirty</returns>
        public override bool IsLocalDeepDirty()
        {
            // Mirrors IsDeepDirty in the same order and with the same short-circuiting, but reads
            // LocalDirty and each child's IsLocalDeepDirty. This class does not link the two
            // tracks: clearing one does not clear the other.
            if (!this.LocalDirty)
            {
                if (!this.DigitalInputsIoScanner.Any(a => a.IsLocalDeepDirty()) && !this.DigitalOutputsIoScanner.Any(a => a.IsLocalDeepDirty()))
                {
                    if (!this.Devices.Any(a => a.IsLocalDeepDirty()))
                    {
                        if (!this.RegisterInputsIoScanner.Any(a => a.IsLocalDeepDirty()))
                        {
                            if (!this.RegisterOutputsIoScanner.Any(a => a.IsLocalDeepDirty()))
                            {
                                if (!this.RegisterDeviceStatusIoScanner.Any(a => a.IsLocalDeepDirty()))
                                {
                                    if (!this.RegisterInputsStatusIoScanner.Any(a => a.IsLocalDeepDirty()))
                                    {
                                        return this.Drives.Any(a => a.IsLocalDeepDirty());
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Sets the local deep clean.
        /// </summary>
        public override void SetLocalDeepClean()
        {
            // Unlike SetDeepClean, these loops enumerate the live collections without a snapshot.
            // Any SetLocalDeepClean call on a child must not add or remove items in the collection
            // being walked, or the enumerator throws InvalidOperationException.
            foreach (SerialLineIoScannerDeviceEntity device in this.Devices)
            {
                device.SetLocalDeepClean();
            }

            foreach (DigitalIoScanner eventIO in this.DigitalInputsIoScanner)
            {
                eventIO.SetLocalDeepClean();
            }

            foreach (DigitalIoScanner eventIO in this.DigitalOutputsIoScanner)
            {
                eventIO.SetLocalDeepClean();
            }

            foreach (RegisterIoScanner register in this.RegisterInputsIoScanner)
            {
                register.SetLocalDeepClean();
            }

            foreach (RegisterIoScanner register in this.RegisterOutputsIoScanner)
            {
                register.SetLocalDeepClean();
            }

            foreach (RegisterIoScannerStatus register in this.RegisterDeviceStatusIoScanner)
            {
                register.SetLocalDeepClean();
            }

            foreach (RegisterIoScannerStatus register in this.RegisterInputsStatusIoScanner)
            {
                register.SetLocalDeepClean();
            }

            foreach (Drive drive in this.Drives)
            {
                drive.SetLocalDeepClean();
            }

            // As with SetClean in SetDeepClean, the entity's own local state is reset only after
            // all children.
            this.SetLocalClean();
        }

        /// <summary>
        /// Loads the specified source.
        /// </summary>
        /// <param name="source">The source.</param>
        public override void Load(BaseEntity source)
        {
            // A null source or a source that is not an IoScannerEntityBase makes the cast yield
            // null. The method then does nothing: it keeps the current contents and does not
            // throw.
            var s = source as IoScannerEntityBase;
            if (s != null)
            {
                // All eight collections are emptied before anything is added, so Load replaces the
                // contents rather than merging them. Each Clear raises a Reset notification on the
                // ObservableCollection for any bound observer.
                this._digitalInputsIoScanner.Clear();
                this._digitalOutputsIoScanner.Clear();
                this._registerInputsIoScanner.Clear();
                this._registerOutputsIoScanner.Clear();
                this._registerDeviceStatusIoScanner.Clear();
                this._registerInputsStatusIoScanner.Clear();
                this._drives.Clear();
                this._devices.Clear();

                // Items come from the DeepCopy of each source collection and are added one by one,
                // because the fields are readonly and cannot be reassigned. Each Add raises its
                // own CollectionChanged notification.
                foreach (var device in s.Devices.DeepCopy())
                {
                    this._devices.Add(device);
                }

                foreach (var digitalInput in s.DigitalInputsIoScanner.DeepCopy())
                {
                    this._digitalInputsIoScanner.Add(digitalInput);
                }

                foreach (var digitalOut in s.DigitalOutputsIoScanner.DeepCopy())
                {
                    this._digitalOutputsIoScanner.Add(digitalOut);
                }

                foreach (var registerIn in s.RegisterInputsIoScanner.DeepCopy())
                {
                    this._registerInputsIoScanner.Add(registerIn);
                }

                foreach (var registerOut in s.RegisterOutputsIoScanner.DeepCopy())
                {
                    this._registerOutputsIoScanner.Add(registerOut);
                }

                foreach (var register in s.RegisterDeviceStatusIoScanner.DeepCopy())
                {
                    this._registerDeviceStatusIoScanner.Add(register);
                }

                foreach (var registerInputsStatusIoScanner in s.RegisterInputsStatusIoScanner.DeepCopy())
                {
                    this._registerInputsStatusIoScanner.Add(registerInputsStatusIoScanner);
                }

                // Load changes only these eight collections; unlike Clone, it makes no call to
                // SetClean afterwards.
                foreach (var drive in s.Drives.DeepCopy())
                {
                    this._drives.Add(drive);
                }
            }
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>A new IoScannerEntityBase with the same properties as the source</returns>
        public virtual object Clone()
        {
            // Always builds a plain IoScannerEntityBase, whatever the runtime type of this
            // instance. A derived class that does not override this virtual method gets a clone
            // holding only these eight collections.
            var comment = new IoScannerEntityBase();

            // Fills the new object through its public getters, which return the same readonly
            // collections the constructor created, using the DeepCopy of each of this instance's
            // collections.
            foreach (SerialLineIoScannerDeviceEntity device in this.Devices.DeepCopy())
            {
                comment.Devices.Add(device);
            }

            foreach (DigitalIoScanner eventIO in this.DigitalInputsIoScanner.DeepCopy())
            {
                comment.DigitalInputsIoScanner.Add(eventIO);
            }

            foreach (DigitalIoScanner eventIO in this.DigitalOutputsIoScanner.DeepCopy())
            {
                comment.DigitalOutputsIoScanner.Add(eventIO);
            }

            foreach (RegisterIoScanner register in this.RegisterInputsIoScanner.DeepCopy())
            {
                comment.RegisterInputsIoScanner.Add(register);
            }

            foreach (RegisterIoScanner register in this.RegisterOutputsIoScanner.DeepCopy())
            {
                comment.RegisterOutputsIoScanner.Add(register);
            }

            foreach (RegisterIoScannerStatus registerIoScannerStatus in this.RegisterDeviceStatusIoScanner.DeepCopy())
            {
                comment.RegisterDeviceStatusIoScanner.Add(registerIoScannerStatus);
            }

            foreach (RegisterIoScannerStatus registerIoScannerStatus in this.RegisterInputsStatusIoScanner.DeepCopy())
            {
                comment.RegisterInputsStatusIoScanner.Add(registerIoScannerStatus);
            }

            foreach (Drive drive in this.Drives.DeepCopy())
            {
                comment.Drives.Add(drive);
            }

            // Called only after all eight collections are filled, so the clone's clean state is
            // set as the final step before it is returned.
            comment.SetClean();

            return comment;
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Only empties the eight collections. It neither disposes the child items nor replaces
            // the collections, so the object stays usable afterwards. Calling it again on empty
            // collections changes nothing.
            this._devices.Clear();
            this._drives.Clear();
            this._digitalInputsIoScanner.Clear();
            this._digitalOutputsIoScanner.Clear();
            this._registerDeviceStatusIoScanner.Clear();
            this._registerInputsStatusIoScanner.Clear();
            this._registerInputsIoScanner.Clear();
            this._registerOutputsIoScanner.Clear();
        }
        #endregion
    }
}
