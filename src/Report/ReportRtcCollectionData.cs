/*
 * Wraps each RtcFunctionBlock in a ReportFbRtc row for the report table; it keeps no allocation
 * summary, and a null array leaves the table empty.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    public class ReportRtcCollectionData : ReportBasePlcObjectCollection
    {
        public ReportRtcCollectionData(bool usedOnly, RtcFunctionBlock[] collection)

            : base(usedOnly)
        {
            if (collection != null)
            {
                foreach (RtcFunctionBlock entity in collection)
                {
                    Collection.Add(new ReportFbRtc(entity));
                }
            }
        }
    }
}
