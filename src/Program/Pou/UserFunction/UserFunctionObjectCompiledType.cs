/*
 * Compiled data types for user function objects, numbered Word 0, Double 1, Float 2.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction
{
    public enum UserFunctionObjectCompiledType
    {
        Word = 0,
        Double = 1,
        Float = 2
    }
}
