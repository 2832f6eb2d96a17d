using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    /// <summary>
    /// The MC_MoveAbsolute report.
    /// </summary>
    public class ReportPtoMoveAbsolute : ReportPtoBase
    {
        /// <summary>
        /// The position.
        /// </summary>
        public string Position { get; private set; }

        /// <summary>
        /// The velocity.
        /// </summary>
        public string Velocity { get; private set; }

        /// <summary>
        /// The acceleration.
        /// </summary>
        public string Acceleration { get; private set; }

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
        /// A null block leaves every field null. The numbers use the current culture, so decimal
        /// separators may differ from those in motion task rows.
        /// </summary>
        internal ReportPtoMoveAbsolute(McMoveAbsolutePto pto)
            : base(pto)
        {
            if (pto != null)
            {
                Position = pto.Position.Value.ToString();
                Velocity = pto.Velocity.Value.ToString();
                Acceleration = pto.Acceleration.Value.ToString();
                Deceleration = pto.Deceleration.Value.ToString();
                JerkRatio = pto.JerkRatio.Value.ToString();
                // Buffer mode is shown as resource text.
                BufferMode=pto.BufferMode.Value.SearchInResources();
            }
        }
    }
}
