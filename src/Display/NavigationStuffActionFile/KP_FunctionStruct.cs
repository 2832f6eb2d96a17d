/*
 * Marshaled 8-byte function action: a parameter array address, a 2-byte function id, a parameter
 * count and one padding byte.
 */
using System.Runtime.InteropServices;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    /// <summary>
    /// KP_FunctionStruct
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct KP_FunctionStruct
    {
        public uint parametersAddress;
        public ushort functionId;
        public byte nbParameters;
        /// <summary>
        /// Empty must hold exactly one element.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public byte[] Empty;
    }
}
