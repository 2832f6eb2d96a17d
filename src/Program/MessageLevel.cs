/*
 * Message severities numbered 0 to 6, Nothing below None, rising through warnings to Error.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Program
{
    public enum MessageLevel
    {
        Nothing = 0,
        None,
        Info,
        WarningFromCompiler,
        Warning,
        ErrorFromCompiler,
        Error
    }

}
