/*
 * Reports a stop PTO block's deceleration and jerk ratio as current-culture strings, after the
 * base sets Axis. Both stay null when the block is null.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    /// <summary>
    /// MC_Stop Report.
    /// </summary>
    public class ReportPtoStop : ReportPtoBase
    {
        /// <summary>
        /// The deceleration.
        /// </summary>
        public string Deceleration { get; private set; }

        /// <summary>
        /// The jerk ratio.
        /// </summary>
        public string JerkRatio { get; private set; }

        internal ReportPtoStop(McStopPto pto)
            : base(pto)
        {
            if (pto != null)
            {
                // Only these two values are reported; a stop has no velocity or buffer mode here.
                Deceleration=pto.Deceleration.Value.ToString();
                JerkRatio=pto.JerkRatio.Value.ToString();
            }
        }
    }
}
