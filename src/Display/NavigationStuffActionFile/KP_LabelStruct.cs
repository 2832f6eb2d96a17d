/*
 * Marshaled label record: a fixed mnemonics array, which must hold exactly four bytes when
 * marshaled.
 */
using System.Runtime.InteropServices;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    internal struct KP_LabelStruct
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] mnemonics;
    }
}
