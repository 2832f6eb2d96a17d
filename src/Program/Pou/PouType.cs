/*
 * POU kinds explicitly numbered 0 to 5, with IlLadder as the default.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou
{
    public enum PouType
    {
        IlLadder = 0,
        Grafcet = 1,
        Step = 2,
        Transition = 3,
        UserFunction = 4,
        UserFunctionBlock = 5
    }
}
