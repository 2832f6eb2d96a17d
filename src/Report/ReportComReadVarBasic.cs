/*
 * Report view of a read-variable communication block: on top of the shared link fields it copies
 * the first object, quantity and index as strings, and shows the object type as localized text.
 */
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    public class ReportComReadVarBasic : ReportComFunctionBlockBase
    {
        public string ObjType { get; private set; }
        public string FirstObj { get; private set; }
        public string Quantity { get; private set; }
        public string IndexData { get; private set; }

        protected string Prefix { get { return "FbReadVar"; } }

        internal ReportComReadVarBasic(ReadVarBasic com): base(com)
        {
            if (com != null)
            {
                FirstObj = com.FirstObj.Value.ToString();
                var value = GetEnumValue(com.ObjType.Value);
                // The key is "FbReadVar" followed by the GetEnumValue result;
                // ResourceManager.GetString returns null for a missing key, which leaves ObjType
                // null.
                ObjType = LocalizationResources.ResourceManager.GetString(Prefix + value);
                Quantity = com.Quantity.Value.ToString();
                IndexData = com.IndexData.Value.ToString();
            }
        }
    }
}
