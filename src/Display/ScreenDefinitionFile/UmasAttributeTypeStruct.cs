/*
 * Packed 2-byte record holding one 16-bit attribute type value.
 */
using System.Runtime.InteropServices;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile
{
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct UmasAttributeTypeStruct
    {
        public ushort attributeType;
    }
}
