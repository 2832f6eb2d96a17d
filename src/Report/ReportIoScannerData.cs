/*
 * Report row for an I/O scanner entry, built from a register, digital or register-status object.
 * Each constructor copies the address, symbol and comment, and shows the used flag as "X" or
 * blank.
 */
using System.Globalization;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    public class ReportIoScannerData : TableListData
    {
        public string IsUsed { get; private set; }

        public string Address { get; private set; }

        public string Symbol { get; private set; }

        public string Channel { get; private set; }

        public string FallbackValue { get; private set; }

        public string Comment { get; private set; }

        public ReportIoScannerData(RegisterIoScanner input)
        {
            IsUsed        = input.Used ? "X" : string.Empty;
            Address       = input.Address;
            Symbol        = input.Symbol;
            Comment       = input.Comment;
            Channel       = input.Channel;
            // Invariant culture keeps the fallback digits free of culture formatting.
            FallbackValue = input.FallbackValue.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Same mapping as the register constructor, applied to digital entries.
        /// </summary>
        public ReportIoScannerData(DigitalIoScanner input)
        {
            IsUsed        = input.Used ? "X" : string.Empty;
            Address       = input.Address;
            Symbol        = input.Symbol;
            Comment       = input.Comment;
            Channel       = input.Channel;
            FallbackValue = input.FallbackValue.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Status entries have no channel or fallback value, so both cells are blank rather than
        /// null.
        /// </summary>
        public ReportIoScannerData(RegisterIoScannerStatus status)
        {
            IsUsed        = status.Used ? "X" : string.Empty;
            Address       = status.Address;
            Symbol        = status.Symbol;
            Comment       = status.Comment;
            Channel       = string.Empty;
            FallbackValue = string.Empty;
        }
    }
}
