/*
 * Models an input point assigned at an address and pushes its usage text onto the matching digital
 * input of the associated device's CPU. The constructors fill the usage text and the list of usage
 * strings to ignore. ApplyUsage finds the digital input through GetDiscretIo by matching address,
 * adds the usage, clears that input's filtering and drops the filtering usage marker. Clone
 * rebuilds a copy with the same address, usage, reservation and device but a null id.
 */
using System;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
	public class AssignedInput : AssignedIo
	{
		public AssignedInput()
		{
			// The filtering usage string goes on the ignore list here and in the usage-description
			// constructor; the isAvailable constructor only forwards to the base.
			UsageListToIgnore.Add(LocalizationResources.FilteringUsage);
		}

		public AssignedInput(string id, string address, bool isAvailable, bool isDefault = false)
			: base(id, address, isAvailable, isDefault)
		{
		}
		public AssignedInput(string id, string address, string usageDescription, bool isDefault = false)
			: base(id, address, isDefault)
		{
			UsageDescription = usageDescription;
			UsageListToIgnore.Add(LocalizationResources.FilteringUsage);
		}
		/// <summary>
		/// Runs the usage-description constructor first, so the filtering usage is already on the
		/// ignore list before the extra descriptions are appended.
		/// </summary>
		public AssignedInput(string id, string address, string usageDescription, string[] ignoredUsageDescriptions, bool isDefault = false)
			: this(id, address, usageDescription, isDefault)
		{
			UsageListToIgnore.AddRange(ignoredUsageDescriptions);
		}

        #region ICloneable Members

        public override object Clone()
        {
            var ret = new AssignedInput(null, Address, IsAvailableByDefault, IsDefault)
            {
                UsageDescription = UsageDescription,
                IsReserved = IsReserved
            };
            // Copies the ignore list after construction, so the copy receives every entry of the
            // source's list.
            ret.UsageListToIgnore.AddRange(UsageListToIgnore);
            ret.AssociateDevice(AssociatedDevice);
            return ret;
        }
        #endregion

		#region IIoObject Members

		/// <summary>
		/// Get the associated Discret Input. It is based on the address.
		/// </summary>
		public override BasePlcObject GetDiscretIo()
		{
			return AssociatedDevice == null
				? null
				: AssociatedDevice.Cpu.DigitalInputs.FirstOrDefault(item => item.Address == Address);
		}

		public override void ApplyUsage()
		{
			if (Device == null)
			{
				throw new InvalidOperationException("The device must not be null");
			}

		    var usage = GetDiscretIo() as DiscretInput;
            // If no DiscretInput matches this address, or no device is associated, the CPU inputs
            // are left untouched.
            if (usage == null) 
                return;

		    usage.AddUsage(UsageDescription);
            // reset the filtering when the input is assigned
		    usage.Filtering = Filterings.FilteringsNoFilter;

            // Contains is a substring test, so any usage text that includes the filtering marker
            // triggers removal of that marker.
            if (usage.Usages.Any(u => u.Contains(LocalizationResources.FilteringUsage)))
                usage.RemoveUsage(LocalizationResources.FilteringUsage);
		}

		#endregion
	}
}
