/*
 * Holds an observable list of address strings. Any change to the collection raises an
 * "IpAddresses" property-change notification.
 */
using System.Collections.ObjectModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties
{
    public partial class RemoteAddresses : BaseEntity
    {
        /// <summary>
        /// The field is readonly, so the collection can only change through its contents and stays
        /// the one instance the constructor's handler is attached to.
        /// </summary>
        private readonly ObservableCollection<string> _ipAddresses;

        public ObservableCollection<string> IpAddresses
        {
            get
            {
                return this._ipAddresses;
            }
        }

        public RemoteAddresses()
        {
            this._ipAddresses = new ObservableCollection<string>();
            this.IpAddresses.CollectionChanged += delegate { this.RaisePropertyChanged("IpAddresses", true, true); };
        }
    }
}
