/*
 * Marshaled 4-byte I/O reference built from four single bytes, so it needs no padding.
 */
using System.Runtime.InteropServices;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    internal struct KP_IOStruct
    {
        public byte typeIO;
        public byte flags;
        public byte module;
        public byte channel;
    }
}
