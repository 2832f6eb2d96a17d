/*
 * Models an I/O address assigned to a usage, optionally bound to a device. Its availability is
 * computed from the usages recorded on the device's matching discrete I/O. AssignedOutput finds
 * that I/O among the CPU's digital outputs by address, records its own usage there in ApplyUsage
 * and reports the output's fallback value. AssociateDevice must be called before ApplyUsage.
 * Without a device, IsAvailable falls back to the default availability flag and HasFallbackValue
 * is false. The reservation flags raise change notifications only when their value actually
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    public abstract class AssignedIo : BaseEntity, ICloneable
    {
        /// <summary>
        /// Sentinel address compared by IsNotUsedIo and DisplayedAddress.
        /// </summary>
        public const string NotUsed = @"NotUsed";
        protected PlcEntity Device;

        /// <summary>
        /// Usages that do not count against availability; filled by an AssignedOutput constructor
        /// and copied by Clone.
        /// </summary>
        protected List<string> UsageListToIgnore = new List<string>();

        private bool _isReserved;
        private bool _isAddressTemporaryReserved;

        /// <summary>
        /// Is the assigned io available by default (without device).
        /// </summary>
        private readonly bool _isAvailable;

        /// <summary>
        /// Gets whether the assigned io is available by default (without device).
        /// </summary>
        protected bool IsAvailableByDefault
        {
            get
            {
                return _isAvailable;
            }
        }

        /// <summary>
        /// Leaves Id and Address null and _isAvailable false, so without a device such an object
        /// reports not available.
        /// </summary>
        protected AssignedIo()
        {
        }

        protected AssignedIo(string id,
            string address,
            bool isAvailable,
            bool isDefault)
            : this(id, address, isDefault)
        {
            // Runs after the three-argument constructor has set _isAvailable to true, overriding
            // it.
            _isAvailable = isAvailable;
        }

        protected AssignedIo(string id, string address, bool isDefault)
        {
            Id = id;
            Address = address;
            IsReserved = false;
            IsDefault = isDefault;
            _isAvailable = true;
        }

        public string Id
        {
            get;
            internal set;
        }

        public string Address
        {
            get;
            internal set;
        }

        public bool IsDefault
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets the index of the address, or -1 if it cannot be extracted.
        /// </summary>
        /// <value>The index of the address.</value>
        public int AddressIndex
        {
            get
            {
                int outAddressIndex;
                // Returns -1 when the parser cannot extract a trailing index.
                if (AddressParser.ExtractLastIndexFromVariable(Address, out outAddressIndex))
                {
                    return outAddressIndex;
                }
                return -1;
            }
        }

        /// <summary>
        /// Gets the displayed address.
        /// </summary>
        /// <value>The displayed address.</value>
        public string DisplayedAddress
        {
            get
            {
                // Only the sentinel is replaced with localized text; any other address, including
                // null, is shown as is.
                if (!string.IsNullOrEmpty(Address) && Address.Equals(NotUsed))
                {
                    return Common.CommonResources.LocalizationResources.enumNotUsed;
                }
                return Address;
            }
        }

        [NotLoadableFromDom]
        public string UsageDescription
        {
            get;
            internal set;
        }


        protected PlcEntity AssociatedDevice
        {
            get
            {
                return Device;
            }
        }

        /// <summary>
        /// An assigned IO could be global or not to a device.
        ///     We check the <see cref="BasePlcObject.Usages"/> exact usage description or empty.
        /// </summary>
        public virtual bool IsAvailable
        {
            // With a device and a matching I/O, a default-available object is free when every
            // recorded usage is its own or an ignored one; otherwise every usage must be its own.
            // For example, usages {A,B}, own A, ignore {B} gives true if default-available and
            // false otherwise. Empty usages give true, and no device or no match gives the default
            // flag.
            get
            {
                if (Device != null)
                {
                    var plcObject = GetDiscretIo();
                    if (plcObject != null)
                    {
                        // IgnoredUsageDescriptions returns an array built by ToArray, so this
                        // branch turns on _isAvailable.
                        if (_isAvailable && IgnoredUsageDescriptions != null)
                            return !plcObject.Usages.Any((item) =>
                                !(item.Equals(UsageDescription) ||
                                  IgnoredUsageDescriptions.Contains(item)));

                        return plcObject.Usages.All((item) => item.Equals(UsageDescription));
                    }
                }
                return _isAvailable;
            }
        }

        [NotLoadableFromDom]
        public bool IsReserved
        {
            get
            {
                return _isReserved;
            }
            set
            {
                // Assigning the current value raises no notification.
                if (_isReserved != value)
                {
                    _isReserved = value;
                    RaisePropertyChanged("IsReserved", true, true);
                }
            }
        }

        public bool IsAddressTemporaryReserved
        {
            get
            {
                return _isAddressTemporaryReserved;
            }
            set
            {
                if (_isAddressTemporaryReserved != value)
                {
                    _isAddressTemporaryReserved = value;
                    RaisePropertyChanged("IsAddressTemporaryReserved", true, true);
                }
            }
        }

        [NotLoadableFromDom]
        public string[] IgnoredUsageDescriptions
        {
            get
            {
                // Returns a copy, so changing the array leaves the ignore list untouched.
                return UsageListToIgnore.ToArray();
            }
        }

        [NotLoadableFromDom]
        public bool IsNotUsedIo
        {
            get
            {
                return Address == NotUsed;
            }
        }

        [NotLoadableFromDom]
        public virtual bool HasFallbackValue
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// The device is shared by reference and may be null, which disables device-based checks.
        /// </summary>
        public void AssociateDevice(PLCObjects.PlcEntity device)
        {
            Device = device;
        }

        public abstract void ApplyUsage();

        /// <summary>
        /// No child entities, so the deep clean and dirty operations only forward to this object's
        /// own flags.
        /// </summary>
        public override void SetDeepClean()
        {
            SetClean();
        }

        public override bool IsDeepDirty()
        {
            return Dirty;
        }

        public override bool IsLocalDeepDirty()
        {
            return LocalDirty;
        }

        public override void SetLocalDeepClean()
        {
            SetLocalClean();
        }

        /// <summary>
        /// Copies address, usage, reservation and default flag; Id, device, ignore list and default
        /// availability are kept. Sources that are not an AssignedIo are ignored.
        /// </summary>
        public override void Load(BaseEntity source)
        {
            var src = source as AssignedIo;
            if (src != null)
            {
                Address = src.Address;
                UsageDescription = src.UsageDescription;
                IsReserved = src.IsReserved;
                IsDefault = src.IsDefault;
            }
        }

        public abstract BasePlcObject GetDiscretIo();

        #region ICloneable members

        public abstract object Clone();

        #endregion
    }

    public class AssignedOutput : AssignedIo
    {

        public AssignedOutput()
        {
        }

        public AssignedOutput(string id, string address, bool isAvailable, bool isDefault = false)
            : base(id, address, isAvailable, isDefault)
        {
        }

        public AssignedOutput(string id, string address, string usageDescription, bool isDefault = false)
            : base(id, address, isDefault)
        {
            UsageDescription = usageDescription;
        }

        public AssignedOutput(string id, string address, string usageDescription, string[] ignoredUsageDescriptions, bool isDefault = false)
            : this(id, address, usageDescription, isDefault)
        {
            UsageListToIgnore.AddRange(ignoredUsageDescriptions);
        }

        #region IAssignedIo members

        public override object Clone()
        {
            // The copy has no Id, its IsDefault is false, its temporary reservation is cleared and
            // its default availability and ignore list are copied; the device is shared, not copied.
            var assignedIo = new AssignedOutput(null, Address, IsAvailableByDefault);
            assignedIo.UsageListToIgnore.AddRange(UsageListToIgnore);

            assignedIo.UsageDescription = UsageDescription;
            // Going through the setter raises a change notification on the copy when the value is
            // true.
            assignedIo.IsReserved = IsReserved;

            assignedIo.AssociateDevice(AssociatedDevice);

            return assignedIo;

        }

        /// <summary>
        /// Returns the first CPU digital output whose address equals this address, or null when
        /// there is no device or no match.
        /// </summary>
        public override BasePlcObject GetDiscretIo()
        {
            if (AssociatedDevice == null)
                return null;

            var plcObject = AssociatedDevice.Cpu.DigitalOutputs.FirstOrDefault((item) => item.Address == Address);

            return plcObject;
        }

        /// <summary>
        /// Throws without a device; does nothing when no matching DiscretOutput exists.
        /// </summary>
        public override void ApplyUsage()
        {
            if (Device == null)
            {
                throw new System.InvalidOperationException("The device must not be null");
            }

            var discretOutput = this.GetDiscretIo() as DiscretOutput;
            if (discretOutput != null)
            {
                discretOutput.AddUsage(UsageDescription);
            }
        }

        [NotLoadableFromDom]
        public override bool HasFallbackValue
        {
            get
            {
                // False without a device or matching output; otherwise the output's own fallback
                // value.
                var discretOutput = GetDiscretIo() as DiscretOutput;
                return discretOutput != null && discretOutput.FallbackValue;

            }
        }

        #endregion
    }
}
