/*
 * Marshaled 8-byte action record: a 4-byte address, then one-byte event and action type codes.
 * Empty must hold exactly two padding bytes.
 */
using System.Runtime.InteropServices;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct KP_ActionStruct
    {
        public uint actionAddress;
        public byte eventId;
        public byte actiontype;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] Empty;
    }
}
