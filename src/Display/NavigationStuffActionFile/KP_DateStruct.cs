using System.Runtime.InteropServices;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    /// <summary>
    /// Layout: address at 0–3, dateFormat at 4, timeFormat at 5, Empty at 6–7.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    internal struct KP_DateStruct
    {
        public uint dateTimeTextAddress;   //dataObject
        public byte dateFormat;   //dataObject
        public byte timeFormat;   //dataObject
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] Empty;     //to maintain a structure with 4 multiple bytes
    }
}
