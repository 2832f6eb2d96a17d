/*
 * Marshaled 20-byte graph record made only of five 4-byte addresses: min, max, definition, value
 * and unit.
 */
using System.Runtime.InteropServices;


namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    internal struct KP_GraphStruct
    {
        public uint minAddress;
        public uint maxAddress;
        public uint definitionAddress;
        public uint valueAddress;
        public uint unitAddress;
    }
}
