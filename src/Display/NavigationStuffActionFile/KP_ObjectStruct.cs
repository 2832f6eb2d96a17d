/*
 * Marshaled object record: two embedded 8-byte KP_DataObjectStruct values, two addresses, then
 * three count and id bytes. The 27 bytes of fields pad to 28.
 */
using System.Runtime.InteropServices;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    internal struct KP_ObjectStruct
    {
        public KP_DataObjectStruct isSelectable;
        public KP_DataObjectStruct isVisible;
        public uint actionsAddress;
        public uint attributeAddress;
        public byte nbActions;
        public byte nbAttributes;
        public byte id;
    }
}
