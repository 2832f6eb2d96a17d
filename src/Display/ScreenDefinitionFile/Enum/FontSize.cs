/*
 * Font sizes coded 0 to 3, from Small = 0 to Big = 3.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile.Enum
{
    public enum FontSize
    {
        Small       = 0x00,
        Medium1     = 0x01,
        Medium2     = 0x02,
        Big         = 0x03
    }
}
