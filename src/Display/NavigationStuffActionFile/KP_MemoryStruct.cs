/*
 * Marshaled 4-byte memory reference: two one-byte fields, then a 2-byte address at offset 2, so it
 * needs no padding.
 */
using System.Runtime.InteropServices;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    internal struct KP_MemoryStruct
    {
        public byte typeMemory;
        public byte flags;
        public ushort memoryAddress;
    }
}
