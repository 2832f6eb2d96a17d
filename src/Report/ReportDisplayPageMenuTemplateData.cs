/*
 * Builds the report rows of a menu page. Every object with attributes in a standard scroll zone
 * becomes a MenuItemData: its Text comes from Value attributes and its Destination from OK button
 * actions that navigate. Each item then goes through the base Add, which drops null and default
 * items. Footer buttons are not read here; the caller uses ReadPageFooterEvents for those.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    using System;
    using System.Collections.ObjectModel;
    using Automation.SoMachineBasic.Common.CommonResources.Helpers;
    using Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile;
    using Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;
    public class ReportDisplayPageMenuTemplateData : ReportDisplayPageData
    {
        public ReportDisplayPageMenuTemplateData(KP_Page kpPage, ObservableCollection<Tuple<object, object>> availableDestinations)
            : base(kpPage)
        {
            // A null page or null zone list leaves Elements empty.
            if (kpPage != null && kpPage.Zones != null)
            {
                foreach (var item in kpPage.Zones)
                {
                    if (item.Type == ScrollType.STANDARD_SCROLL && item.Objects != null)
                    {
                        foreach (KP_Object kpObject in item.Objects)
                        {
                            if (kpObject.Attributes != null && kpObject.Attributes.Count > 0)
                            {
                                var menuTemplateData = new MenuItemData();
                                foreach (KP_Attribute attribute in kpObject.Attributes)
                                {
                                    if (attribute.Type == KP_AttributeTypeEnum.Value)
                                    {
                                        if (attribute.DataObject != null)
                                        {
                                            // Each Value attribute overwrites Text, so the last
                                            // non-null one wins.
                                            menuTemplateData.Text = GetReportText(attribute.DataObject.ToString());
                                        }
                                    }
                                }

                                foreach (KP_Action action in kpObject.Actions)
                                {
                                    // Only OK button actions that navigate set a destination;
                                    // other events and function actions are ignored.
                                    if (action.Event == EventType.Ok_Button && action.DoAction is KP_Navigation)
                                    {
                                        KP_Navigation kpNavigation = (KP_Navigation)action.DoAction;
                                        // When several actions match, the last one wins, and a
                                        // name with no matching destination gives an empty string.
                                        menuTemplateData.Destination = GetNavigationDestination(availableDestinations, kpNavigation.Name);
                                    }
                                }

                                // An item is created even when no attribute or action matched; Add
                                // decides through IsDefault whether it is kept.
                                this.Add(menuTemplateData);
                            }
                        }
                    }
                }
            }
        }

        protected override string GetImagePath()
        {
            return DisplayImagePathHelper.PathFrom(DisplayImagePathHelper.EDisplayImage.DisplayMenu, EImageSize);
        }
    }
}
