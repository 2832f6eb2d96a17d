/*
 * Builds the keypad display report data from a sample project and checks the text rows it
 * produces. Each test first calls KeypadSample.Load, which can take a callback that edits the
 * project. AddPages, Switch and DoubleBarGraph use that callback to add pages, objects and
 * soft-key actions to the display configuration, or they build pages outside the project. The
 * first test reads pages by index: 0 menu, 1 monitor, 2 control table, 3 bar graph and 4 alarm
 * page, followed by the double bar graph and the VU meter that AddPages appends. Texts turns the
 * rows into plain strings, one per row, so the tests can compare them as arrays.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;
using JaldeMex.Automation.SoMachineBasic.Entities.Report;
using Xunit;
using Label = JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Label;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Tests
{
    /// <summary>
    /// Report data of the keypad display.
    /// </summary>
    public class ReportDisplayTests
    {
        /// <summary>
        /// The sample keypad application plus a double bar graph and a VU meter page, and a
        /// switch on the control table.
        /// </summary>
        private static void AddPages(ProjectDescriptor project)
        {
            // Runs as the Load callback, so every change below is in the project before any report
            // object reads it.
            KP_Application application = project.DisplayConfiguration;
            // Page 2 is the control table page. Its "On" text is a system label and its "Shut"
            // text is a user label, so the first test can check both kinds of label.
            Switch(application.Pages[2], "X#On", "C#Shut");
            // Appended as page 5, with both graphs configured.
            application.Pages.Add(DoubleBarGraph(true, true));
            // Appended as page 6. Its item holds a label, word 22, a unit, a minimum of 0 and a
            // maximum of 60; the first test expects "Variable: %MW22" as its first element row.
            var vuMeter = KeypadSample.Page("Vu", TemplateType.VuMeter, "Meter", ScrollType.BARGRAPH_VUMETER);
            KeypadSample.Item(vuMeter, new Text("Noise"), KeypadSample.Word(22), new Text("dB"), new WordValue { Value = 0 }, new WordValue { Value = 60 });
            application.Pages.Add(vuMeter);
            // Only F1 gets an action here, so the general properties show "F1 key: Navigation:
            // Graph" and an empty "F2 key: " row.
            application.Actions.Add(new KP_Action { Event = EventType.F1_Button, DoAction = new KP_Navigation { Name = "Graph" } });
        }

        /// <summary>
        /// A control table object the way the report reads it: the bit under Key, and under Value
        /// the condition that shows the on or the off text.
        /// </summary>
        private static void Switch(KP_Page page, string on, string off)
        {
            // The three parameters are the tested bit, the text shown when it is on, and the text
            // shown when it is off. The report reads TextOn and TextOff from them.
            var condition = new KP_Function { FunctionId = FunctionType.TERNARY_CONDITIONAL };
            condition.Parameters.Add(new IoValue { TypeIO = IOType.AO_IO_Q, Channel = 3 });
            condition.Parameters.Add(new Label(on));
            condition.Parameters.Add(new Label(off));
            // Not selectable, so the tests expect "No" in the Write access column for this row.
            var item = new KP_Object { IsSelectable = new BitValue(false) };
            // Output channel 3 is the same bit the condition tests; the tests expect it to appear
            // as "%Q0.3" in the Variable column.
            item.Attributes.Add(new KP_Attribute(KP_AttributeTypeEnum.Key, new IoValue { TypeIO = IOType.AO_IO_Q, Channel = 3 }));
            item.Attributes.Add(new KP_Attribute(KP_AttributeTypeEnum.Value, condition));
            // Added to the first zone, which is the zone the control table report reads its rows
            // from.
            page.Zones[0].Objects.Add(item);
        }

        /// <summary>
        /// Two graphs in one zone; a graph not configured has its text only. R2 edits the second.
        /// </summary>
        private static KP_Page DoubleBarGraph(bool first, bool second)
        {
            var page = KeypadSample.Page("Double", TemplateType.DoubleBarGraph, "Two", ScrollType.BARGRAPH_VUMETER);
            // Each tuple holds whether the graph is configured, its word address and its unit. The
            // first graph uses word 20 with "V" and the second uses word 21 with "A".
            foreach (var graph in new[] { Tuple.Create(first, 20, "V"), Tuple.Create(second, 21, "A") })
            {
                // A configured graph gets five objects: label, word, unit, minimum 0 and maximum
                // 9. An unconfigured graph gets only the label, yet the theory still expects it to
                // keep its own column.
                KeypadSample.Item(page, graph.Item1
                    ? new IDataObject[] { new Text("G"), KeypadSample.Word(graph.Item2), new Text(graph.Item3), new WordValue { Value = 0 }, new WordValue { Value = 9 } }
                    : new IDataObject[] { new Text("G") });
            }

            // R2 edits the value on this template, so the tests expect the second graph's column
            // to read "Write access: Yes" and the first to read "No".
            page.Actions.Add(new KP_Action { Event = EventType.R2_Button, DoAction = new KP_Function { FunctionId = FunctionType.EDIT_VALUE } });
            return page;
        }

        /// <summary>
        /// Builds (shown text, page name) pairs from every page; for example, page "Monitor" gives
        /// ("Page Monitor", "Monitor"). The tests expect menu destinations and footer navigations
        /// to show the first item.
        /// </summary>
        private static ObservableCollection<Tuple<object, object>> Destinations(KP_Application application)
        {
            return new ObservableCollection<Tuple<object, object>>(application.Pages.Select(p => Tuple.Create<object, object>("Page " + p.Name, p.Name)));
        }

        private static string[] Texts(IEnumerable<TableListData> rows)
        {
            // A double row becomes Key1+Value1, then "|", then Key2+Value2, so the two columns of
            // one row stay together. Any other row must be a KeyValueData or the cast throws.
            return rows.Select(row => row is DoubleKeyValueData
                ? ((DoubleKeyValueData)row).Key1 + ((DoubleKeyValueData)row).Value1 + "|" + ((DoubleKeyValueData)row).Key2 + ((DoubleKeyValueData)row).Value2
                : ((KeyValueData)row).Key + ((KeyValueData)row).Value).ToArray();
        }

        [Fact]
        public void DisplayReportRowsAreBuiltFromTheLoadedProject()
        {
            // ML7 is the management level; AddPages runs during the load.
            KeypadSample.Load(ManagementLevel.ML7, AddPages);
            // The project is read back from the context, which Load has made the current project.
            var project = SoMachineBasicContext.Instance.CurrentProject;
            KP_Application application = project.DisplayConfiguration;
            ObservableCollection<KP_Page> pages = application.Pages;

            // false hides the password, so the third row only reports "Password protected: Yes".
            // The general-properties theory passes true and expects "Password: 1234" instead.
            var general = new ReportDisplayGeneralPropertiesData(application, false);
            var menu = new ReportDisplayPageMenuTemplateData(pages[0], Destinations(application));
            var monitor = new ReportDisplayPageMonitorData(pages[1]);
            var table = new ReportDisplayPageCtrlTableData(pages[2]);
            var graph = new ReportDisplayPageBarGraphData(pages[3]);
            var alarms = new ReportDisplayAlarmsData(pages[4]);
            // The symbol "Hot" and the comment "Motor" are given here, while the expected address
            // %M5 and the text "Overheat" come from the sample's first alarm bit.
            alarms.Add(new ReportDisplayAlarmData(application.AlarmBits[0], "Hot", "Motor"));
            var doubleGraph = new ReportDisplayPageDoubleBarGraphData(pages[5]);
            var vuMeter = new ReportDisplayPageVuMeterData(pages[6]);
            var all = new ReportDisplayPagesData();
            // The order of adding sets the order of all.Pages. The alarm page is added through
            // alarms.Page, not as a separate page object.
            foreach (ReportDisplayPageData page in new ReportDisplayPageData[] { menu, monitor, table, graph, alarms.Page, doubleGraph, vuMeter })
            {
                all.Add(page);
            }

            Assert.Equal(new[] { "Date format: DD/MM/YYYY", "Time format: hh:mm:ss (24 h)", "Password protected: Yes", "Home page: Menu", "F1 key: Navigation: Graph", "F2 key: " }, Texts(general.ToValues()));
            Assert.Equal(new[] { "Menu", "Monitor", "Control table", "Bar graph", "AlarmVizuPage", "Double bar graph", "VU meter" }, all.Pages.Select(p => p.Type));
            Assert.Equal(new[] { "Type: Menu", "Page title: Go Monitor", "Help text: Main menu", "Password protected: No", "Page index: 0" }, Texts(menu.ToPageInfos()));
            // Each menu entry's destination shows the first item of the matching Destinations pair
            // ("Page Monitor"), not the bare page name.
            Assert.Equal(new[] { "Go Monitor>Page Monitor", "Go Table>Page Table", "Go Graph>Page Graph" }, menu.Elements.Cast<MenuItemData>().Select(m => m.Text + ">" + m.Destination));
            Assert.Equal("Speed %MW10 No", string.Join(" ", monitor.Elements.Cast<MonitorItemData>().Select(m => m.Text + " " + m.Variable + " " + m.WriteAccess)));
            // Rows with an empty Variable are filtered out, which leaves the added switch. Without
            // multilingual support, the system label "X#On" is expected as "ON" and the user label
            // "C#Shut" stays as written.
            Assert.Equal("%Q0.3 ON C#Shut No", string.Join(" ", table.Elements.Cast<CtrlTableItemData>().Where(c => c.Variable != string.Empty).Select(c => c.Variable + " " + c.TextOn + " " + c.TextOff + " " + c.WriteAccess)));
            Assert.Equal(new[] { "Variable: %MW12", "Unit: %", "Min: 0", "Max: 100", "Write access: No" }, Texts(graph.ToElements()));
            Assert.Equal(new[] { "Help text: Alarms", "Page index: 0" }, Texts(alarms.Page.ToPageInfos()));
            Assert.Equal(new[] { "Variable: %M5", "Symbol: Hot", "Alarm text: Overheat", "Comment: Motor" }, Texts(alarms.Alarms.Single().ToValues()));
            // The first row is the column header; the following rows hold one value per graph.
            Assert.Equal("Bar graph 1|Bar graph 2", Texts(doubleGraph.ToElements())[0]);
            Assert.Equal("Variable: %MW22", Texts(vuMeter.ToElements())[0]);
            Assert.Equal(new[] { "Images/Display/48x48/BarGraph.png", "Images/Display/48x48/VUMeter.png" }, new[] { doubleGraph.ImagePath, vuMeter.ImagePath });
        }

        [Theory]
        [InlineData(true, true, "Variable: %MW20|Variable: %MW21")]
        [InlineData(false, true, "Variable: |Variable: %MW21")]
        [InlineData(true, false, "Variable: %MW20|Variable: ")]
        public void DoubleBarGraphKeepsEachGraphInItsColumnWithItsWriteAccess(bool first, bool second, string variables)
        {
            KeypadSample.Load(ManagementLevel.ML7);

            // The page is never added to the project; the report object reads it on its own.
            string[] rows = Texts(new ReportDisplayPageDoubleBarGraphData(DoubleBarGraph(first, second)).ToElements());

            // Row 1 holds the variables and row 5 the write access. An unconfigured graph leaves
            // "Variable: " empty but keeps its place, so the columns never shift.
            Assert.Equal(new[] { variables, "Write access: No|Write access: Yes" }, new[] { rows[1], rows[5] });
        }

        [Theory]
        [InlineData(TemplateType.BarGraph)]
        [InlineData(TemplateType.VuMeter)]
        [InlineData(TemplateType.DoubleBarGraph)]
        public void BarGraphPageWithoutAGraphHasNoRows(TemplateType template)
        {
            KeypadSample.Load(ManagementLevel.ML7);
            // Each page holds a single label-only item, so no graph on it has a variable.
            var page = KeypadSample.Page("Empty", template, "None", ScrollType.BARGRAPH_VUMETER);
            KeypadSample.Item(page, new Text("G"));

            ReportDisplayPageData data = template == TemplateType.BarGraph ? new ReportDisplayPageBarGraphData(page)
                : template == TemplateType.VuMeter ? new ReportDisplayPageVuMeterData(page) : (ReportDisplayPageData)new ReportDisplayPageDoubleBarGraphData(page);

            // ToElements is expected to return null, not an empty sequence, for all three graph
            // templates.
            Assert.Null(data.ToElements());
        }

        [Theory]
        [InlineData(EventType.R1_Button, FunctionType.EDIT_VALUE, "Yes")]
        [InlineData(EventType.R1_Button, FunctionType.SET_VALUE, "No")]
        [InlineData(EventType.R2_Button, FunctionType.EDIT_VALUE, "No")]
        public void BarGraphIsWritableWhenR1EditsTheValue(EventType button, FunctionType function, string writeAccess)
        {
            KeypadSample.Load(ManagementLevel.ML7);
            var page = KeypadSample.Page("Vu", TemplateType.VuMeter, "Meter", ScrollType.BARGRAPH_VUMETER);
            KeypadSample.Item(page, new Text("Noise"), KeypadSample.Word(22), new Text("dB"), new WordValue { Value = 0 }, new WordValue { Value = 60 });
            // Only an R1 action that calls EDIT_VALUE is expected to give "Yes". SET_VALUE on R1
            // or EDIT_VALUE on R2 gives "No" on a VU meter.
            page.Actions.Add(new KP_Action { Event = button, DoAction = new KP_Function { FunctionId = function } });

            // The last element row is the write-access row.
            Assert.Equal("Write access: " + writeAccess, Texts(new ReportDisplayPageVuMeterData(page).ToElements()).Last());
        }

        /// <summary>
        /// The page type row, and the soft keys each template reports: R1 edits on the data
        /// templates, R2 on control tables and double bar graphs, R4 is the alarm view's.
        /// </summary>
        [Theory]
        [InlineData(TemplateType.EmptyPage, "Type: Empty page", "R1-Back R2-Up R3-Down R4-Enter")]
        [InlineData(TemplateType.Menu, "Type: Menu", "R2-Up R3-Down R4-Enter")]
        [InlineData(TemplateType.CtrlTable, "Type: Control table", "R3-Down R4-Enter")]
        [InlineData(TemplateType.AlarmVizuPage, "Type: AlarmVizuPage", "R2-Up R3-Down")]
        public void PageRowsNameTheTemplateAndTheSoftKeysItReports(TemplateType template, string type, string keys)
        {
            KP_Application application = KeypadSample.Load(ManagementLevel.ML7).DisplayConfiguration;
            var page = KeypadSample.Page("P", template, "Help", ScrollType.FOOTER);
            // Four labelled items are added, which gives the page its soft-key labels. The key
            // rows are expected to read "R1-Back" through "R4-Enter".
            foreach (string label in new[] { "X#Back", "X#Up", "X#Down", "X#Enter" })
            {
                KeypadSample.Item(page, new Label(label));
            }

            var write = new KP_Function { FunctionId = FunctionType.SET_VALUE };
            write.Parameters.Add(KeypadSample.Word(11));
            write.Parameters.Add(new WordValue { Value = 42 });
            // R3 writes 42 to word 11; the report is expected to name this function WRITE_VALUE.
            page.Actions.Add(new KP_Action { Event = EventType.R3_Button, DoAction = write });
            // R4, Ok, R2 and R1 all navigate to "Menu". No expected key list contains an Ok row,
            // and each template drops its own soft keys.
            foreach (EventType button in new[] { EventType.R4_Button, EventType.Ok_Button, EventType.R2_Button, EventType.R1_Button })
            {
                page.Actions.Add(new KP_Action { Event = button, DoAction = new KP_Navigation { Name = "Menu" } });
            }

            var data = new ReportDisplayPageMonitorData(page);
            // Footer events are read separately from the constructor and need the destination list
            // to name the target page.
            data.ReadPageFooterEvents(page, Destinations(application));
            string[] rows = Texts(data.ToPageInfos());

            Assert.Equal(type, rows[0]);
            // Row 0 is the type row and the key rows start at index 5. The key name is the text
            // before the first ':', for example "R3-Down".
            Assert.Equal(keys, string.Join(" ", rows.Skip(5).Select(row => row.Substring(0, row.IndexOf(':')))));
            Assert.Equal("R3-Down: WRITE_VALUE %MW11 42", rows.Single(row => row.StartsWith("R3")));
            // Every remaining key row ends with the Destinations text for "Menu", "Page Menu".
            Assert.All(rows.Skip(5).Where(row => !row.StartsWith("R3")), row => Assert.EndsWith(": Navigation: Page Menu", row));
        }
        /// <summary>
        /// System labels read as their text, user labels as their key when the display is
        /// multilingual; other texts as they are.
        /// </summary>
        [Theory]
        [InlineData(false, "X#On", "C#Shut", "ON", "C#Shut")]
        [InlineData(true, "X#On", "C#Shut", "ON", "[Shut]")]
        [InlineData(false, "X#Nowhere", "Plain", "X#Nowhere", "Plain")]
        [InlineData(true, "X#Nowhere", "Plain", "[Nowhere]", "Plain")]
        public void ControlTableTextsShowTheLabelsOfTheLanguageSetting(bool multilingual, string on, string off, string textOn, string textOff)
        {
            // The load callback sets MultilingualSupport to 1 or 0 before the control table page
            // (index 2) is taken.
            KP_Page page = KeypadSample.Load(ManagementLevel.ML7, project => project.DisplayConfiguration.MultilingualSupport = (byte)(multilingual ? 1 : 0)).DisplayConfiguration.Pages[2];
            // Removes the sample's objects, so the only control table row is the one Switch adds.
            page.Zones[0].Objects.Clear();
            Switch(page, on, off);
            // This selectable object has no attributes; Single below expects it to produce no
            // element.
            page.Zones[0].Objects.Add(new KP_Object { IsSelectable = new BitValue(true) });

            CtrlTableItemData item = new ReportDisplayPageCtrlTableData(page).Elements.Cast<CtrlTableItemData>().Single();

            Assert.Equal(new[] { "%Q0.3", textOn, textOff, "No" }, new[] { item.Variable, item.TextOn, item.TextOff, item.WriteAccess });
        }

        [Fact]
        public void MonitorListsTheVariablesWithTheirHexFlagAndWriteAccess()
        {
            KP_Page page = KeypadSample.Load(ManagementLevel.ML7).DisplayConfiguration.Pages[1];
            // Selectable with HexFlag set, so the expected row is "Code %MW3 Yes Yes": hex shown
            // and writable.
            KeypadSample.Item(page, new Text("Code"), new MemoryValue { TypeMemory = MemoryType.AO_STD_MW, Address = 3, HexFlag = true }, new Text("")).IsSelectable = new BitValue(true);
            // Hex but not selectable, so the expected row is "Out %Q0.1 Yes No".
            KeypadSample.Item(page, new Text("Out"), new IoValue { TypeIO = IOType.AO_IO_Q, Channel = 1, HexFlag = true }, new Text(""));
            // The item has only two objects, and no row for "Short" is expected; only the sample's
            // "Speed" row and the two above appear.
            KeypadSample.Item(page, new Text("Short"), KeypadSample.Word(4));

            var rows = new ReportDisplayPageMonitorData(page).Elements.Cast<MonitorItemData>().Select(m => string.Join(" ", m.Text, m.Variable, m.HexFlag, m.WriteAccess));

            Assert.Equal(new[] { "Speed %MW10 No No", "Code %MW3 Yes Yes", "Out %Q0.1 Yes No" }, rows);
        }

        [Theory]
        [InlineData(true, 1, "Password: 1234", "Home page: Monitor")]
        [InlineData(false, 9, "Home page: ", "F1 key: ")]
        public void GeneralPropertiesShowThePasswordOnlyWhenAskedAndAnExistingHomePage(bool showPassword, byte home, string fourth, string fifth)
        {
            KP_Application application = KeypadSample.Load(ManagementLevel.ML7, project =>
            {
                project.DisplayConfiguration.Password = 1234;
                // Index 1 is the monitor page. Index 9 matches no page, so "Home page: " is
                // expected empty.
                project.DisplayConfiguration.HomePageIndex = home;
                project.DisplayConfiguration.Actions.Add(new KP_Action { Event = EventType.F2_Button, DoAction = new KP_Navigation { Name = "Graph" } });
            }).DisplayConfiguration;

            // With showPassword false the password row is left out, so the home page moves from
            // row 4 to row 3 and F1 from row 5 to row 4.
            string[] rows = Texts(new ReportDisplayGeneralPropertiesData(application, showPassword).ToValues());

            Assert.Equal(new[] { fourth, fifth, "F2 key: Navigation: Graph" }, new[] { rows[3], rows[4], rows.Last() });
        }

        [Theory]
        [InlineData(ReportDisplayAlarmData.EAlarmInfo.All, "Variable Symbol Alarm text Comment")]
        [InlineData(ReportDisplayAlarmData.EAlarmInfo.Symbol | ReportDisplayAlarmData.EAlarmInfo.Comment, "Variable Symbol Comment")]
        [InlineData(ReportDisplayAlarmData.EAlarmInfo.None, "Variable")]
        public void AlarmRowsListTheVariableAndTheChosenInfos(ReportDisplayAlarmData.EAlarmInfo infos, string keys)
        {
            KP_Application application = KeypadSample.Load(ManagementLevel.ML7).DisplayConfiguration;
            var alarms = new ReportDisplayAlarmsData(application.Pages[4]);
            // The symbol is null and infos selects which optional rows appear. The Variable row is
            // always expected, even for None.
            alarms.Add(new ReportDisplayAlarmData(application.AlarmBits[0], null, "Motor", infos));

            var rows = alarms.ToValues().Cast<ReportDisplayAlarmData>().Single().ToValues().Cast<KeyValueData>();

            // Keys are compared without their trailing ": " separator.
            Assert.Equal(keys, string.Join(" ", rows.Select(row => row.Key.TrimEnd(':', ' '))));
            // Contains looks alarms up by address; only %M5 is present.
            Assert.True(alarms.Contains("%M5"));
            Assert.False(alarms.Contains("%M6"));
        }

        [Fact]
        public void LabelRowsListTheActivatedLanguagesAndTheTranslationsOfOne()
        {
            // The Multilingual callback gives the user labels two activated languages.
            var labels = new ReportDisplayLabelsData(KeypadSample.Load(ManagementLevel.ML7, KeypadSample.Multilingual).DisplayUserLabelsConfiguration);

            Assert.Equal(new[] { "English (en)", "French (fr)" }, labels.ActivatedLanguages.Values);
            // The last language key is French, so each label key is paired with its French text,
            // in key order.
            Assert.Equal(new[] { "Bye: Au revoir", "Hello: Bonjour \u00e9t\u00e9" }, labels.GetLabelByCodeLanguage(labels.ActivatedLanguages.Keys.Last()).Select(kv => kv.Key + kv.Value));
        }
    }
}
