/*
 * Report view of a combined write/read variable block: alongside the shared link fields it holds
 * the write range (first object, quantity, output index) and the read range (first object,
 * quantity, input index) as strings, plus a localized object type.
 */
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    public class ReportComWriteReadVarBasic : ReportComFunctionBlockBase
    {
        public string ObjType { get; private set; }
        public string FirstWriteObj { get; private set; }
        public string WriteQuantity { get; private set; }
        public string IndexDataOut { get; private set; }
        public string FirstReadObj { get; private set; }
        public string ReadQuantity { get; private set; }
        public string IndexDataIn { get; private set; }

        protected string Prefix { get { return "FbWriteReadVar"; } }

        internal ReportComWriteReadVarBasic(WriteReadVarBasic com)
            : base(com)
        {
            if (com != null)
            {
                var value = GetEnumValue(com.ObjType.Value);
                // The resource key is "FbWriteReadVar" plus the GetEnumValue result; for an
                // unknown key GetString returns null, so ObjType is then null rather than falling
                // back the way SearchInResources does.
                ObjType = LocalizationResources.ResourceManager.GetString(Prefix + value);
                FirstWriteObj = com.FirstWriteObj.Value.ToString();
                WriteQuantity = com.WriteQuantity.Value.ToString();
                IndexDataOut = com.IndexDataOut.Value.ToString();
                FirstReadObj = com.FirstReadObj.Value.ToString();
                ReadQuantity = com.ReadQuantity.Value.ToString();
                IndexDataIn = com.IndexDataIn.Value.ToString();
            }

        }
    }
}
