/*
 * Reports a touch-probe PTO block's first and last positions as current-culture strings, after the
 * base fills Axis. With a null block, both positions stay null.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    /// <summary>
    /// The MC_TouchProbe report.
    /// </summary>
    public class ReportPtoTouchProbe : ReportPtoBase
    {
        /// <summary>
        /// The last position.
        /// </summary>
        public string LastPosition { get; private set; }

        /// <summary>
        /// The first position.
        /// </summary>
        public string FirstPosition { get; private set; }

        internal ReportPtoTouchProbe(McTouchProbePto pto)
            : base(pto)
        {
            if (pto != null)
            {
                // The two values are written as they stand; nothing here checks that FirstPosition
                // comes before LastPosition.
                FirstPosition = pto.FirstPosition.Value.ToString();
                LastPosition = pto.LastPosition.Value.ToString();
            }
        }
    }
}
