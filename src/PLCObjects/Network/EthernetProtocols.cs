/*
 * Two Ethernet frame formats, explicitly numbered 0 for IEEE 802.3 and 1 for Ethernet II.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network
{
    public enum EthernetProtocols
    {
        ProtocolIeee8023 = 0,
        ProtocolEthernet2 = 1
    }
}
