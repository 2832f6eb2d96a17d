/*
 * Packed 7-byte record of per-attribute maximum sizes, one byte each, capped at 255. They follow
 * the order of the first seven AttributeTypeEnum kinds: number, definition, value, unit, min, max,
 * default.
 */
using System.Runtime.InteropServices;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile
{
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct UmasTruncationStruct
    {
        public byte numberAttributeMaxSize;
        public byte definitionAttributeMaxSize;
        public byte valueAttributeMaxSize;
        public byte unitAttributeMaxSize;
        public byte minAttributeMaxSize;
        public byte maxAttributeMaxSize;
        public byte defaultAttributeMaxSize;
    }
}
