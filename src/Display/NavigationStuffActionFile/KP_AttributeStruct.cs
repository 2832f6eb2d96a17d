/*
 * Marshaled 8-byte attribute record: a data object address and a one-byte type. The empty array
 * must hold three padding bytes.
 */
using System.Runtime.InteropServices;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    internal struct KP_AttributeStruct
    {
        public uint dataObjectAddress;
        public byte type;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] empty;
    }
}
