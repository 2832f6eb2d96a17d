/*
 * Same 8-byte layout as KP_ZoneStruct: an objects array address, then id, type, visible-object
 * count and object count bytes.
 */
using System.Runtime.InteropServices;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    internal struct KP_ZoneMemoryStruct
    {
        public uint objectsAddress;
        public byte id;
        public byte type;
        public byte nbVisibleObjects;
        public byte nbObjects;
    }
}
