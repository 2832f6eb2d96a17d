/*
 * Packed 4-byte record holding display mode, horizontal offset, vertical offset and selected mode
 * as single bytes, in that order.
 */
using System.Runtime.InteropServices;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile
{
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct UmasDisplayModeStruct
    {
        public byte displayMode;
        public byte horizontalOffset;
        public byte verticalOffset;
        public byte selectedMode;
    }
}
