/*
 * Takes a snapshot of a controller's Ethernet settings as display strings when it is built, and
 * ToValues later turns that snapshot into key/value rows for the report. The constructor reads
 * EthernetConfiguration and TechnicalConfiguration from the controller directly, so both must be
 * non-null. Enum settings are shown by their localized names, null or empty address fields become
 * empty strings, and each of four protocol switches becomes a localized enabled or disabled
 * sentence. Whether the IP allocation mode is FixedAddress decides which rows ToValues emits.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
    using System.Collections.Generic;

    using Common.CommonResources.Helpers;

    using PLCObjects.DeviceEntities;
    using PLCObjects.Network;

    public class ReportEthernetData
    {
        /// <summary>
        /// Kept private because it only steers ToValues toward including the address rows.
        /// </summary>
        private bool IsFixedIp { get; set; }
        public string NetworkName { get; set; }
        public string IpAddressType { get; set; }
        public string IpAddress { get; set; }
        public string SubnetMask { get; set; }
        public string GatewayAddress { get; set; }
        public string TransferRate { get; set; }
        /// <summary>
        /// CyberSecurity1 to CyberSecurity4 hold, in that order, the localized state of the
        /// programming protocol, auto-discovery, the Modbus server and the EtherNet/IP adapter.
        /// </summary>
        public string CyberSecurity1 { get; set; }
        public string CyberSecurity2 { get; set; }
        public string CyberSecurity3 { get; set; }
        public string CyberSecurity4 { get; set; }
        public bool SupportEthIp { get; set; }
        public bool SupportEthModbusMapping { get; set; }

        public ReportEthernetData(ControllerBaseObject controllerBaseObject)
        {
            IsFixedIp = controllerBaseObject.EthernetConfiguration.IpAllocationMode == IpAllocationModes.FixedAddress;
            NetworkName = string.IsNullOrEmpty(controllerBaseObject.EthernetConfiguration.NetworkName) ? string.Empty : controllerBaseObject.EthernetConfiguration.NetworkName;
            IpAddressType = EnumLocalizationHelper.GetEnumMemberLocalization(controllerBaseObject.EthernetConfiguration.IpAllocationMode);
            IpAddress = string.IsNullOrEmpty(controllerBaseObject.EthernetConfiguration.IpAddress) ? string.Empty : controllerBaseObject.EthernetConfiguration.IpAddress;
            SubnetMask = string.IsNullOrEmpty(controllerBaseObject.EthernetConfiguration.SubnetMask) ? string.Empty : controllerBaseObject.EthernetConfiguration.SubnetMask;
            GatewayAddress = string.IsNullOrEmpty(controllerBaseObject.EthernetConfiguration.GatewayAddress) ? string.Empty : controllerBaseObject.EthernetConfiguration.GatewayAddress;
            TransferRate = EnumLocalizationHelper.GetEnumMemberLocalization(controllerBaseObject.EthernetConfiguration.TransfertRate);
            CyberSecurity1 = controllerBaseObject.EthernetConfiguration.ProgrammingProtocolEnabled ? LocalizationResources.ProgrammingProtocolEnabled : LocalizationResources.ProgrammingProtocolDisabled;
            CyberSecurity2 = controllerBaseObject.EthernetConfiguration.AutoDiscoveryProtocolEnabled ? LocalizationResources.AutoDiscoveryProtocolEnabled : LocalizationResources.AutoDiscoveryProtocolDisabled;
            CyberSecurity3 = controllerBaseObject.EthernetConfiguration.ModbusServerEnabled ? LocalizationResources.ModbusServerEnabled : LocalizationResources.ModbusServerDisabled;
            CyberSecurity4 = controllerBaseObject.EthernetConfiguration.EthernetIpAdapterEnabled ? LocalizationResources.EthernetIpProtocolEnabled : LocalizationResources.EthernetIpProtocolDisabled;
            SupportEthIp = controllerBaseObject.TechnicalConfiguration.SupportEthIp;
            SupportEthModbusMapping = controllerBaseObject.TechnicalConfiguration.SupportEthModbusMapping;
        }

        public IEnumerable<TableListData> ToValues() 
        {
            // Rows are gathered in a HashSet, so any rows that KeyValueData's equality treats as
            // equal are kept only once. HashSet also does not promise the enumeration order as
            // part of its contract.
            HashSet<TableListData> kvs = new HashSet<TableListData>();

            // With a fixed address, IP address, subnet mask and gateway rows are included, giving
            // eight rows. Otherwise those three are left out, giving five rows. Both cases then
            // get two more rows, for ten or seven in all.
            if(IsFixedIp)
            {
                kvs.UnionWith(new[]
                    {
                        new KeyValueData(LocalizationResources.NetworkName, NetworkName),
                        new KeyValueData(LocalizationResources.IPAddressType, IpAddressType),
                        new KeyValueData(LocalizationResources.IPAddress, IpAddress),
                        new KeyValueData(LocalizationResources.SubnetMask, SubnetMask),
                        new KeyValueData(LocalizationResources.GatewayAddress, GatewayAddress),
                        new KeyValueData(LocalizationResources.TransferRate, TransferRate),
                        new KeyValueData(LocalizationResources.CyberSecurity, CyberSecurity1),
                        new KeyValueData("", CyberSecurity2),
                    });
            }
            else
            {
                kvs.UnionWith(new[]
                    {
                        new KeyValueData(LocalizationResources.NetworkName, NetworkName),
                        new KeyValueData(LocalizationResources.IPAddressType, IpAddressType),
                        new KeyValueData(LocalizationResources.TransferRate, TransferRate),
                        new KeyValueData(LocalizationResources.CyberSecurity, CyberSecurity1),
                        new KeyValueData("", CyberSecurity2),
                    });
            }

            // The blank keys make the third and fourth security lines continue under the single
            // CyberSecurity label that heads the first one.
            kvs.Add(new KeyValueData("", CyberSecurity3));
            kvs.Add(new KeyValueData("", CyberSecurity4));

            return kvs;
        }
    }
}
