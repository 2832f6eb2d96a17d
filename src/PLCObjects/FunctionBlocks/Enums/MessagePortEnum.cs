namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums
{
    /// <summary>
    /// enumeration of port parameter of FBs DiagReceive, DiagSend, DiagSendReceive
    /// </summary>
    public enum MessagePortEnum : int
    {
        /// <summary>
        /// Values are fixed by order, None 0 to Ethernet 3, and FBComLinkParameterEnums copies
        /// Serial1, Serial2 and Ethernet numerically.
        /// </summary>
        None,
        Serial1,
        Serial2,
        Ethernet
    }
}
