/*
 * Report row for a network object, copying the address, symbol and comment and showing the used
 * flag as "X" or blank.
 */
using System.Globalization;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    public class ReportNetworkData : TableListData
    {
        public string IsUsed { get; private set; }

        public string Address { get; private set; }

        public string Symbol { get; private set; }

        public string FallbackValue { get; private set; }

        public string Comment { get; private set; }

        public ReportNetworkData(NetworkObject input)
        {
            IsUsed        = input.Used ? "X" : string.Empty;
            Address       = input.Address;
            Symbol        = input.Symbol;
            // The fallback value uses invariant culture so its text does not depend on machine
            // settings.
            FallbackValue = input.FallbackValue.ToString(CultureInfo.InvariantCulture);
            Comment       = input.Comment;
        }
    }
}
