/*
 * Builds the PID table, dropping unused PIDs at construction when usedOnly is set, and exposes the
 * kept ones as typed ReportPidData objects.
 */
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    public class ReportPidsCollectionData : ReportBasePlcObjectCollection
    {
        public ReportPidsCollectionData(bool usedOnly, Pid[] collection)
            : base(usedOnly)
        {
            if (collection != null)
            {
                // Filters on the source block's Used flag before any row exists, whereas ToValues
                // filters the rows later.
                foreach (Pid entity in collection.Where(c => !usedOnly || c.Used))
                {
                    Collection.Add(new ReportPidData(entity));
                }
            }
        }

        public IEnumerable<ReportPidData> PIDs { get { return Collection.Cast<ReportPidData>().ToArray(); } }
    }
}
