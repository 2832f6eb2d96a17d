/*
 * Background object codes; each name gives its decimal value, e.g. Type66 is 0x42.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile.Enum
{
    public enum BackgroundObjectType
    {
        Type0 = 0x00,
        Type66 = 0x42,
        Type76 = 0x4C,
        Type159 = 0x9F
    }
}
