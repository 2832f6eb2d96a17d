/*
 * Builds the report for a control table page. Every object in the page's standard-scroll zones
 * that has at least two attributes becomes a CtrlTableItemData. The Key attribute gives the
 * variable name, and a Value attribute holding a function supplies the on and off texts through
 * GetReportText. Write access is read per object from its IsSelectable bit rather than from page
 * button actions.
 */
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources.Helpers;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    public class ReportDisplayPageCtrlTableData : ReportDisplayPageData
    {
        public ReportDisplayPageCtrlTableData(KP_Page kpPage)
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

            foreach (KP_Zone zone in kpPage.Zones)
            {
                // Zones of any other scroll type, or with no object list, contribute nothing.
                if (zone.Type == ScrollType.STANDARD_SCROLL && zone.Objects != null)
                {
                    foreach (KP_Object obj in zone.Objects)
                    {
                        // Objects with zero or one attribute are skipped; for example, an object
                        // with only a Key attribute adds no row.
                        if (obj.Attributes == null || obj.Attributes.Count <= 1)
                        {
                            continue;
                        }

                        // Write access is true only when IsSelectable is a BitValue whose Value is
                        // true. Any other kind of value, or null, counts as no access.
                        var keyedValueSelectableValue = obj.IsSelectable as BitValue;
                        var ctrlTableItemData = new CtrlTableItemData
                        {
                            HasWriteAccess = (keyedValueSelectableValue != null) && keyedValueSelectableValue.Value
                        };

                        if (obj.Attributes != null)
                        {
                            foreach (KP_Attribute attribute in obj.Attributes)
                            {
                                // For repeated Key attributes, the last one with a non-null
                                // DataObject wins.
                                if ((attribute.Type == KP_AttributeTypeEnum.Key) && (attribute.DataObject != null))
                                {
                                    ctrlTableItemData.Variable = attribute.DataObject.ToString();
                                }

                                if ((attribute.Type == KP_AttributeTypeEnum.Value) && (attribute.DataObject is KP_Function))
                                {
                                    var function = (KP_Function)attribute.DataObject;
                                    // The function needs at least three parameters: parameter 1
                                    // becomes TextOn and parameter 2 becomes TextOff, while
                                    // parameter 0 is not read. For example, with only two
                                    // parameters both texts stay unset.
                                    if (function.Parameters.Count > 2)
                                    {
                                        if (function.Parameters[1] != null)
                                        {
                                            ctrlTableItemData.TextOn = GetReportText(function.Parameters[1].ToString());
                                        }

                                        if (function.Parameters[2] != null)
                                        {
                                            ctrlTableItemData.TextOff = GetReportText(function.Parameters[2].ToString());
                                        }
                                    }
                                }
                            }
                        }

                        // Items are added for every qualifying object across all standard-scroll
                        // zones, in zone order and then object order.
                        Add(ctrlTableItemData);
                    }
                }
            }
        }

        protected override string GetImagePath()
        {
            return DisplayImagePathHelper.PathFrom(DisplayImagePathHelper.EDisplayImage.LampBinary, DisplayImagePathHelper.EImageSize.Size48x48);
        }
    }
}
