using System.Runtime.InteropServices;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    /// <summary>
    /// 4 bytes: index in byte 0, then 3 padding bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    internal struct KP_PageParameterStruct
    {
        public byte index;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] empty;
    }
}
