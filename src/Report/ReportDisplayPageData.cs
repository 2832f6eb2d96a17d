/*
 * Builds the report data for one display page. The constructor copies the page's name, template,
 * resolved title, help text, password state and id, then asks the derived class for an icon path.
 * Derived constructors fill Elements through Add. ReadPageFooterEvents pairs footer zones with
 * R1–R4 button actions through one of four strategy objects and collects key/description pairs in
 * RButtons. ToPageInfos returns the selected page fields followed by those pairs and then empties
 * RButtons, so footer events must be read before it is called. GetReportText turns prefixed label
 * values into localized or bracketed text for titles, names and item texts.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;
    using Automation.SoMachineBasic.Common.CommonResources;
    using Automation.SoMachineBasic.Common.CommonResources.Display;
    using Automation.SoMachineBasic.Common.CommonResources.Helpers;
    using Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile;
    using Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;
    public abstract class ReportDisplayPageData : IDisposable
    {
        /// <summary>
        /// Shared icon size passed to DisplayImagePathHelper.PathFrom by the derived GetImagePath
        /// implementations.
        /// </summary>
        protected const DisplayImagePathHelper.EImageSize EImageSize = DisplayImagePathHelper.EImageSize.Size48x48;

        /// <summary>
        /// A value starting with this prefix is looked up in LocalizedDisplayLabel by the rest of
        /// the string; see GetReportText.
        /// </summary>
        internal const string SYSTEM_LABEL_PREFIX = "X#";
        /// <summary>
        /// A value starting with this prefix is shown as its bracketed key only when the project
        /// has multilingual support; otherwise it is kept as is.
        /// </summary>
        internal const string USER_LABEL_PREFIX = "C#";
        /// <summary>
        /// Wraps a label key for the report, e.g. "C#Welcome" with multilingual support becomes
        /// "[Welcome]".
        /// </summary>
        internal const string KEY_LABEL_ON_REPORT_FORMAT = "[{0}]";

        /// <summary>
        /// Flag set that decides which page rows ToPageInfos emits; the default All keeps every
        /// row.
        /// </summary>
        private readonly EPageInfo _infos;

        /// <summary>
        /// The four strategies are created once per instance, and _currentStrategy points at one of
        /// them at a time.
        /// </summary>
        private readonly ReportFooterR1StrategyImpl _r1StrategyImpl = new ReportFooterR1StrategyImpl();
        private readonly ReportFooterR2StrategyImpl _r2StrategyImpl = new ReportFooterR2StrategyImpl();
        private readonly ReportFooterR3StrategyImpl _r3StrategyImpl = new ReportFooterR3StrategyImpl();
        private readonly ReportFooterR4StrategyImpl _r4StrategyImpl = new ReportFooterR4StrategyImpl();
        /// <summary>
        /// Holds the strategy chosen for the action being processed; it is only meaningful right
        /// after SetupFooterStrategy has returned true.
        /// </summary>
        private ReportFooterButtonStrategy _currentStrategy;

        /// <summary>
        /// With a null page only the collections and the image path are set, and every string
        /// property stays null.
        /// </summary>
        protected ReportDisplayPageData(KP_Page page, EPageInfo pageInfo = EPageInfo.All)
        {
            this._infos = pageInfo;
            this.Elements = new List<PageItemData>();
            this.RButtons = new HashSet<KeyValueData>();
            if (page != null)
            {
                this.Name = page.Name;
                this.Type = page.TemplateIdString;
                // page.Title must not be null, because GetReportText calls StartsWith on it.
                this.Title = GetReportText(page.Title);
                this.HelpText = page.HelpText;
                // A Password greater than zero counts as protected; zero or a negative value reads
                // as No.
                this.PasswordProtect = page.Password > 0 ? LocalizationResources.Yes : LocalizationResources.No;
                // The invariant culture keeps the id text independent of the user's locale.
                this.PageIndex = page.Id.ToString(CultureInfo.InvariantCulture);
            }

            // GetImagePath is an abstract call made from the base constructor, before any derived
            // constructor body runs, so an override must not depend on derived state; any
            // exception it throws leaves an empty path.
            try
            {
                this.ImagePath = this.GetImagePath();
            }
            catch (Exception)
            {
                this.ImagePath = string.Empty;
            }
        }

        protected abstract string GetImagePath();

        public string Name { get; set; }

        public string Type { get; set; }

        public string Title { get; set; }

        public string HelpText { get; set; }

        public string PasswordProtect { get; set; }

        public string PageIndex { get; set; }

        public string ImagePath { get; set; }

        public HashSet<KeyValueData> RButtons { get; set; }

        public List<PageItemData> Elements { get; set; }

        /// <summary>
        /// For every footer zone, all page actions are visited in ascending Event value, and each
        /// R1–R4 action adds one row keyed by that button's footer object. With two footer zones,
        /// the same action is therefore added once per zone, each time under the key read from that
        /// zone. A null page or a page with no zones returns early.
        /// </summary>
        public void ReadPageFooterEvents(KP_Page page, ObservableCollection<Tuple<object, object>> availableDestinations)
        {
            KP_Zone[] footerZones = GetFooterZones(page);
            if (footerZones == null)
            {
                return;
            }

            foreach (var footerZone in footerZones)
            {
                foreach (var kpAction in page.Actions.OrderBy(a => a.Event))
                {
                    // Events other than R1–R4 return false here and are skipped.
                    if (!this.SetupFooterStrategy(kpAction))
                    {
                        continue;
                    }

                    string actionDescription = this._currentStrategy.ButtonActionDescription(page, kpAction, availableDestinations);
                    if (!string.IsNullOrEmpty(actionDescription))
                    {
                        // Key returns empty when the zone object holds neither a Label nor a Text,
                        // and AddRButton then drops the row.
                        this.AddRButton(this._currentStrategy.Key(footerZone), actionDescription);
                    }
                }
            }
        }

        /// <summary>
        /// Returns null for a null page or a page with no zones, and an empty array when zones
        /// exist but none is a footer; in that last case the caller's loop does nothing.
        /// </summary>
        private static KP_Zone[] GetFooterZones(KP_Page page)
        {
            if (page == null)
            {
                return null;
            }

            if ((page.Zones == null) || (page.Zones.Count == 0))
            {
                return null;
            }

            return page.Zones.Where(p => p.Type == ScrollType.FOOTER).ToArray();
        }

        /// <summary>
        /// Maps R1–R4 button events to their strategy; any other event returns false and leaves
        /// _currentStrategy as it was.
        /// </summary>
        private bool SetupFooterStrategy(KP_Action kpAction)
        {
            switch (kpAction.Event)
            {
                case EventType.R1_Button:
                    this._currentStrategy = this._r1StrategyImpl;
                    break;
                case EventType.R2_Button:
                    this._currentStrategy = this._r2StrategyImpl;
                    break;
                case EventType.R3_Button:
                    this._currentStrategy = this._r3StrategyImpl;
                    break;
                case EventType.R4_Button:
                    this._currentStrategy = this._r4StrategyImpl;
                    break;
                default:
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Ignores rows with an empty key or value, and recreates the set if Dispose has nulled it.
        /// </summary>
        private void AddRButton(string key, string value)
        {
            if (string.IsNullOrEmpty(key))
            {
                return;
            }

            if (string.IsNullOrEmpty(value))
            {
                return;
            }

            if (this.RButtons == null)
            {
                this.RButtons = new HashSet<KeyValueData>();
            }

            this.RButtons.Add(new KeyValueData(key, value));
        }

        /// <summary>
        /// Rows come out in a fixed order: Type, Title, HelpText, password, page index, then the
        /// footer buttons. Only the page index row is also dropped when its value is empty, which
        /// happens for a null page; the other rows are added even when their value is null.
        /// </summary>
        public IEnumerable<TableListData> ToPageInfos()
        {
            List<TableListData> dataList = new List<TableListData>();

            if (this.AddPageInfoFlag(EPageInfo.Type))
            {
                dataList.Add(new KeyValueData(LocalizationResources.Type, this.Type));
            }

            if (this.AddPageInfoFlag(EPageInfo.Title))
            {
                dataList.Add(new KeyValueData(LocalizationResources.PageTitle, this.Title));
            }

            if (this.AddPageInfoFlag(EPageInfo.HelpText))
            {
                dataList.Add(new KeyValueData(LocalizationResources.HelpText, this.HelpText));
            }

            if (this.AddPageInfoFlag(EPageInfo.PasswordProtected))
            {
                dataList.Add(new KeyValueData(LocalizationResources.IsPasswordProtected, this.PasswordProtect));
            }

            if (this.AddPageInfoFlag(EPageInfo.PageIndex) && !string.IsNullOrEmpty(this.PageIndex))
            {
                dataList.Add(new KeyValueData(LocalizationResources.lblDisplayPageIndex, this.PageIndex));
            }

            if (this.RButtons != null)
            {
                foreach (var rButton in this.RButtons)
                {
                    dataList.Add(rButton);
                }

                // Clearing after the copy means a second call returns no button rows until
                // ReadPageFooterEvents runs again.
                this.RButtons.Clear();
            }

            return dataList.ToArray();
        }

        private bool AddPageInfoFlag(EPageInfo pageInfoFlag)
        {
            // Every bit of the requested flag must be set; e.g. with _infos = Type | Title, the
            // Title check passes and the HelpText check fails.
            return (this._infos & pageInfoFlag) == pageInfoFlag;
        }

        /// <summary>
        /// Skips null items and items reporting IsDefault, so empty menu or monitor entries never
        /// reach Elements; recreates the list if Dispose has nulled it.
        /// </summary>
        protected void Add(PageItemData item)
        {
            if (item == null || item.IsDefault)
            {
                return;
            }

            if (this.Elements == null)
            {
                this.Elements = new List<PageItemData>();
            }

            this.Elements.Add(item);
        }

        /// <summary>
        /// Copies the list into an array, so later Add calls do not change the returned sequence.
        /// </summary>
        public virtual IEnumerable<TableListData> ToElements()
        {
            return this.Elements.ToArray();
        }

        /// <summary>
        /// Empties and nulls both collections; Add and AddRButton recreate them if they are called
        /// afterwards.
        /// </summary>
        public virtual void Dispose()
        {
            if (this.Elements != null)
            {
                this.Elements.Clear();
                this.Elements = null;
            }

            if (this.RButtons != null)
            {
                this.RButtons.Clear();
                this.RButtons = null;
            }
        }

        /// <summary>
        /// For an X# value, a resource found for the key wins; otherwise multilingual support gives
        /// "[key]", and without it the raw value, prefix included, is kept. A C# value becomes
        /// "[key]" only with multilingual support. Any other value is returned unchanged. For
        /// example, "X#Start" with no resource and multilingual support on gives "[Start]".
        /// </summary>
        protected static string GetReportText(string value)
        {
            // Multilingual support is read from the current project's display configuration, and a
            // missing configuration counts as off.
            bool multilingualSupport = SoMachineBasicContext.Instance.CurrentProject.DisplayConfiguration != null &&
                          Convert.ToBoolean(SoMachineBasicContext.Instance.CurrentProject.DisplayConfiguration.MultilingualSupport);

            string result = value;
            if (value.StartsWith(SYSTEM_LABEL_PREFIX))
            {
                string key = value.Substring(SYSTEM_LABEL_PREFIX.Length);
                string systemText = LocalizedDisplayLabel.ResourceManager.GetString(key);
                if (!string.IsNullOrEmpty(systemText))
                {
                    result = systemText;
                }
                else if (multilingualSupport)
                {
                    result = string.Format(KEY_LABEL_ON_REPORT_FORMAT, key);
                }
            }
            else if (value.StartsWith(USER_LABEL_PREFIX))
            {
                if (multilingualSupport)
                {
                    result = string.Format(KEY_LABEL_ON_REPORT_FORMAT, value.Substring(USER_LABEL_PREFIX.Length));
                }
            }

            return result;
        }

        /// <summary>
        /// Matches name against either tuple item, both cast to string, and returns the first
        /// item's text; e.g. for the tuple ("Page 2", "P2"), both "P2" and "Page 2" return "Page
        /// 2". No match returns empty.
        /// </summary>
        protected static string GetNavigationDestination(ObservableCollection<Tuple<object, object>> availableDestinations, string name)
        {
            Tuple<object, object> destination = availableDestinations.FirstOrDefault(t => (string)t.Item2 == name || (string)t.Item1 == name);
            if (destination == null)
            {
                return string.Empty;
            }

            return destination.Item1.ToString();
        }

        /// <summary>
        /// Each subclass supplies a button caption and the index of its object within the footer
        /// zone. The subclasses override the Can* checks to exclude template types; the base
        /// accepts a navigation or function action on any template.
        /// </summary>
        protected abstract class ReportFooterButtonStrategy
        {
            protected abstract int Index();

            protected abstract string ButtonName();

            internal virtual bool CanReadNavigation(TemplateType templateType, KP_Action kpAction)
            {
                return IsNavigation(kpAction);
            }

            internal virtual bool CanReadFunction(TemplateType templateType, KP_Action kpAction)
            {
                return IsFunction(kpAction);
            }

            /// <summary>
            /// Joins the button caption and the resolved footer object name, e.g. "R2" and a label
            /// resolving to "Back" give "R2-Back"; either part being empty yields an empty key.
            /// </summary>
            internal string Key(KP_Zone kpZone)
            {
                string buttonName = this.ButtonName();
                if (string.IsNullOrEmpty(buttonName))
                {
                    return string.Empty;
                }

                string name = GetName(kpZone, this.Index());
                if (string.IsNullOrEmpty(name))
                {
                    return string.Empty;
                }

                return string.Format("{0}-{1}", buttonName, name);
            }

            /// <summary>
            /// Navigation is tested before function. An action of neither kind, or one whose
            /// template the subclass excludes, gives an empty description, which
            /// ReadPageFooterEvents skips.
            /// </summary>
            internal string ButtonActionDescription(KP_Page page, KP_Action kpAction, ObservableCollection<Tuple<object, object>> availableDestinations)
            {
                if (this.CanReadNavigation(page.TemplateId, kpAction))
                {
                    return GetNavigation(kpAction, availableDestinations);
                }

                if (this.CanReadFunction(page.TemplateId, kpAction))
                {
                    return GetFunctionDescription(kpAction);
                }

                return string.Empty;
            }

            private static bool IsNavigation(KP_Action action)
            {
                return action.DoAction is KP_Navigation;
            }

            private static string GetNavigation(KP_Action action, ObservableCollection<Tuple<object, object>> availableDestinations)
            {
                KP_Navigation kpNavigation = (KP_Navigation)action.DoAction;
                string ptrNavDest = GetNavigationDestination(availableDestinations, kpNavigation.Name);
                // The destination part is empty when no available destination matches the
                // navigation name.
                return string.Format("{0}{1}", LocalizationResources.ActionTypeNavigation.WithColon(), ptrNavDest);
            }

            private static bool IsFunction(KP_Action action)
            {
                return action.DoAction is KP_Function;
            }

            /// <summary>
            /// Uses the function object's own ToString text as the description.
            /// </summary>
            private static string GetFunctionDescription(KP_Action action)
            {
                KP_Function doAction = (KP_Function)action.DoAction;
                return doAction != null ? doAction.ToString() : string.Empty;
            }

            /// <summary>
            /// Reads the first attribute of the footer object at the button's index; a Label
            /// contributes its Name and a Text its TextValue, both passed through GetReportText,
            /// and any other type gives empty. The zone must hold an object at that index with at
            /// least one attribute, or the indexer throws.
            /// </summary>
            private static string GetName(KP_Zone kpZone, int index)
            {
                if (kpZone.Objects[index].Attributes[0].DataObject is Label)
                {
                    return GetReportText(((Label)kpZone.Objects[index].Attributes[0].DataObject).Name);
                }

                if (kpZone.Objects[index].Attributes[0].DataObject is Text)
                {
                    return GetReportText(((Text)kpZone.Objects[index].Attributes[0].DataObject).TextValue);
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// R1 reads footer object 0 and is ignored on the eight template types listed below.
        /// </summary>
        protected class ReportFooterR1StrategyImpl : ReportFooterButtonStrategy
        {
            private static bool IsGoodTemplateType(TemplateType templateType)
            {
                return templateType != TemplateType.AlarmVizuPage
                       && templateType != TemplateType.BarGraph
                       && templateType != TemplateType.CtrlTable
                       && templateType != TemplateType.CtrlTableMono
                       && templateType != TemplateType.DoubleBarGraph
                       && templateType != TemplateType.Menu
                       && templateType != TemplateType.Monitor
                       && templateType != TemplateType.VuMeter;
            }

            internal override bool CanReadNavigation(TemplateType templateType, KP_Action kpAction)
            {
                return base.CanReadNavigation(templateType, kpAction)
                       && IsGoodTemplateType(templateType);
            }

            internal override bool CanReadFunction(TemplateType templateType, KP_Action kpAction)
            {
                return base.CanReadFunction(templateType, kpAction)
                       && IsGoodTemplateType(templateType);
            }

            protected override int Index()
            {
                return 0;
            }

            protected override string ButtonName()
            {
                return "R1";
            }
        }

        /// <summary>
        /// R2 reads footer object 1 and is ignored on CtrlTable and DoubleBarGraph pages.
        /// </summary>
        protected class ReportFooterR2StrategyImpl : ReportFooterButtonStrategy
        {
            private static bool IsGoodTemplateType(TemplateType templateType)
            {
                return templateType != TemplateType.CtrlTable
                       && templateType != TemplateType.DoubleBarGraph;
            }

            internal override bool CanReadNavigation(TemplateType templateType, KP_Action kpAction)
            {
                return base.CanReadNavigation(templateType, kpAction)
                       && IsGoodTemplateType(templateType);
            }

            internal override bool CanReadFunction(TemplateType templateType, KP_Action kpAction)
            {
                return base.CanReadFunction(templateType, kpAction)
                       && IsGoodTemplateType(templateType);
            }

            protected override int Index()
            {
                return 1;
            }

            protected override string ButtonName()
            {
                return "R2";
            }
        }

        /// <summary>
        /// R3 reads footer object 2 and keeps the base checks, so it is read on every template
        /// type.
        /// </summary>
        protected class ReportFooterR3StrategyImpl : ReportFooterButtonStrategy
        {
            protected override int Index()
            {
                return 2;
            }

            protected override string ButtonName()
            {
                return "R3";
            }
        }

        /// <summary>
        /// R4 reads footer object 3 and is ignored only on AlarmVizuPage pages.
        /// </summary>
        protected class ReportFooterR4StrategyImpl : ReportFooterButtonStrategy
        {
            internal override bool CanReadNavigation(TemplateType templateType, KP_Action kpAction)
            {
                return base.CanReadNavigation(templateType, kpAction)
                       && templateType != TemplateType.AlarmVizuPage;
            }

            internal override bool CanReadFunction(TemplateType templateType, KP_Action kpAction)
            {
                return base.CanReadFunction(templateType, kpAction)
                       && templateType != TemplateType.AlarmVizuPage;
            }

            protected override int Index()
            {
                return 3;
            }

            protected override string ButtonName()
            {
                return "R4";
            }
        }
    }
}
