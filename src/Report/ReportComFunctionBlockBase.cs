/*
 * Shared report view of communication function blocks: it copies the block's link, remote device
 * ID and timeout as display strings, localizing the link through SearchInResources.
 */
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    public abstract class ReportComFunctionBlockBase: ReportBasePlcObject
    {
        public string Link { get; private set; }
        public string RemoteDeviceId { get; private set; }
        public string Timeout { get; private set; }

        internal ReportComFunctionBlockBase(ComFunctionBlockBase com)
            : base(com)
        {
            // With a null block the base object is still built, and these three properties stay
            // null.
            if (com != null)
            {
                Link = com.Link.Value.SearchInResources();
                RemoteDeviceId = com.RemoteDeviceId.Value.ToString();
                Timeout = com.Timeout.Value.ToString();
            }
        }
    }
}
