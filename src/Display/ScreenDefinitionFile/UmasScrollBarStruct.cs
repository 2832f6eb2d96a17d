/*
 * Packed 6-byte record: horizontal and vertical position, height, width, orientation and attached
 * zone id, one byte each. Height comes before width here.
 */
using System.Runtime.InteropServices;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile
{
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct UmasScrollBarStruct
    {
        public byte horizontalPosition;
        public byte verticalPosition;
        public byte height;
        public byte width;
        public byte orientation;
        public byte attachedZoneId;
    }
}
