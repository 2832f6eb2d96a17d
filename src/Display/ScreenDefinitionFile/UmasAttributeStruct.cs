/*
 * Packed 8-byte record of four ushort fields, kept in declared order: type, alignment, font and
 * offset addresses.
 */
using System.Runtime.InteropServices;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile
{
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct UmasAttributeStruct
    {
        public ushort attributeTypeAddress;
        public ushort attributeAlignmentAddress;
        public ushort attributeFontAddress;
        public ushort attributeOffsetAddress;
    }
}
