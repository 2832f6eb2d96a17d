/*
 * Reports a motion-task PTO block with its table, converted through SearchInResources, and its
 * start and end steps. All three values stay null when the block is null.
 */
using System.Globalization;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    /// <summary>
    /// The MC_MotionTaskPto report.
    /// </summary>
    public class ReportPtoMotionTaskPto : ReportPtoBase
    {
        /// <summary>
        /// The table.
        /// </summary>
        public string Table { get; private set; }

        /// <summary>
        /// The start step.
        /// </summary>
        public string StartStep { get; private set; }

        /// <summary>
        /// The end step.
        /// </summary>
        public string EndStep { get; private set; }

        internal ReportPtoMotionTaskPto(McMotionTaskPto pto)
            : base(pto)
        {
            if (pto != null)
            {
                Table=pto.Table.Value.SearchInResources();
                // The step numbers use the invariant culture, unlike the current-culture ToString
                // calls in most sibling PTO reports.
                StartStep = pto.StartStep.Value.ToString(CultureInfo.InvariantCulture);
                EndStep = pto.EndStep.Value.ToString(CultureInfo.InvariantCulture);
            }
        }
    }
}
