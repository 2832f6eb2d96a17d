using System.Collections.Generic;
using System.Dynamic;

namespace JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog
{
    /// <summary>
    /// The catalogue's description of a device. Its device-specific settings (limits, mappings)
    /// are free-form entries of <see cref="Custom"/>, keyed by name.
    /// </summary>
    public class Device
    {
        private readonly IDictionary<string, object> _custom = new ExpandoObject();

        public IDictionary<string, object> Custom
        {
            get { return _custom; }
        }
    }
}
