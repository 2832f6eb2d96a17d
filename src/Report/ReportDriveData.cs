/*
 * Report row for a drive, adding nothing to what ReportBasePlcObject takes from it.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Drive;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    public class ReportDriveData : ReportBasePlcObject
    {
        public ReportDriveData(Drive d) : base(d) { }
    }
}
