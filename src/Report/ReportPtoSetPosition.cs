/*
 * Reports a set-position PTO block with Axis from the base and Position as a current-culture
 * string; Position stays null for a null block.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    /// <summary>
    /// MC_SetPosition Report.
    /// </summary>
    public class ReportPtoSetPosition : ReportPtoBase
    {
        /// <summary>
        /// The position.
        /// </summary>
        public string Position { get; private set; }

        internal ReportPtoSetPosition(McSetPositionPto pto)
            : base(pto)
        {
            if (pto != null)
            {
                Position = pto.Position.Value.ToString();
            }
        }
    }
}
