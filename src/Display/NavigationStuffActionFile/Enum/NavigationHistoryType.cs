/*
 * History actions coded 0 to 3; CleanHistory is zero, so it is the default value.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum
{
    public enum NavigationHistoryType
    {
        CleanHistory = 0x00,
        SaveState = 0x01,
        NoSaveState = 0x02,
        RestoreState = 0x03
    }
}
