/*
 * Memory-space selector with explicit codes 0 to 2; Application is the default zero value.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum
{
    public enum MemorySpace
    {
        Application         = 0x00,
        Memory              = 0x01,
        Configuration        = 0x02
    }
}
