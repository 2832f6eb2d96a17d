/*
 * IP address assignment modes with implicit values 0 to 2, ByDhcp being the default.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network
{
    public enum IpAllocationModes
    {
        ByDhcp,
        ByBootp,
        FixedAddress
    }
}
