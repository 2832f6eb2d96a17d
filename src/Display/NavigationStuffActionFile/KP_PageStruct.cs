/*
 * Marshaled 32-byte page record: three addresses, a 2-byte password, counts, two 7-byte name
 * arrays and two flag bytes. It needs no padding.
 */
using System.Runtime.InteropServices;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    internal struct KP_PageStruct
    {
        public uint actionsAddress;
        public uint zonesAddress;
        public uint helpTextAddress;

        public ushort password;
        public byte numberOfActions;
        public byte numberOfZones;
        /// <summary>
        /// name and umasName must each hold exactly seven bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] name;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] umasName;
        public byte flags;
        public byte templateId;
    }

}
