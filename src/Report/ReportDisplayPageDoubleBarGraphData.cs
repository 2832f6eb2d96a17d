/*
 * Builds the report for a page showing two bar graphs side by side. Write access for the first and
 * second graph comes from the page's R1 and R2 button actions. Each bar-graph zone with exactly
 * two objects adds two BarGraphItemData entries to Elements, one per object. ToElements reads only
 * the first two entries and lays them out as paired rows, with the first graph on the left and the
 * second on the right.
 */
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources.Helpers;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    public class ReportDisplayPageDoubleBarGraphData : ReportDisplayPageData
    {
        public ReportDisplayPageDoubleBarGraphData(KP_Page kpPage)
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

            // Index 0 holds the R1 result and index 1 the R2 result, matching the object index
            // used in the loop below.
            var hasWriteAccess = new[] { 
                ReportDisplayDataHelper.IsPageContainVariableSelector(kpPage, EventType.R1_Button),
                ReportDisplayDataHelper.IsPageContainVariableSelector(kpPage, EventType.R2_Button)
            };

            foreach (KP_Zone zone in kpPage.Zones)
            {
                if (zone.Type != ScrollType.BARGRAPH_VUMETER)
                {
                    continue;
                }

                // Zones with any other object count are skipped entirely. For example, a zone with
                // one object adds nothing, so Elements grows only in pairs.
                if ((zone.Objects == null) || (zone.Objects.Count != 2))
                {
                    continue;
                }
                
                for (int idx = 0; idx < 2; idx++)
                {
                    KP_Object numericDisplayValue = zone.Objects[idx];
                    // Each object gets its own item, so the two graphs can differ in write access.
                    var barGraphItemData = new BarGraphItemData { HasWriteAccess = hasWriteAccess[idx] };
                    // An object with fewer than four attributes keeps its place with an empty item,
                    // so that each graph stays at the index of its write access.
                    if (!(numericDisplayValue.Attributes != null && numericDisplayValue.Attributes.Count > 3))
                    {
                        Elements.Add(barGraphItemData);
                        continue;
                    }

                    // Within one object, the last attribute of each type with a non-null
                    // DataObject wins; other attribute types are ignored.
                    foreach (KP_Attribute attribute in numericDisplayValue.Attributes)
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

                    // When several zones qualify, their pairs are appended in zone order, but only
                    // the first pair is ever reported.
                    Elements.Add(barGraphItemData);
                }
            }
        }

        protected override string GetImagePath()
        {
            return DisplayImagePathHelper.PathFrom(DisplayImagePathHelper.EDisplayImage.BarGraph, DisplayImagePathHelper.EImageSize.Size48x48);
        }

        public override IEnumerable<TableListData> ToElements()
        {
            // Null when no zone held the two graphs.
            var kpElement1 = Elements.ElementAtOrDefault(0) as BarGraphItemData;
            if (kpElement1 == null)
            {
                return null;
            }

            // Both entries must be BarGraphItemData; if either is missing, the page reports no
            // rows at all.
            var kpElement2 = Elements.ElementAtOrDefault(1) as BarGraphItemData;
            if (kpElement2 == null)
            {
                return null;
            }
            
            // The first row is a header naming the two graphs with empty values and passes false
            // as its last argument, while every data row passes true.
            return new[]
                {
                    new DoubleKeyValueData(LocalizationResources.BarGraph1, string.Empty, LocalizationResources.BarGraph2, string.Empty, false),
                    new DoubleKeyValueData(LocalizationResources.Variable, kpElement1.Variable, LocalizationResources.Variable, kpElement2.Variable, true),
                    new DoubleKeyValueData(LocalizationResources.Unit, kpElement1.Unit, LocalizationResources.Unit, kpElement2.Unit, true),
                    new DoubleKeyValueData(LocalizationResources.Min, kpElement1.Minimum, LocalizationResources.Min, kpElement2.Minimum, true),
                    new DoubleKeyValueData(LocalizationResources.Max, kpElement1.Maximum, LocalizationResources.Max, kpElement2.Maximum, true),
                    new DoubleKeyValueData(LocalizationResources.WriteAccess, kpElement1.WriteAccess, LocalizationResources.WriteAccess, kpElement2.WriteAccess, true)
                };
        }
    }
}
