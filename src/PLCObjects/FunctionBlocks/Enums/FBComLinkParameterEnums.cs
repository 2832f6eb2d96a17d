/*
 * Communication links for function blocks, each valued from MessagePortEnum so that a cast between
 * the two enums keeps the port: SerialLine1 is 1, SerialLine2 is 2 and EthernetLink is 3.
 */
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums
{
    #region FBComLink
    /// <summary>
    /// No member takes 0, the value of MessagePortEnum.None.
    /// </summary>
    public enum FBComLinkParameterEnums
    {
        /// <summary>
        /// Serial Line 1
        /// </summary>
        [StringEnumValue("FBComLinkSerialLine1")]
        SerialLine1 = (int)MessagePortEnum.Serial1,
        /// <summary>
        /// Serial Line 2
        /// </summary>
        [StringEnumValue("FBComLinkSerialLine2")]
        SerialLine2 = (int)MessagePortEnum.Serial2,
        /// <summary>
        /// Ethernet Link
        /// </summary>
        [StringEnumValue("FBComLinkEthernetLink")]
        EthernetLink = (int)MessagePortEnum.Ethernet,
    }
    #endregion
}
