using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    /// <summary>
    /// The MC_Halt report.
    /// </summary>
    public class ReportPtoHalt : ReportPtoBase
    {
        /// <summary>
        /// The deceleration.
        /// </summary>
        public string Deceleration { get; private set; }

        /// <summary>
        /// The jerk ratio.
        /// </summary>
        public string JerkRatio { get; private set; }

        /// <summary>
        /// The buffer mode.
        /// </summary>
        public string BufferMode { get; private set; }

        /// <summary>
        /// A null block leaves all fields null. Buffer mode is resolved as resource text.
        /// </summary>
        internal ReportPtoHalt(McHaltPto pto)
            : base(pto)
        {
            if (pto != null)
            {
                Deceleration = pto.Deceleration.Value.ToString();
                JerkRatio = pto.JerkRatio.Value.ToString();
                BufferMode=pto.BufferMode.Value.SearchInResources();
            }
        }
    }
}
