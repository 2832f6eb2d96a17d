/*
 * Packed 4-byte header: a byte named empty, a 16-bit file size at bytes 1 to 2, and a one-byte
 * screen count, so at most 255 screens.
 */
using System.Runtime.InteropServices;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile
{
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct UmasScreenFileStruct
    {
        public byte empty;
        public ushort fileSize;
        public byte numberOfScreen;
    }
}
