/*
 * Packed record of 9 bytes when marshalled: a 7-byte inline name array, then a 16-bit screen
 * address.
 */
using System.Runtime.InteropServices;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile
{
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct UmasScreenSummaryStruct
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=7)]
        public byte[] name;
        public ushort screenAddress;
    }
}
