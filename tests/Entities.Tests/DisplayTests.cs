/*
 * Tests that the keypad display application, the screen file, the user labels file and the user
 * fonts file survive export and read back, all built from one sample. KeypadSample builds that
 * sample: Load puts the sample application into a host project, and Multilingual optionally adds
 * translations to it. Export and Import turn the application into three byte images and back,
 * using the fixed start addresses. The labels and fonts files are built with no arguments right
 * after a project load, so each test loads its project first. The tests then read the raw bytes at
 * fixed offsets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Display.UserLabelsInterfaces;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.FontsDefinitionFile;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile.Enum;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.UserLabels;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.UserLabelsDefinitionFile;
using JaldeMex.Automation.SoMachineBasic.Example;
using Xunit;
using Label = JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Label;
using Screen = JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile.Screen;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Tests
{
    /// <summary>
    /// The keypad display files.
    /// </summary>
    public class DisplayTests
    {
        [Theory]
        [InlineData(ManagementLevel.ML3)]
        [InlineData(ManagementLevel.ML7)]
        public void KeypadApplicationImagesReadBackEqual(ManagementLevel level)
        {
            // The sample application is loaded into a host project at the given level, and the
            // export works on the project's own instance.
            ProjectDescriptor project = KeypadSample.Load(level);
            KeypadSample.Images images = KeypadSample.Export(project.DisplayConfiguration);
            Assert.All(new[] { images.Application, images.Configuration, images.Memory }, image => Assert.NotEmpty(image));

            // Import uses the same level and start addresses as the export, so the offsets inside
            // the images resolve the same way.
            KP_Application back = KeypadSample.Import(level, images);

            // The pages come back in the order Application added them, each keeping its name and
            // template.
            Assert.Equal(new[] { "Menu", "Monitor", "Table", "Graph", "D#AlmV" }, back.Pages.Select(page => page.Name));
            Assert.Equal(new[] { TemplateType.Menu, TemplateType.Monitor, TemplateType.CtrlTable, TemplateType.BarGraph, TemplateType.AlarmVizuPage }, back.Pages.Select(page => page.TemplateId).ToArray());
            // Each of the three menu items carries one Ok action navigating to its target, in the
            // order of the foreach in Application.
            Assert.Equal(new[] { "Monitor", "Table", "Graph" }, back.Pages[0].Zones[0].Objects.Select(o => ((KP_Navigation)o.Actions[0].DoAction).Name));
            // This is the action on the control table item: the SET_VALUE function whose
            // parameters are word 11 and the value 42, expected to print as this text.
            Assert.Equal("WRITE_VALUE %MW11 42", back.Pages[2].Zones[0].Objects[0].Actions[0].DoAction.ToString());
            // The bar graph item had five values, so Item gave them the Definition, Value, Unit,
            // Min and Max attributes in that order.
            Assert.Equal(new[] { "Level", "%MW12", "%", "0", "100" }, back.Pages[3].Zones[0].Objects[0].Attributes.Select(a => a.DataObject.ToString()));
            Assert.Equal("Overheat", ((Text)back.AlarmBits[0].Message).TextValue);
            // The second alarm was built without a message, and it reads back as null rather than
            // as an empty text.
            Assert.Null(back.AlarmBits[1].Message);
            Assert.Equal(new[] { "en", "SCR0" }, new[] { back.Language, back.Pages[0].BackgroundName });
            // Everything the images hold is read back: the application read back gives the same images.
            KeypadSample.AssertSameImages(images, KeypadSample.Export(KeypadSample.Reload(back)));
        }

        [Fact]
        public void ScreenFileReadsBackAndRoundTripsThroughXml()
        {
            // The host is started without loading a project, since the screen file is built on its
            // own here.
            Host.Start();
            ScreenFile file = KeypadSample.ScreenFile();
            byte[] exported = file.Export();

            // Round trip at byte level: a file constructed from the exported bytes must export the
            // very same bytes.
            Assert.Equal(exported, new ScreenFile(exported).Export());

            // The XML round trip writes the file inside a "ScreenFile" element and reads it into a
            // new instance; its export must also match.
            var fromXml = XmlRoundTrip.Through(file, "ScreenFile");

            Assert.Equal(exported, fromXml.Export());

            // Truncation values are changed after the first export, to show that the bytes carry
            // them and do not reset them to defaults.
            file.TruncationsInformations.SmallFontTruncationInfo.ValueAttributeMaxSize = 12;
            file.TruncationsInformations.BigFontTruncationInfo.UnitAttributeMaxSize = 6;
            var back = new ScreenFile(file.Export());
            Assert.Equal("SCR0", back.Screens[0].ScreenName);
            // 12 and 6 were set just above, so reading them back proves both the small and the big
            // font entries are written.
            Assert.Equal(new[] { 12, 6 }, new[] { back.TruncationsInformations.SmallFontTruncationInfo.ValueAttributeMaxSize, back.TruncationsInformations.BigFontTruncationInfo.UnitAttributeMaxSize });
        }

        [Fact]
        public void UserLabelsFileHoldsEachActivatedLanguage()
        {
            // Only English and French are activated by Multilingual, so German texts must not
            // appear in the labels file.
            KeypadSample.Load(ManagementLevel.ML7, KeypadSample.Multilingual);

            // The file is built with no arguments right after the load, and its contents are the
            // labels that Multilingual set up.
            byte[] file = new UserLabelsFile().Export();

            // Keys are "language:mnemonic". "Bye" is present even though no page uses it, so this
            // file holds every label in each activated language, unlike the fonts file.
            var expected = new Dictionary<string, string>
            {
                { "en:Bye", "Bye" }, { "en:Hello", "Hello" }, { "fr:Bye", "Au revoir" }, { "fr:Hello", "Bonjour \u00e9t\u00e9" },
            };
            Assert.Equal(expected, KeypadSample.ReadLabels(file));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void UserFontsFileHoldsTheCharactersTheTextsUse(bool multilingual)
        {
            // The cast gives the conditional operator a type, because a method group and null have
            // none of their own.
            KeypadSample.Load(ManagementLevel.ML7, multilingual ? KeypadSample.Multilingual : (Action<ProjectDescriptor>)null);

            byte[] file = new UserFontsFile().Export();

            // Help texts always; then the plain texts of one language, or the translations of
            // the labels the pages use in the activated languages.
            var texts = new List<string> { "Main menu", "Watch", "Ctrl", "Bars", "Alarms" };
            // Multilingual example: the menu's Unit label "Hello" adds "Hello" and "Bonjour été".
            // "Bye" adds nothing because no page uses it, and German adds nothing because it is
            // not activated.
            texts.AddRange(multilingual
                ? new[] { "Hello", "Bonjour \u00e9t\u00e9" }
                : new[] { "Go Monitor", "Go Table", "Go Graph", "Speed", "rpm", "Pump", "Level", "%", "Overheat" });
            // The characters expected in the font are the distinct characters of all those texts,
            // sorted by code.
            char[] expected = texts.SelectMany(text => text).Distinct().OrderBy(c => c).ToArray();
            // The character count is a big-endian word at offset 6.
            int count = (file[6] << 8) | file[7];
            // Each character has a 14-byte record starting at offset 8, and its code is the
            // big-endian word at the record's start; for example, record 2 holds its code at bytes
            // 36 and 37.
            char[] characters = Enumerable.Range(0, count).Select(i => (char)((file[8 + (14 * i)] << 8) | file[9 + (14 * i)])).ToArray();
            Assert.Equal(expected, characters);
            // The file is an 8-byte header, the 14-byte records, and 8 more bytes at the end; for
            // 10 characters that is 8 + 140 + 8 = 156 bytes.
            Assert.Equal(file.Length, 8 + (14 * count) + 8);
            // Glyphs of 8 x 12 pixels drawn from a font: an "i" lights fewer pixels than an "M".
            Func<char, int> lit = c => file.Skip(10 + (14 * Array.IndexOf(characters, c))).Take(12).Sum(row => Convert.ToString(row, 2).Count(bit => bit == '1'));
            // Header bytes 3 to 5 must hold 8, 12 and 12.
            Assert.Equal(new byte[] { 8, 12, 12 }, file.Skip(3).Take(3));
            // The lit count sums the set bits of the 12 row bytes found at offset 2 of the
            // character's record.
            Assert.InRange(lit('i'), 1, lit('M') - 1);
            // Reading the file back must not throw.
            new UserFontsFile(file);
        }
    }

    /// <summary>
    /// The sample display application and screen file of the tests, and their export and import.
    /// </summary>
    internal static class KeypadSample
    {
        /// <summary>
        /// These start addresses are shared by Export and Import, so the images are laid out and
        /// read back at the same places.
        /// </summary>
        internal const uint ApplicationStart = 0x10000;
        internal const uint ConfigurationStart = 0x20000;
        internal const uint MemoryStart = 0x30000;

        /// <summary>
        /// Holds the three byte images that a display application exports.
        /// </summary>
        internal sealed class Images
        {
            internal byte[] Application;
            internal byte[] Configuration;
            internal byte[] Memory;
        }

        /// <summary>
        /// Loads a project holding the sample application, then lets <paramref name="change"/>
        /// change it.
        /// </summary>
        internal static ProjectDescriptor Load(ManagementLevel level, Action<ProjectDescriptor> change = null)
        {
            // The change runs after the sample application and an empty labels configuration are
            // loaded, so it can edit both.
            return Host.LoadProject(project =>
            {
                project.ManagementLevel = level;
                project.DisplayConfiguration.Load(Application());
                // An empty labels configuration is loaded, so no label left over from an earlier
                // test reaches the files.
                project.DisplayUserLabelsConfiguration.Load(new DisplayUserLabelsConfiguration());
                change?.Invoke(project);
            });
        }

        /// <summary>
        /// Puts a read back application in the project, in place of the one exported.
        /// </summary>
        internal static KP_Application Reload(KP_Application application)
        {
            // The read-back application is loaded into the instance the current project owns, and
            // that instance is returned instead of the argument.
            KP_Application current = SoMachineBasicContext.Instance.CurrentProject.DisplayConfiguration;
            current.Load(application);
            return current;
        }

        /// <summary>
        /// A menu leading to a monitor, a control table and a bar graph page, and an alarm page;
        /// an application action and an alarm.
        /// </summary>
        internal static KP_Application Application()
        {
            // Home page index 0 is the menu, which is the first page added below.
            var application = new KP_Application { HomePageIndex = 0, Language = "en" };
            var menu = Page("Menu", TemplateType.Menu, "Main menu", ScrollType.STANDARD_SCROLL);
            menu.BackgroundName = "SCR0";
            // Each menu item gets the Id of its own index in the zone: Item has already added it,
            // so Count - 1 is 0, 1 and 2 in turn.
            foreach (string target in new[] { "Monitor", "Table", "Graph" })
            {
                KP_Object item = Item(menu, new Text("Go " + target));
                item.Id = menu.Zones[0].Objects.Count - 1;
                item.Actions.Add(new KP_Action { Event = EventType.Ok_Button, DoAction = new KP_Navigation { Name = target } });
            }

            var monitor = Page("Monitor", TemplateType.Monitor, "Watch", ScrollType.STANDARD_SCROLL);
            // Four values, so the date takes the Min attribute after Definition, Value and Unit.
            Item(monitor, new Text("Speed"), Word(10), new Text("rpm"), new DateSystem { DateFormat = DateFormat.DMY });
            monitor.Actions.Add(new KP_Action { Event = EventType.Esc_Button, DoAction = new KP_Navigation { Name = "Menu" } });

            var table = Page("Table", TemplateType.CtrlTable, "Ctrl", ScrollType.STANDARD_SCROLL);
            var write = new KP_Function { FunctionId = FunctionType.SET_VALUE };
            write.Parameters.Add(Word(11));
            write.Parameters.Add(new WordValue { Value = 42 });
            // The pump item shows an output channel, and its R1 action writes 42 to word 11.
            Item(table, new Text("Pump"), new IoValue { TypeIO = IOType.AO_IO_Q, Channel = 2 })
                .Actions.Add(new KP_Action { Event = EventType.R1_Button, DoAction = write });

            var graph = Page("Graph", TemplateType.BarGraph, "Bars", ScrollType.BARGRAPH_VUMETER);
            Item(graph, new Text("Level"), Word(12), new Text("%"), new WordValue { Value = 0 }, new WordValue { Value = 100 });

            // The alarm page is built without any zone.
            var alarms = new KP_Page { Name = "D#AlmV", TemplateId = TemplateType.AlarmVizuPage, HelpText = "Alarms" };

            foreach (KP_Page page in new[] { menu, monitor, table, graph, alarms })
            {
                application.Pages.Add(page);
            }

            // An application-wide Home action leads back to the menu.
            application.Actions.Add(new KP_Action { Event = EventType.Home_Button, DoAction = new KP_Navigation { Name = "Menu" } });
            application.AlarmBits.Add(new KP_Alarm { Bit = new MemoryValue { TypeMemory = MemoryType.AO_STD_M, Address = 5 }, Message = new Text("Overheat") });
            // This second alarm has no message, and the round trip test expects that absence to
            // survive.
            application.AlarmBits.Add(new KP_Alarm { Bit = new MemoryValue { TypeMemory = MemoryType.AO_STD_M, Address = 6 } });
            return application;
        }

        /// <summary>
        /// Multilingual labels: two of the languages activated, a label on the menu.
        /// </summary>
        internal static void Multilingual(ProjectDescriptor project)
        {
            project.DisplayConfiguration.MultilingualSupport = 1;
            // The menu's first item had a single Value attribute; a Unit attribute naming the
            // label "C#Hello" is added to it, which brings "Hello" into the fonts file.
            project.DisplayConfiguration.Pages[0].Zones[0].Objects[0].Attributes.Add(new KP_Attribute(KP_AttributeTypeEnum.Unit, new Label("C#Hello")));
            foreach (var language in project.DisplayUserLabelsConfiguration.Languages)
            {
                // Every other language is set to not activated, so the result does not depend on
                // the defaults.
                language.IsActivated = language.Code == UserLabelLanguageCode.English || language.Code == UserLabelLanguageCode.French;
            }

            var hello = project.DisplayUserLabelsConfiguration.Translations.Add("Hello");
            hello[UserLabelLanguageCode.English] = "Hello";
            hello[UserLabelLanguageCode.French] = "Bonjour \u00e9t\u00e9";
            // German is translated but left inactive, so this text must stay out of both files.
            hello[UserLabelLanguageCode.German] = "Hallo";
            var bye = project.DisplayUserLabelsConfiguration.Translations.Add("Bye");
            bye[UserLabelLanguageCode.English] = "Bye";
            bye[UserLabelLanguageCode.French] = "Au revoir";
        }

        internal static KP_Page Page(string name, TemplateType template, string help, ScrollType zoneType)
        {
            var page = new KP_Page { Name = name, TemplateId = template, HelpText = help };
            // The zone takes the template's numeric value as its Id, and each page has exactly
            // this one zone.
            page.Zones.Add(new KP_Zone { Id = (int)template, Type = zoneType, NbVisibleElements = 2 });
            return page;
        }

        internal static KP_Object Item(KP_Page page, params IDataObject[] values)
        {
            // Items are selectable on every page except Monitor pages.
            var item = new KP_Object { IsVisible = new BitValue(true), IsSelectable = new BitValue(page.TemplateId != TemplateType.Monitor) };
            var types = new[] { KP_AttributeTypeEnum.Definition, KP_AttributeTypeEnum.Value, KP_AttributeTypeEnum.Unit, KP_AttributeTypeEnum.Min, KP_AttributeTypeEnum.Max };
            for (int i = 0; i < values.Length; i++)
            {
                // A lone value becomes the Value attribute; otherwise the values map by position
                // to Definition, Value, Unit, Min and Max, so at most five fit.
                item.Attributes.Add(new KP_Attribute(values.Length == 1 ? KP_AttributeTypeEnum.Value : types[i], values[i]));
            }

            page.Zones[0].Objects.Add(item);
            return item;
        }

        internal static MemoryValue Word(int address)
        {
            return new MemoryValue { TypeMemory = MemoryType.AO_STD_MW, Address = address };
        }

        internal static Images Export(KP_Application application, uint applicationStart = ApplicationStart)
        {
            uint applicationSize, configurationSize, memorySize;
            // The sizes are fetched before the buffers are built, and they are then checked
            // against the lengths of the buffers.
            application.PrepareExportAndGetSize(out applicationSize, out configurationSize, out memorySize);
            var images = new Images();
            // The export must report success, and it fills the three images through out
            // parameters.
            Assert.True(application.GetExportBuffer(applicationStart, ConfigurationStart, MemoryStart, out images.Application, out images.Configuration, out images.Memory));
            Assert.Equal(new[] { applicationSize, configurationSize, memorySize }, new[] { images.Application, images.Configuration, images.Memory }.Select(image => (uint)image.Length));
            return images;
        }

        internal static KP_Application Import(ManagementLevel level, Images images, uint applicationStart = ApplicationStart)
        {
            var application = new KP_Application();
            // The three images are read with the start addresses that Export used.
            application.LoadFromBuffer(level, images.Application, applicationStart, images.Configuration, ConfigurationStart, images.Memory, MemoryStart);
            return application;
        }

        internal static void AssertSameImages(Images expected, Images actual)
        {
            Assert.Equal(expected.Application, actual.Application);
            Assert.Equal(expected.Configuration, actual.Configuration);
            Assert.Equal(expected.Memory, actual.Memory);
        }

        /// <summary>
        /// Two screens, each with its configuration, a zone holding every kind of part, a
        /// background object, a widget and a scroll bar.
        /// </summary>
        internal static ScreenFile ScreenFile()
        {
            var file = new ScreenFile();
            // The two screens differ by s in their line, zone, offset and scroll bar values, so
            // the screens cannot be mixed up without the bytes changing.
            for (int s = 0; s < 2; s++)
            {
                var screen = new Screen();
                screen.Configuration.BackgroundLines.Add(new BackgroundLine { HorizontalPosition = 1, VerticalPosition = 2 + s, Width = 100, Height = 1 });
                screen.Configuration.ForegroundZones.Add(new ForegroundZone(0, 10, 120, 40, 3));
                // Zone ids start at 1, and each screen's scroll bar below attaches to its own zone
                // id.
                var zone = new Zone { ZoneId = s + 1 };
                zone.ObjectsInfo.Add(new ObjectInfo(2, 3, 1));
                zone.ObjectsInfo.Add(new ObjectInfo(2, 13, 2));
                zone.Attributes.Type.TypeAttribute = AttributeTypeEnum.Definition | AttributeTypeEnum.Value;
                zone.Attributes.Alignments.Add(new AttributeAlignment(AlignmentType.Left));
                zone.Attributes.Alignments.Add(new AttributeAlignment(AlignmentType.Right));
                zone.Attributes.FontsSize.Add(new AttributeFont(FontSize.Small));
                zone.Attributes.FontsSize.Add(new AttributeFont(FontSize.Big));
                zone.Attributes.Offsets.Add(new AttributeOffset(1, 2));
                zone.Attributes.Offsets.Add(new AttributeOffset(300, 4));
                zone.ObjectZone = new ObjectZone { Width = 120, Height = 10, HorizontalOffset = 3, VerticalOffset = 4 + s };
                zone.DisplayMode = new DisplayMode { Mode = DisplayModeType.Standard, SelectedMode = SelectedModeType.ReverseVideo, HorizontalOffset = 1 };
                zone.ListValue = new ListValue { Alignment = AlignmentType.Center, HorizontalOffset = 5, VerticalOffset = 6 };
                screen.Zones.Add(zone);
                screen.BackgroundObjects.Add(new BackgroundObject { ObjectType = BackgroundObjectType.Type66, HorizontalOffset = 4, Data = new byte[] { 1, 2, 3 } });
                screen.Widgets.Add(new Widget { WidgetType = WidgetType.Bargraph, HorizontalPosition = 10, VerticalPosition = 20 });
                screen.ScrollBars.Add(new ScrollBar { HorizontalPosition = 120, Width = 4, Height = 40, Orientation = Orientation.Vertical, AttachedZoneId = s + 1 });
                // The first screen is named "SCR0", the name the sample menu page uses as its
                // background.
                file.Screens.Add(new ScreenSummary { ScreenName = "SCR" + s, Screen = screen });
            }

            return file;
        }

        /// <summary>
        /// Reads a user labels file: "language:mnemonic" to text.
        /// </summary>
        internal static Dictionary<string, string> ReadLabels(byte[] file)
        {
            // The file's words are big-endian: bytes 0x01 and 0x2C give 300.
            Func<int, int> word = offset => (file[offset] << 8) | file[offset + 1];
            // Byte 3 holds the number of languages and word 4 the number of mnemonics; word 6 is
            // the offset of a table holding one name offset per mnemonic.
            int mnemonics = word(4);
            var labels = new Dictionary<string, string>();
            for (int language = 0; language < file[3]; language++)
            {
                // Each language has a 4-byte entry from offset 8: a two-letter ASCII code, then
                // the offset of its table of text offsets. The second language, for example, has
                // its code at bytes 12 and 13 and its table offset at 14.
                string code = Encoding.ASCII.GetString(file, 8 + (4 * language), 2);
                int texts = word(10 + (4 * language));
                for (int m = 0; m < mnemonics; m++)
                {
                    int name = word(word(6) + (2 * m));
                    int text = word(texts + (2 * m));
                    // Names end at a zero byte and are decoded with code page 1252; texts are
                    // big-endian UTF-16 and end at a zero word.
                    int nameEnd = Array.IndexOf(file, (byte)0, name);
                    int textEnd = text;
                    while (word(textEnd) != 0)
                    {
                        textEnd += 2;
                    }

                    // The dictionary's Add throws on a repeated key, so a language or mnemonic
                    // that appears twice fails the test.
                    labels.Add(code + ":" + Encoding.GetEncoding(1252).GetString(file, name, nameEnd - name), Encoding.BigEndianUnicode.GetString(file, text, textEnd - text));
                }
            }

            return labels;
        }
    }
}
