/*
 * Report view of a write-variable block, mirroring the read variant: first object, quantity and
 * index become strings, and the object type is localized through a "FbWriteVar" resource key.
 */
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    public class ReportComWriteVarBasic : ReportComFunctionBlockBase
    {
        public string ObjType { get; private set; }
        public string FirstObj { get; private set; }
        public string Quantity { get; private set; }
        public string IndexData { get; private set; }

        protected string Prefix { get { return "FbWriteVar"; } }

        internal ReportComWriteVarBasic(WriteVarBasic com)
            : base(com)
        {
            if (com != null)
            {
                FirstObj = com.FirstObj.Value.ToString();
                var value = GetEnumValue(com.ObjType.Value);
                // There is no fallback here, unlike SearchInResources: a key with no resource
                // entry leaves ObjType null.
                ObjType = LocalizationResources.ResourceManager.GetString(Prefix + value);
                Quantity = com.Quantity.Value.ToString();
                IndexData = com.IndexData.Value.ToString();
            }
        }
    }
}
