/*
 * Marshaled 4-byte signed word value, holding -2147483648 to 2147483647.
 */
using System;
using System.Runtime.InteropServices;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    internal struct KP_WordStruct
    {
        public Int32 value;
    }
}
