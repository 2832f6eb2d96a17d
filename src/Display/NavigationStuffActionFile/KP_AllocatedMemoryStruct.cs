/*
 * Same 4-byte layout as KP_AllocatedConfStruct: a raw Buffer that must hold exactly four bytes
 * when marshaled.
 */
using System;
using System.Runtime.InteropServices;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    internal struct KP_AllocatedMemoryStruct
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] Buffer;
    }
}
