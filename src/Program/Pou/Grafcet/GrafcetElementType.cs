/*
 * Grafcet element kinds; Cell is -1, so None is 0 and default, Step 1, up to OrFork 6.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet
{
    public enum GrafcetElementType
    {
        Cell = -1,
        None,
        Step,
        Transition,
        AndJunction,
        AndFork,
        OrJunction,
        OrFork
    }
}
