/*
 * Packed record of two 16-bit offsets, horizontal then vertical, 4 bytes in all with no padding
 * between them.
 */
using System.Runtime.InteropServices;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile
{
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct UmasAttributeOffsetStruct
    {
        public ushort horizontalOffset;
        public ushort verticalOffset;
    }
}
