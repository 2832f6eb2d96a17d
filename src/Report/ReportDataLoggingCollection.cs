/*
 * Wraps each data logging block in a ReportDataLogging row, with no allocation summary; a null
 * array gives an empty table that ToValues can still filter by use.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.DataLogging;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    public class ReportDataLoggingCollection : ReportBasePlcObjectCollection
    {
        public ReportDataLoggingCollection(bool usedOnly, DataLoggingBlock[] collection) : base(usedOnly)
        {
            if (collection != null)
            {
                foreach (DataLoggingBlock entity in collection)
                {
                    Collection.Add(new ReportDataLogging(entity));
                }
            }
        }
    }
}
