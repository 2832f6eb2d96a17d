/*
 * User function object roles with implicit values 0 to 2, ReturnValue being the default.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction
{
    public enum UserFunctionObjectType
    {
        ReturnValue,
        Parameter,
        Variable
    }
}
