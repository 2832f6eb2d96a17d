// Stand-in for DevExpress XtraReports' ReportUnit, which no registry here serves: the unit a
// report page is measured in; this library only stores it in PageSetup.
namespace DevExpress.XtraReports.UI
{
    public enum ReportUnit
    {
        HundredthsOfAnInch,
        TenthsOfAMillimeter,
        Pixels
    }
}
