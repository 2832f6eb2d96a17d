/*
 * Packed 4-byte record: horizontal and vertical position, then width and height, one byte each, so
 * each value is limited to 0 to 255.
 */
using System.Runtime.InteropServices;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile
{
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct UmasBackgroundLineStruct
    {
        public byte horizontalPosition;
        public byte verticalPosition;
        public byte width;
        public byte height;
    }
}
