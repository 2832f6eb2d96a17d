/*
 * Packed 3-byte record: a widget type code, then one-byte horizontal and vertical positions.
 */
using System.Runtime.InteropServices;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile
{
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct UmasWidgetStruct
    {
        public byte widgetType;
        public byte horizontalPosition;
        public byte verticalPosition;
    }
}
