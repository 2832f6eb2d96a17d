/*
 * An ObservableCollection that passes through both base constructors: one that starts empty and
 * one that starts with the items of a given sequence.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Collections
{
    public class ObservableCollectionExtended<T> : ObservableCollection<T>
    {
        public ObservableCollectionExtended()
        {
        }

        public ObservableCollectionExtended(IEnumerable<T> items)
            : base(items)
        {
        }
    }
}
