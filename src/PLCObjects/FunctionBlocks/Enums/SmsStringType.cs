namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums
{
    /// <summary>
    /// enumaration for what SMS string type to return
    /// </summary>
    public enum SmsStringType
    {
        /// <summary>
        /// Message is 0 and therefore the default.
        /// </summary>
        Message,
        Command,        
        PhoneNumber
    }
}
