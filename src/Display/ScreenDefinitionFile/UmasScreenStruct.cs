/*
 * Packed 2-byte record holding one 16-bit configuration address.
 */
using System.Runtime.InteropServices;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile
{
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct UmasScreenStruct
    {
        public ushort configurationAddress;
    }
}
