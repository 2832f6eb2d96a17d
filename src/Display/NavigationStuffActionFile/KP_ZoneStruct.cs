/*
 * Marshaled 8-byte zone record: an objects array address followed by four one-byte fields, id,
 * type and two object counts.
 */
using System.Runtime.InteropServices;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    internal struct KP_ZoneStruct
    {
        public uint objectsAddress;
        public byte id;
        public byte type;

        public byte nbVisibleObjects;
        public byte nbObjects;
    }
}
