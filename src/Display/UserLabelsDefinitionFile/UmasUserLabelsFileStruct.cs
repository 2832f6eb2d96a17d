/*
 * Packed 4-byte header laid out like UmasScreenFileStruct: a byte named empty, a 16-bit file size
 * and a one-byte language count.
 */
using System.Runtime.InteropServices;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.UserLabelsDefinitionFile
{
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct UmasUserLabelsFileStruct
    {
        public byte empty;
        public ushort fileSize;
        public byte numberOfLanguages;
    }
}
