/*
 * Attribute kinds as sequential codes 0 to 7. AttributeTypeEnum gives the same names as the bit 1
 * << code, e.g. Value is 2 here and 0x04 there.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum
{
    public enum KP_AttributeTypeEnum
    {
        Number = 0x00,
        Definition = 0x01,
        Value = 0x02,
        Unit = 0x03,
        Min = 0x04,
        Max = 0x05,
        DefaultValue = 0x06,
        Key = 0x07
    }
}
