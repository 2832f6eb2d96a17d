/*
 * Marshaled 8-byte navigation action: a parameter array address, a 2-byte page id, then history
 * type and parameter count bytes.
 */
using System.Runtime.InteropServices;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct KP_NavigationStruct
    {
        public uint parametersAddress;
        public ushort pageId;
        public byte historytype;
        public byte nbParameters;
    }
}
