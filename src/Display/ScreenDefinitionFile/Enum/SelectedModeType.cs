/*
 * Selection highlight codes 0 to 4, with NA = 0 as the default. FramAndReverseVideo (3) equals
 * SimpleFrame | ReverseVideo numerically, although the enum is not declared as flags.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile.Enum
{
    public enum SelectedModeType
    {
        NA                                = 0x00,
        ReverseVideo                      = 0x01,
        SimpleFrame                       = 0x02,
        FramAndReverseVideo               = 0x03,
        Tab                               = 0x04
    }
}
