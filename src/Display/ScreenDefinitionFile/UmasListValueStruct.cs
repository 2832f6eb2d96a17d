/*
 * Packed 5-byte record: one alignment byte, then two 16-bit offsets. Pack=1 keeps the offsets at
 * bytes 1 and 3 instead of aligning them to 2 and 4.
 */
using System.Runtime.InteropServices;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile
{
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct UmasListValueStruct
    {
        public byte alignment;
        public ushort horizontalOffset;
        public ushort verticalOffset;
    }
}
