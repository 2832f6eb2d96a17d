/*
 * Marshaled application header: seven 4-byte addresses or sizes, a 32-byte hash, another address,
 * then counts, format bytes, a password word, a home page index and a 3-byte padding tail.
 */
using System.Runtime.InteropServices;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    internal struct KP_ApplicationStruct
    {
        public uint actionsAddress;
        public uint pagesAddress;
        public uint monitoringZoneAddress;
        public uint alarmZoneAddress;
        public uint alarmHistoryAddress;
        public uint alarmListAddress;
        public uint screenDefinitionSize;
        /// <summary>
        /// Must hold exactly 32 bytes; the hash occupies offsets 28 to 59.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] screenDefinitionHash;
        public uint screenDefinitionFileAddress;

        public ushort numberOfPages;
        public byte dateFormat;
        public byte timeFormat;
        public byte numberOfActions;
        public byte numberOfAlarms;

        public ushort passsword;
        public byte isSetupAppProtected;
        public byte homePageIndex;
        /// <summary>
        /// With Pack = 4 the fields end at offset 77, so the marshaled size rounds up to 80.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] empty;
    }
}
