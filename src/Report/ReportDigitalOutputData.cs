/*
 * Flattens one discrete output into report strings, with its usages shown one per line.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    using System;

    using PLCObjects.IOObjects;

    public class ReportDigitalOutputData: TableListData
    {
        public String IsUsed { get; private set; }
        public String Address { get; private set; }
        public String UsedBy { get; private set; }
        public String Status { get; private set; }
        public String FallbackValue { get; private set; }

        public ReportDigitalOutputData(DiscretOutput output)
        {
            IsUsed = output.Used ? "X" : string.Empty;
            Address = output.Address;
            UsedBy = string.Empty;
            // Separators go only between entries, so usages "A" and "B" give "A", a newline, then
            // "B"; an empty Usages list leaves UsedBy empty.
            for(var i = 0; i < output.Usages.Count; i++)
            {
                UsedBy += output.Usages[i];

                if (i != output.Usages.Count - 1)
                {
                    UsedBy += Environment.NewLine;
                }
            }

            Status = output.Status ? "X" : string.Empty;
            // The fallback is shown as "1" or "0", unlike the other flags, which use "X" or blank.
            FallbackValue = output.FallbackValue ? "1" : "0";
        }
    }
}
