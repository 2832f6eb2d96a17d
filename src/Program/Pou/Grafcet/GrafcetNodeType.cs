/*
 * Grafcet node kinds with implicit values; InitStep is 0 and default, while None is 4.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet
{
    public enum GrafcetNodeType
    {
        InitStep,
        Step,
        Transition,
        And,
        None,
        Pre,
        Or,
        Goto,
        From
    }
}
