/*
 * Widget kinds with explicit codes 0 to 14, starting at NA = 0. Because the values are written
 * out, a new kind needs its own number, and 15 is the next unused one.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile.Enum
{
    public enum WidgetType
    {
        NA = 0,
        Bargraph = 1,
        DoubleBargraph = 2,
        Scope = 3,
        Table = 4,
        Histogram = 5,
        VuMeter = 6,
        LoggedCurve = 7,
        Curves = 8,
        QrCode = 9,
        Message = 10,
        HelpMessage = 11,
        Transfert = 12,
        BitField = 13,
        LangSelect = 14
    }
}
