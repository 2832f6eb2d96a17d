/*
 * Orientation code: Horizontal = 0, the default, or Vertical = 1.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile.Enum
{
    public enum Orientation
    {
        Horizontal                  = 0x00,
        Vertical                    = 0x01
    }
}
