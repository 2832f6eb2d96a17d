/*
 * Packed 4-byte record: an object type byte, two one-byte offsets and a size byte, each ranging
 * from 0 to 255.
 */
using System.Runtime.InteropServices;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile
{
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct UmasBackgroundObjectStruct
    {
        public byte objectType;
        public byte horizontalOffset;
        public byte verticalOffset;
        public byte size;
    }
}
