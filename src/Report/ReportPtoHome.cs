using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    /// <summary>
    /// The MC_Home report class.
    /// </summary>
    public class ReportPtoHome : ReportPtoBase
    {
        /// <summary>
        /// The home mode.
        /// </summary>
        public string Mode { get; private set; }

        /// <summary>
        /// The position.
        /// </summary>
        public string Position { get; private set; }

        /// <summary>
        /// The direction.
        /// </summary>
        public string Direction { get; private set; }

        /// <summary>
        /// The high velocity.
        /// </summary>
        public string HighVelocity { get; private set; }

        /// <summary>
        /// The low velocity value.
        /// </summary>
        public string LowVelocity { get; private set; }

        /// <summary>
        /// The acceleration value.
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
        /// The Offset.
        /// </summary>
        public string Offset { get; private set; }

        /// <summary>
        /// Homing report. Mode and direction are resolved as resource text; positions, velocities,
        /// ramps and offset are printed with the current culture. A null block leaves everything
        /// null.
        /// </summary>
        internal ReportPtoHome(McHomePto pto)
            : base(pto)
        {
            if (pto != null)
            {
                Mode=pto.Mode.Value.SearchInResources();
                Position=pto.Position.Value.ToString();
                // Direction is copied as text only; unlike motion task rows, it does not change
                // the sign of any velocity.
                Direction=pto.Direction.Value.SearchInResources();
                HighVelocity=pto.HighVelocity.Value.ToString();
                LowVelocity = pto.LowVelocity.Value.ToString();
                Acceleration = pto.Acceleration.Value.ToString();
                Deceleration = pto.Deceleration.Value.ToString();
                JerkRatio = pto.JerkRatio.Value.ToString();
                Offset=pto.Offset.Value.ToString();
            }
        }
    }
}
