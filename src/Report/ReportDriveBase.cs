/*
 * Base report row for drive function blocks, showing the axis as "%DRV" plus the axis enum's
 * integer value, e.g. value 2 gives "%DRV2".
 */
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Drive;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    public class ReportDriveBase : ReportBasePlcObject
    {
        public string Axis { get; protected set; }

        internal ReportDriveBase(DriveFunctionBlockBase drive) : base(drive)
        {
            if (drive != null)
            {
                Axis = string.Format("%DRV{0}", (int)drive.Axis.Value); 
            }
        }
    }
}
