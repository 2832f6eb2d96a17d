/*
 * Packed 13-byte record (1+1+2+1+2+2+2+2): id and object count bytes, object info address, and an
 * attribute count byte. Then come the attribute list, object zone, list value and display mode
 * addresses as 16-bit fields.
 */
using System.Runtime.InteropServices;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile
{
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct UmasZoneStruct
    {
        public byte id;
        public byte numberObjects;
        public ushort objectInfoAddress;
        public byte numberAttribute;
        public ushort attributeListAddress;
        public ushort objectZoneAddress;
        public ushort listValueAddress;
        public ushort displayModeAddress;
    }
}
