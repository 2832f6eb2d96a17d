/*
 * Marshaled 8-byte data object reference with two trailing pad bytes. KP_ObjectStruct embeds two
 * of these.
 */
using System.Runtime.InteropServices;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    internal struct KP_DataObjectStruct
    {
        public uint dataObjectAddress;

        public byte objectType;
        public byte allocatedZone;
    }
}
