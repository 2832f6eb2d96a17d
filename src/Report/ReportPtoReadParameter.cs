/*
 * Reports a read-parameter PTO block. Its parameter number goes through SearchInResources, and it
 * stays null when the block is null.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    /// <summary>
    /// MC_ReadParameter Report.
    /// </summary>
    public class ReportPtoReadParameter : ReportPtoBase
    {
        /// <summary>
        /// The parameter number.
        /// </summary>
        public string ParameterNumber { get; private set; }

        /// <summary>
        /// The base constructor runs first and sets Axis.
        /// </summary>
        internal ReportPtoReadParameter(McReadParameterPto pto)
            : base(pto)
        {
            if (pto != null)
            {
                // The parameter number goes through SearchInResources instead of a plain ToString.
                ParameterNumber = pto.ParameterNumber.Value.SearchInResources();
            }
        }
    }
}
