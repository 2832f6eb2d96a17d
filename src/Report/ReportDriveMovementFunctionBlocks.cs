/*
 * Report rows for the velocity-move and jog drive blocks; each adds the velocity to the inherited
 * axis text.
 */
using System.Globalization;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Drive;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    public class ReportMoveVelocityAtv : ReportDriveBase
    {
        public string Vel { get; private set; }

        internal ReportMoveVelocityAtv(McMoveVelocityAtv drive)
            : base(drive)
        {
            if (drive != null)
            {
                // Formatted with the current culture, so the decimal separator follows the user's
                // settings, e.g. "1.5" or "1,5".
                Vel = drive.Vel.Value.ToString(CultureInfo.CurrentCulture);

            }
        }
    }

    public class ReportJogAtv : ReportDriveBase
    {
        public string Vel { get; private set; }

        internal ReportJogAtv(McJogAtv drive)
            : base(drive)
        {
            if (drive != null)
            {
                Vel = drive.Vel.Value.ToString(CultureInfo.CurrentCulture);

            }
        }
    }
}
