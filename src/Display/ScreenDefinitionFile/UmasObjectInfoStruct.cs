/*
 * Packed 3-byte record: horizontal offset, vertical offset and widget link, one byte each.
 */
using System.Runtime.InteropServices;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile
{
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct UmasObjectInfoStruct
    {
        public byte horizontalOffset;
        public byte verticalOffset;
        public byte objectWidgetLink;
    }
}
