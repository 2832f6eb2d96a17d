/*
 * Reports a VU meter page with the same zone parsing, R1-based write access and single-item output
 * as the bar graph report it derives from. Only the image path changes, to the 48x48 VU meter
 * image.
 */
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources.Helpers;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    public class ReportDisplayPageVuMeterData : ReportDisplayPageBarGraphData
    {
        public ReportDisplayPageVuMeterData(KP_Page kpPage) : base(kpPage)
        {
        }

        protected override string GetImagePath()
        {
            return DisplayImagePathHelper.PathFrom(DisplayImagePathHelper.EDisplayImage.VUMeter, DisplayImagePathHelper.EImageSize.Size48x48);
        }
    }
}
