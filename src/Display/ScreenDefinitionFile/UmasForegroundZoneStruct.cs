/*
 * Packed 5-byte record: horizontal and vertical position, width, height and origin position, one
 * byte each, so no field can exceed 255.
 */
using System.Runtime.InteropServices;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile
{
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct UmasForegroundZoneStruct
    {
        public byte horizontalPosition;
        public byte verticalPosition;
        public byte width;
        public byte height;
        public byte originPosition;
    }
}
