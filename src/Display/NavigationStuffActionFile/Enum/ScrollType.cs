/*
 * Scroll codes 0 to 9: NO_SCROLL is 0 and STANDARD_SCROLL is 1, and the remaining members take 2
 * to 9 in declaration order.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum
{
    public enum ScrollType
    {
        NO_SCROLL = 0x00,
        STANDARD_SCROLL = 0x01,
        HEADER = 0x02,
        FOOTER = 0x03,
        SWITCH_BOX = 0x04,
        CONTENT1 = 0x05,
        CONTENT2 = 0x06,
        CONTENT3 = 0x07,
        CONTENT4 = 0x08,
        BARGRAPH_VUMETER = 0x09
    }
}
