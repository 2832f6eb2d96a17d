/*
 * Marshaled 8-byte record: a name array, which must hold exactly seven bytes, followed by an index
 * byte.
 */
using System.Runtime.InteropServices;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    internal struct KP_TemporaryStrVariableStruct
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] name;
        public byte index;
    }
}
