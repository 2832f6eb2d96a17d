/*
 * Reports an alarm page: the base class receives the page with EPageInfo.AlarmView, and this
 * subclass supplies only the 48x48 alarm page image path.
 */
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources.Helpers;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    public class ReportDisplayPageAlarmsData : ReportDisplayPageData
    {
        public ReportDisplayPageAlarmsData(KP_Page page) : base(page, EPageInfo.AlarmView)
        {
        }

        protected override string GetImagePath()
        {
            return DisplayImagePathHelper.PathFrom(DisplayImagePathHelper.EDisplayImage.AlarmPage, DisplayImagePathHelper.EImageSize.Size48x48);
        }
    }
}
