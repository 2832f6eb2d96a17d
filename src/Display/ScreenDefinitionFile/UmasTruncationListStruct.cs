/*
 * Packed 28-byte record of four UmasTruncationStruct entries of 7 bytes each. They are ordered
 * small, medium1, medium2 and big, the same order as FontSize codes 0 to 3.
 */
using System.Runtime.InteropServices;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile
{
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct UmasTruncationListStruct
    {
        public UmasTruncationStruct smallFontTrunctationInfo;
        public UmasTruncationStruct medium1FontTrunctationInfo;
        public UmasTruncationStruct medium2FontTrunctationInfo;
        public UmasTruncationStruct bigFontTrunctationInfo;
    }
}
