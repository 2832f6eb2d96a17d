/*
 * Lists grafcet node kinds; InitStep is zero and each later member counts up by one.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Program
{
    /// <summary>
    /// grafcet node enum
    /// </summary>
    public enum GrafcetNodeType
    {
        InitStep = 0,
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
