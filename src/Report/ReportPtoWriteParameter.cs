/*
 * Reports a write-parameter PTO block. The parameter number goes through SearchInResources and the
 * value through ToString, and both stay null when the block is null.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    /// <summary>
    /// MC_WriteParameter Report.
    /// </summary>
    public class ReportPtoWriteParameter: ReportPtoBase
    {
        /// <summary>
        /// The parameter value.
        /// </summary>
        public string ParameterValue { get; private set; }

        /// <summary>
        /// The parameter number.
        /// </summary>
        public string ParameterNumber { get; private set; }

        internal ReportPtoWriteParameter(McWriteParameterPto pto)
            : base(pto)
        {
            if (pto != null)
            {
                // The number and the value are formatted differently: the number goes through
                // SearchInResources, while the value uses a plain current-culture ToString.
                ParameterNumber = pto.ParameterNumber.Value.SearchInResources();
                ParameterValue = pto.ParameterValue.Value.ToString();
            }
        }
    }
}
