/*
 * Builds the report for a single bar graph page. It walks the page's zones and turns each
 * bar-graph zone holding exactly one object with more than three attributes into a
 * BarGraphItemData. Each item carries the object's variable, unit, minimum, maximum and a
 * write-access flag. Write access is decided once per page from the R1 button action through
 * ReportDisplayDataHelper, and ToElements reports only the first collected item as key/value rows.
 * ReportDisplayPageVuMeterData reuses all of this with a different image.
 */
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources.Helpers;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    public class ReportDisplayPageBarGraphData : ReportDisplayPageData
    {
        public ReportDisplayPageBarGraphData(KP_Page kpPage)
            : base(kpPage, EPageInfo.All)
        {
            if (kpPage == null)
            {
                return;
            }

            if (kpPage.Zones == null)
            {
                return;
            }

            // Computed once for the whole page, so every item added below gets the same flag.
            bool hasWriteAccess = ReportDisplayDataHelper.IsPageContainVariableSelector(kpPage, EventType.R1_Button);

            foreach (KP_Zone zone in kpPage.Zones)
            {
                if (zone.Type != ScrollType.BARGRAPH_VUMETER)
                {
                    continue;
                }

                // Only zones with exactly one object are read; for example, a zone with two
                // objects adds nothing here.
                if ((zone.Objects == null) || (zone.Objects.Count != 1))
                {
                    continue;
                }

                KP_Object kpObject = zone.Objects[0];
                // Objects with three or fewer attributes are skipped without adding an item.
                if (!(kpObject.Attributes != null && kpObject.Attributes.Count > 3))
                {
                    continue;
                }

                var barGraphItemData = new BarGraphItemData { HasWriteAccess = hasWriteAccess };

                if (kpObject.Attributes != null)
                {
                    // When several attributes share a type, the last one with a non-null
                    // DataObject wins. Other attribute types are ignored, and fields with no
                    // matching attribute stay unset.
                    foreach (KP_Attribute attribute in kpObject.Attributes)
                    {
                        if ((attribute.Type == KP_AttributeTypeEnum.Value) && (attribute.DataObject != null))
                        {
                            barGraphItemData.Variable = attribute.DataObject.ToString();
                        }

                        if ((attribute.Type == KP_AttributeTypeEnum.Unit) && (attribute.DataObject != null))
                        {
                            barGraphItemData.Unit = attribute.DataObject.ToString();
                        }

                        if ((attribute.Type == KP_AttributeTypeEnum.Min) && (attribute.DataObject != null))
                        {
                            barGraphItemData.Minimum = attribute.DataObject.ToString();
                        }

                        if ((attribute.Type == KP_AttributeTypeEnum.Max) && (attribute.DataObject != null))
                        {
                            barGraphItemData.Maximum = attribute.DataObject.ToString();
                        }
                    }
                }

                // Every qualifying zone adds an item, but ToElements reports only the first one.
                Add(barGraphItemData);
            }
        }

        protected override string GetImagePath()
        {
            return DisplayImagePathHelper.PathFrom(DisplayImagePathHelper.EDisplayImage.BarGraph, DisplayImagePathHelper.EImageSize.Size48x48);
        }

        public override IEnumerable<TableListData> ToElements()
        {
            // Null when no item was added or the first item is not a BarGraphItemData.
            var kpElement = Elements.ElementAtOrDefault(0) as BarGraphItemData;
            if (kpElement == null)
            {
                return null;
            }

            // Rows come out in a fixed order: variable, unit, minimum, maximum, then write access.
            return new[]
                {
                    new KeyValueData(LocalizationResources.Variable, kpElement.Variable),
                    new KeyValueData(LocalizationResources.Unit, kpElement.Unit),
                    new KeyValueData(LocalizationResources.Min, kpElement.Minimum),
                    new KeyValueData(LocalizationResources.Max, kpElement.Maximum),
                    new KeyValueData(LocalizationResources.WriteAccess, kpElement.WriteAccess)
                };
        }
    }
}
