/*
 * Report row for a fast counter. The constructor copies the address, input, configuration state
 * and preset from a FastCounter, and shows the used and double-word flags as "X" or blank.
 */
using System.Globalization;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    public class ReportFastCounterData : TableListData
    {
        public FastCounterConfigurationEnum Configured { get; set; }

        public string Used { get; set; }

        public string Address { get; set; }

        public string Input { get; set; }

        public string Type { get; set; }

        public string UseDoubleWord { get; set; }

        public string Preset { get; set; }

        public ReportFastCounterData(FastCounter fc)
        {
            Used = fc.Used ? "X" : string.Empty;
            Address = fc.Address;
            Configured = fc.Configured;
            Input = fc.Input;
            UseDoubleWord = fc.UseDoubleWord ? "X" : string.Empty;
            // Invariant culture keeps the preset digits free of culture-specific formatting.
            Preset = fc.Preset.ToString(CultureInfo.InvariantCulture);
        }
    }
}
