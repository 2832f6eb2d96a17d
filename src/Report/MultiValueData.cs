/*
 * Report row holding up to five free-form string columns, settable by any caller, with no logic of
 * its own.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    public class MultiValueData : TableListData
    {
        public string Value1 { get; set; }
        public string Value2 { get; set; }
        public string Value3 { get; set; }
        public string Value4 { get; set; }
        public string Value5 { get; set; }
    }
}
