/*
 * Replaces the address list with the source's addresses, keeping the same collection instance and
 * skipping repeats.
 */
using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties
{
    public partial class RemoteAddresses
    {
        public override void Load(BaseEntity source)
        {
            RemoteAddresses remoteAddress = source as RemoteAddresses;
            if (remoteAddress != null)
            {
                // The clear and each add fire CollectionChanged, and each of those raises
                // "IpAddresses". For example, the source ["a","b","a"] yields ["a","b"].
                this._ipAddresses.Clear();
                foreach (var item in remoteAddress.IpAddresses)
                {
                    if (!this._ipAddresses.Contains(item))
                    {
                        this._ipAddresses.Add(item);
                    }
                }
            }
        }
    }
}
