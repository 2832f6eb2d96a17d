/*
 * A mapping pairs a property name with a 16-bit mask that stays settable. The collection adds
 * mappings by name and mask and finds one by property name.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    using System.Collections.Generic;

    public interface IIoMappingDescription
    {
        string PropertyName { get; }

        ushort Mask { get; set; }
    }

    public interface IIoMappingDescriptionCollection : ICollection<IIoMappingDescription>
    {
        void AddMapping(string propertyName, ushort mask);

        IIoMappingDescription GetByPropertyName(string propertyName);
    }
}
