/*
 * Marshaled 8-byte alarm record made of two 4-byte addresses, one for the alarm bit and one for
 * its message.
 */
using System.Runtime.InteropServices;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    internal struct KP_AlarmStruct
    {
        public uint alarmBitAddress;
        public uint alarmMessageAddress;
    }
}
