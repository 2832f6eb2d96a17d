/*
 * Value display formats with implicit values 0 to 7, Decimal being the default.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Program
{
    public enum ValueRepresentationTypeEnum
    {
        Decimal,
        Binary,
        Hexadecimal,
        Ascii,
        Float,
        BoolString,
        BoolNumeric,
        Enumeration
    }
}
