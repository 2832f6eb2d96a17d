/*
 * Display mode codes 0 to 6, with NA = 0 as the default. The values are explicit, so reordering
 * the members keeps their codes.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile.Enum
{
    public enum DisplayModeType
    {
        NA = 0x00,
        Standard = 0x01,
        AssociatedForSelected = 0x02,
        AssociatedForAllAndSelectedForReceived = 0x03,
        AssociatedOnly = 0x04,
        ReverseVideoForAll = 0x05,
        TabForAll = 0x06
    }
}
