/*
 * Program languages explicitly numbered 0 to 3, IL being the default.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou
{
    public enum LanguageType
    {
        IL = 0,
        Ladder = 1,
        Grafcet = 2,
        StructuredText = 3
    }
}
