/*
 * PTO I/O mapping collection filled from a catalog Device through Parse.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    using JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog;

    public interface IPtoIoMappingCollection
    {
        void Parse(Device device);
    }
}
