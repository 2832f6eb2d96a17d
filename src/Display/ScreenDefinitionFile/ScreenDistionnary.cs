/*
 * Maps screen names to ScreenSummary values, written to XML as Screen entries with ScreenName and
 * Value elements.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile
{
    public class ScreenDistionnary : SerializableDictionary<string, ScreenSummary>
    {
        public ScreenDistionnary()
            : base("Screen", "ScreenName", "Value")
        {
        }
    }
}
