/*
 * Marshaled data object reference: a 4-byte address and two type bytes. Pack = 4 pads these to 8
 * bytes.
 */
using System.Runtime.InteropServices;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    internal struct KP_DataObjectConfStruct
    {
        public uint dataObjectAddress;

        public byte objectType;
        public byte allocatedZone;
    }
}
