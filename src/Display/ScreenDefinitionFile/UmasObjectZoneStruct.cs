/*
 * Packed 6-byte record of three 16-bit fields: an offset-list address, then width and height.
 */
using System.Runtime.InteropServices;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile
{
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct UmasObjectZoneStruct
    {
        public ushort offsetListAddress;
        public ushort width;
        public ushort height;
    }
}
