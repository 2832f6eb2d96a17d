using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    /// <summary>
    /// The MC_MoveVelocity report.
    /// </summary>
    public class ReportPtoMoveVelocity:ReportPtoBase
    {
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
        /// The direction.
        /// </summary>
        public string Direction { get; private set; }

        /// <summary>
        /// The buffer mode.
        /// </summary>
        public string BufferMode { get; private set; }

        /// <summary>
        /// A null block leaves every field null. The numbers use the current culture, unlike the
        /// invariant formatting used in motion task rows.
        /// </summary>
        internal ReportPtoMoveVelocity(McMoveVelocityPto pto)
            : base(pto)
        {
            if (pto != null)
            {
                Velocity = pto.Velocity.Value.ToString();
                Acceleration = pto.Acceleration.Value.ToString();
                Deceleration = pto.Deceleration.Value.ToString();
                JerkRatio = pto.JerkRatio.Value.ToString();
                // Direction and buffer mode are shown as resource text rather than raw enum names.
                Direction=pto.Direction.Value.SearchInResources();
                BufferMode=pto.BufferMode.Value.SearchInResources();
            }
        }
    }
}
