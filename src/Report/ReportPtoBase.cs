/*
 * Base for the PTO function-block reports; it fills Axis through SearchInResources and leaves it
 * null when no block is given.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    /// <summary>
    /// Base for all ReportPtoxxx classes.
    /// </summary>
    public class ReportPtoBase : ReportBasePlcObject
    {
        /// <summary>
        /// The axis
        /// </summary>
        public string Axis { get; protected set; }

        internal ReportPtoBase(PtoFunctionBlockBase pto)
            : base(pto)
        {
            // Derived constructors repeat this guard, so a null block gives a report with all of
            // its values null.
            if (pto != null)
            {
                Axis=pto.Axis.Value.SearchInResources();
            }
        }
    }
}
