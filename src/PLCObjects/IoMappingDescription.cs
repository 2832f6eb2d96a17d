
/*
 * Pairs a property name with a ushort mask. The name is fixed at construction, while the mask can
 * be changed afterwards.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    public class IoMappingDescription : IIoMappingDescription
    {
        public IoMappingDescription(string propertyName, ushort mask)
        {
            PropertyName = propertyName;
            Mask = mask;
        }

        #region Implementation of IIoMappingDescription.

        public string PropertyName { get; private set; }

        public ushort Mask { get; set; }

        #endregion
    }
}
