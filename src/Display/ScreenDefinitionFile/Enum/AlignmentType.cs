/*
 * Alignment codes with explicit values 0 to 3; Left = 0 is the default.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile.Enum
{
    public enum AlignmentType
    {
        Left                    = 0x00,
        Center                  = 0x01,
        Right                   = 0x02,
        LeftTruncateLeft        = 0x03
    }
}
