using System;
using System.Runtime.InteropServices;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{

    /// <summary>
    /// The first 74 bytes match KP_ApplicationStruct. From byte 74 on, multilingualSupport and the
    /// user label and font blocks replace the 3-byte empty.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    internal struct KP_ApplicationStructFL7
    {
        public uint actionsAddress;      // Absolute address of the overchart image array
        // (KP_PageStruct)

        public uint pagesAddress;     // Absolute address of the dictionary array
        // (KP_PageStruct)

        public uint monitoringZoneAddress;    // Absolute address of the reference zone for
        // monitoring the global variables (KP_ZoneStruct)

        public uint alarmZoneAddress;    // Absolute address of the reference zone for alarm
        // (KP_ZoneStruct)

        public uint alarmHistoryAddress;    // Absolute address of the reference zone for the
        // alarm journal (KP_ZoneStruct)

        public uint alarmListAddress;    // Absolute address of array with alarm list (up to
        // 32 alarm words)

        public uint screenDefinitionSize;/// @brief The size of the file in bytes.

        /// <summary>
        /// Each hash here is 32 bytes, the length of one SHA-256 digest.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] screenDefinitionHash;/// @brief The file SHA-256 original hash content.
        public uint screenDefinitionFileAddress;/// @brief The address of the screen definition file
        // in device.

        public ushort numberOfPages;      // Number of pages in the application
        public byte dateFormat;     // Not implemented
        public byte timeFormat;     // Not implemented
        public byte numberOfActions;  // Number of actions in the application
        public byte numberOfAlarms;    // Number of alarms in the application
        public ushort passsword;    // Not implemented
        public byte isSetupAppProtected;     // Not implemented
        public byte homePageIndex;      // Index of the HomePage
        public byte multilingualSupport;   // Not implemented
        /// <summary>
        /// This byte brings the header to 76, so userLabelsDefinitionSize starts 4-aligned with no
        /// implicit padding.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public byte[] empty; //structure alignment on multiple of 4
        /// <summary>
        /// User-label block layout: size at 76–79, hash at 80–111, address at 112–115.
        /// </summary>
        public uint userLabelsDefinitionSize;/// The size in bytes of the user labels
        // translation files.

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] userLabelsDefinitionHash;/// The file SHA-256 original hash content.
        public uint userLabelsDefinitionFileAddress;/// The address of the user labels translation
        // file in device.

        public uint userFontsDefinitionSize;/// The size in bytes of the user fonts language
        // support files.

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] userFontsDefinitionHash;/// The file SHA-256 original hash content.
        /// <summary>
        /// User-font block layout: size at 116–119, hash at 120–151, address at 152–155. The struct
        /// ends at 156, a multiple of 4, so no tail padding is added.
        /// </summary>
        public uint userFontsDefinitionFileAddress;/// The address of the user fonts language
        // support file in device.
    }
}
