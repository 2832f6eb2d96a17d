/*
 * One-byte record, packed with no padding, holding an alignment code as a raw byte; its marshalled
 * size is 1.
 */
using System.Runtime.InteropServices;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile
{
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct UmasAttributeAlignmentStruct
    {
        public byte attributeAlignment;
    }
}
