/*
 * Converts a Modbus TCP configuration into report data: the unit id and the holding and input
 * register values as strings for one key/value table, and its devices wrapped as
 * ReportModbusRemoteServerData for a separate table. ToValues and RemoteServersValues supply those
 * two tables.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    using System.Collections.Generic;
    using System.Linq;

    using PLCObjects.Network;

    using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;

    public class ReportModbusTcpSlaveData : TableListData
    {
        public string UnitId { get; set; }
        public string HoldingRegister { get; set; }
        public string InputRegister { get; set; }
        public HashSet<ReportModbusRemoteServerData> RemoteServers { get; set; }

        public ReportModbusTcpSlaveData(ModbusEntity modbus)
        {
            // A null unit id becomes an empty string; the register values are converted with
            // ToString and have no null handling here.
            this.UnitId = modbus.UnitId == null ? string.Empty : modbus.UnitId.ToString();
            this.HoldingRegister = modbus.HoldingRegister.ToString();
            this.InputRegister = modbus.InputRegister.ToString();
            // Every device is wrapped and added to a HashSet, so devices whose wrappers are equal
            // under ReportModbusRemoteServerData's equality appear once.
            this.RemoteServers = new HashSet<ReportModbusRemoteServerData>();
            foreach (RemoteServer remoteServer in modbus.Devices)
            {
                this.RemoteServers.Add(new ReportModbusRemoteServerData(remoteServer));
            }
        }

        /// <summary>
        /// Three rows in fixed order: unit id, holding registers, input registers. The remote
        /// servers are not included here and come from RemoteServersValues instead.
        /// </summary>
        public IEnumerable<TableListData> ToValues()
        {
            return new[]
                       {
                           new KeyValueData(LocalizationResources.UnitId, this.UnitId),
                           new KeyValueData(LocalizationResources.HoldingRegisters, this.HoldingRegister),
                           new KeyValueData(LocalizationResources.InputRegisters, this.InputRegister),
                       };
        }

        /// <summary>
        /// Copies the set into an array, so later changes to RemoteServers do not affect the
        /// returned rows; their order follows the HashSet's enumeration.
        /// </summary>
        public IEnumerable<TableListData> RemoteServersValues()
        {
            return this.RemoteServers.ToArray();
        }
    }
}
