/*
 * Builds the report rows of a monitor page. Each object with at least three attributes in a
 * standard scroll zone becomes a MonitorItemData. Write access comes from the object's
 * IsSelectable bit. The variable and hex flag come from a Value attribute holding a memory or I/O
 * value, and the label text comes from a Definition attribute. Items go through the base Add,
 * which drops default ones. A null page or zone list leaves Elements empty.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    using Automation.SoMachineBasic.Common.CommonResources.Helpers;
    using Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile;
    using Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;
    public class ReportDisplayPageMonitorData : ReportDisplayPageData
    {
        public ReportDisplayPageMonitorData(KP_Page kpPage)
            : base(kpPage)
        {
            if (kpPage == null)
            {
                return;
            }

            if (kpPage.Zones == null)
            {
                return;
            }

            foreach (var kpZone in kpPage.Zones)
            {
                if (kpZone.Type == ScrollType.STANDARD_SCROLL && kpZone.Objects != null)
                {
                    if (kpZone.Objects != null)
                    {
                        foreach (KP_Object kpObject in kpZone.Objects)
                        {
                            // Objects with two or fewer attributes are skipped entirely.
                            if (kpObject.Attributes != null && kpObject.Attributes.Count > 2)
                            {
                                // Write access is granted only when IsSelectable is a BitValue
                                // whose Value is true; any other type, or null, gives false.
                                var bitValue = kpObject.IsSelectable as BitValue;
                                var monitorData = new MonitorItemData
                                {
                                    HasWriteAccess = bitValue != null && bitValue.Value
                                };
                                if (kpObject.Attributes != null)
                                {
                                    foreach (KP_Attribute attribute in kpObject.Attributes)
                                    {
                                        if (attribute.Type == KP_AttributeTypeEnum.Value)
                                        {
                                            // Value attributes holding other data types are
                                            // ignored; when several match, the last one sets
                                            // Variable and the hex flag.
                                            if (attribute.DataObject is MemoryValue || attribute.DataObject is IoValue)
                                            {
                                                monitorData.Variable = attribute.DataObject.ToString();
                                                var memoryValue = attribute.DataObject as MemoryValue;
                                                // The data object is either a memory value or an I/O
                                                // value, so the two steps together take the HexFlag
                                                // of whichever type it is.
                                                monitorData.IsHexFlagSelected = memoryValue != null && memoryValue.HexFlag;
                                                var ioValue = attribute.DataObject as IoValue;
                                                monitorData.IsHexFlagSelected = monitorData.IsHexFlagSelected || (ioValue != null && ioValue.HexFlag);
                                            }
                                        }
                                        else if (attribute.Type == KP_AttributeTypeEnum.Definition)
                                        {
                                            if (attribute.DataObject != null)
                                            {
                                                // The Definition text is resolved through
                                                // GetReportText, and a later Definition attribute
                                                // overwrites an earlier one.
                                                monitorData.Text = GetReportText(attribute.DataObject.ToString());
                                            }
                                        }
                                    }
                                }

                                // An object with no matching attributes still yields an item here,
                                // and Add keeps it only if it is not default.
                                this.Add(monitorData);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Monitor icon at the shared report icon size.
        /// </summary>
        protected override string GetImagePath()
        {
            return DisplayImagePathHelper.PathFrom(DisplayImagePathHelper.EDisplayImage.DisplayMonitor, EImageSize);
        }
    }
}
