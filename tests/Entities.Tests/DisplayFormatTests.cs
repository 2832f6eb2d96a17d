/*
 * Tests the binary images that the keypad display configuration is exported to and imported from.
 * KeypadSample loads a sample project at a management level, exports its display configuration,
 * and imports the images back. The application image holds little-endian absolute pointers counted
 * from a start address. The UMS files inside it hold big-endian 16-bit offsets and end with a
 * CRC-16/MODBUS trailer. The tests check the record layout, that pointers move with the start
 * address, that field and size limits throw ExportException, that exports repeat byte for byte,
 * and that an import exports back to the same images.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Entities.Display;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.FontsDefinitionFile;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.UserLabelsDefinitionFile;
using JaldeMex.Automation.SoMachineBasic.Example;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Tests
{
    /// <summary>
    /// The rules the keypad display formats rest on, and the faults of their import.
    /// </summary>
    public class DisplayFormatTests
    {
        /// <summary>
        /// Absolute addresses in the application image are this start plus a byte offset, so every
        /// read below uses offset = address − Start.
        /// </summary>
        private const uint Start = KeypadSample.ApplicationStart;

        [Theory]
        [InlineData(ManagementLevel.ML3, 80)]
        [InlineData(ManagementLevel.ML7, 156)]
        public void ApplicationImageHoldsItsRecordsInOrderAndItsFilesAfterThem(ManagementLevel level, int headerSize)
        {
            // ML7 adds the multilingual setup and the user labels and fonts files; the page
            // records begin at byte 80 for ML3 and at byte 156 for ML7.
            bool fl7 = level == ManagementLevel.ML7;
            ProjectDescriptor project = KeypadSample.Load(level, fl7 ? KeypadSample.Multilingual : (Action<ProjectDescriptor>)null);
            byte[] image = KeypadSample.Export(project.DisplayConfiguration).Application;
            // Reads the little-endian 32-bit value stored at an absolute address; for example,
            // at(Start + 4) reads image bytes 4 to 7.
            Func<long, uint> at = address => BitConverter.ToUInt32(image, (int)(address - Start));

            // 32-bit pointers, little-endian: the pages follow the header, 32 bytes each with the
            // name at byte 16, and the zones follow the pages.
            uint pages = at(Start + 4);
            Assert.Equal(Start + (uint)headerSize, pages);
            // The page count is a 16-bit value at byte 64, and the sample has five pages.
            Assert.Equal(5, BitConverter.ToUInt16(image, 64));
            // Each name is up to 7 ASCII bytes padded with zeros; for example, the name of page 2
            // starts at headerSize + 64 + 16.
            Assert.Equal(new[] { "Menu", "Monitor", "Table", "Graph", "D#AlmV" }, Enumerable.Range(0, 5).Select(i => Encoding.ASCII.GetString(image, headerSize + (32 * i) + 16, 7).TrimEnd('\0')));
            uint zones = at(pages + 4);
            Assert.Equal(pages + (5 * 32), zones);

            // The first menu object: isSelectable and isVisible each hold a bit value of 1
            // (BIT_FIXED_VALUE, 8) in place of an address; unused bytes are 0.
            uint objects = at(zones);
            Assert.Equal(new byte[] { 1, 0, 0, 0, 8, 0, 0, 0, 1, 0, 0, 0, 8, 0, 0, 0 }, image.Skip((int)(objects - Start)).Take(16));

            // Then the files: size, MD5 (hex) and address of each, one after the other up to the end.
            var files = new List<Tuple<int, byte[]>> { Tuple.Create(24, project.DisplayConfiguration.ScreenDefinitionFile.Export()) };
            // The labels and fonts files are listed only at ML7. Each pair holds the header offset
            // of a file's entry and the bytes that file exports on its own.
            if (fl7)
            {
                files.Add(Tuple.Create(76, new UserLabelsFile().Export()));
                files.Add(Tuple.Create(116, new UserFontsFile().Export()));
            }

            // The first file's address is at Start + 60, and each later file must begin exactly
            // where the previous one ends.
            uint next = at(Start + 60);
            foreach (Tuple<int, byte[]> file in files)
            {
                // The address field comes 36 bytes after the entry's 4-byte size, just past the
                // 32-character hash.
                uint address = at(Start + file.Item1 + 36);
                Assert.Equal(next, address);
                Assert.Equal((uint)file.Item2.Length, at(Start + file.Item1));
                Assert.Equal(file.Item2, image.Skip((int)(address - Start)).Take(file.Item2.Length));
                using (MD5 md5 = MD5.Create())
                {
                    // The hash is compared as 32 lower-case hex ASCII characters, two for each MD5
                    // byte.
                    string hash = string.Concat(md5.ComputeHash(file.Item2).Select(b => b.ToString("x2")));
                    Assert.Equal(hash, Encoding.ASCII.GetString(image, file.Item1 + 4, 32));
                }

                next = address + (uint)file.Item2.Length;
            }

            // The last file must end exactly at the end of the image, so nothing follows it.
            Assert.Equal(Start + (uint)image.Length, next);
        }

        [Fact]
        public void PointersFollowTheStartAddress()
        {
            ProjectDescriptor project = KeypadSample.Load(ManagementLevel.ML3);
            KeypadSample.Images images = KeypadSample.Export(project.DisplayConfiguration);
            const uint moved = Start + 0x8000;
            KeypadSample.Images movedImages = KeypadSample.Export(project.DisplayConfiguration, moved);

            // Only absolute pointers change, each by the move.
            Assert.Equal(images.Application.Length, movedImages.Application.Length);
            // Every aligned 32-bit word is compared, and each difference is taken as a signed
            // long, so a pointer that moved down would also show.
            List<long> changes = Enumerable.Range(0, images.Application.Length / 4)
                .Where(i => BitConverter.ToUInt32(images.Application, 4 * i) != BitConverter.ToUInt32(movedImages.Application, 4 * i))
                .Select(i => (long)BitConverter.ToUInt32(movedImages.Application, 4 * i) - BitConverter.ToUInt32(images.Application, 4 * i))
                .ToList();
            Assert.NotEmpty(changes);
            Assert.All(changes, change => Assert.Equal(0x8000L, change));

            // Read at the moved address (still below the configuration and memory images), the
            // application is the same.
            KeypadSample.Reload(KeypadSample.Import(ManagementLevel.ML3, movedImages, moved));
            // Exporting the reloaded configuration at the default start must give the original
            // images again.
            KeypadSample.AssertSameImages(images, KeypadSample.Export(project.DisplayConfiguration));
        }

        [Theory]
        [InlineData("ST", 0xDD010000u)]
        [InlineData("UL", 0xDD010400u)]
        [InlineData("UF", 0xDD010400u)]
        public void UmsFilesHoldTheirSizeBigEndianAndEndWithCrcAndFrame(string type, uint version)
        {
            KeypadSample.Load(ManagementLevel.ML7, KeypadSample.Multilingual);
            byte[] file = type == "ST" ? KeypadSample.ScreenFile().Export() : type == "UL" ? new UserLabelsFile().Export() : new UserFontsFile().Export();

            // The last 8 bytes are the trailer, all big-endian: a 2-byte CRC, a 2-character file
            // type, then the 4-byte version.
            int end = file.Length - 8;
            // Bytes 1 and 2 hold the total length including the trailer, which limits a file to
            // 65535 bytes.
            Assert.Equal(file.Length, (file[1] << 8) | file[2]);
            // The CRC covers every byte before the trailer and is stored high byte first.
            Assert.Equal(Crc16Modbus(file, end), (file[end] << 8) | file[end + 1]);
            Assert.Equal(type, Encoding.ASCII.GetString(file, end + 2, 2));
            Assert.Equal(version, (uint)((file[end + 4] << 24) | (file[end + 5] << 16) | (file[end + 6] << 8) | file[end + 7]));
        }

        [Fact]
        public void ScreenFileAddressesAreBigEndianOffsetsToItsRecords()
        {
            Host.Start();
            byte[] file = KeypadSample.ScreenFile().Export();
            // Reads the big-endian 16-bit offset at a byte position of the file.
            Func<int, int> word = offset => (file[offset] << 8) | file[offset + 1];

            // Header, then 9-byte summaries (7-byte name, screen address), then the address of the
            // truncation list, which is the last record before the CRC.
            Assert.Equal(2, file[3]);
            Assert.Equal("SCR1", Encoding.ASCII.GetString(file, 13, 7).TrimEnd('\0'));
            // The truncation list takes the 28 bytes right before the trailer, and each of them
            // holds 230.
            Assert.Equal(file.Length - 8 - 28, word(22));
            Assert.All(file.Skip(word(22)).Take(28), b => Assert.Equal(230, b));

            // Screen: configuration address, zone count and addresses, ...
            int screen = word(11);
            // Each record is reached only through the offsets read here, so the asserted bytes
            // hold wherever the file places them.
            int configuration = word(screen);
            Assert.Equal(new byte[] { 1, 2, 100, 1 }, file.Skip(word(configuration + 1)).Take(4));
            Assert.Equal(1, file[screen + 2]);
            int zone = word(screen + 3);
            Assert.Equal(new byte[] { 1, 2 }, file.Skip(zone).Take(2));
            Assert.Equal(new byte[] { 2, 3, 1, 2, 13, 2 }, file.Skip(word(zone + 2)).Take(6));
        }

        /// <summary>
        /// Each field is set to its maximum, which must export, then to one more, which must throw
        /// the overflow message naming the field and the maximum.
        /// </summary>
        [Theory]
        [InlineData("HorizontalPosition", 255)]
        [InlineData("ZoneId", 255)]
        [InlineData("Width", 65535)]
        [InlineData("Number of screens", 255)]
        public void ScreenFieldAboveItsMaximumStopsTheExport(string field, int maximum)
        {
            Host.Start();
            ScreenFile file = KeypadSample.ScreenFile();
            Action<int> set;
            switch (field)
            {
                case "HorizontalPosition":
                    set = value => file.Screens[1].Screen.Widgets[0].HorizontalPosition = value;
                    break;
                case "ZoneId":
                    set = value => file.Screens[0].Screen.Zones[0].ZoneId = value;
                    break;
                case "Width":
                    set = value => file.Screens[0].Screen.Zones[0].ObjectZone.Width = value;
                    break;
                default:
                    // Adds summaries until the count reaches the value; each is named "S" plus the
                    // count before it is added, so the names stay distinct.
                    set = value =>
                    {
                        while (file.Screens.Count < value)
                        {
                            file.Screens.Add(new ScreenSummary { ScreenName = "S" + file.Screens.Count });
                        }
                    };
                    break;
            }

            set(maximum);
            file.Export();
            set(maximum + 1);
            var exception = Assert.Throws<ExportException>(() => file.Export());
            Assert.Equal(string.Format(DisplayResources.Overflow, field, maximum), exception.Message);
        }

        /// <summary>
        /// 255 objects of 255 data bytes give 65025 bytes of data alone, and with their records the
        /// file grows past what 16-bit offsets reach.
        /// </summary>
        [Fact]
        public void ScreenFileBeyondSixteenBitAddressesStopsTheExport()
        {
            Host.Start();
            var screen = new Screen();
            for (int i = 0; i < 255; i++)
            {
                screen.BackgroundObjects.Add(new BackgroundObject { HorizontalOffset = i, Data = new byte[255] });
            }

            var file = new ScreenFile();
            file.Screens.Add(new ScreenSummary { ScreenName = "BIG", Screen = screen });

            var exception = Assert.Throws<ExportException>(() => file.Export());
            Assert.Equal(DisplayResources.FileTooLong, exception.Message);
        }

        /// <summary>
        /// An export must leave no state behind that changes a later export of the same
        /// configuration.
        /// </summary>
        [Fact]
        public void SecondExportGivesTheSameBytes()
        {
            ProjectDescriptor project = KeypadSample.Load(ManagementLevel.ML7, KeypadSample.Multilingual);
            KeypadSample.Images first = KeypadSample.Export(project.DisplayConfiguration);

            // Another application exported in between leaves nothing behind.
            var other = KeypadSample.Application();
            // Removing a page makes the other application's records differ, so anything left over
            // from its export would show in the comparison.
            other.Pages.RemoveAt(0);
            KeypadSample.Export(other);

            KeypadSample.AssertSameImages(first, KeypadSample.Export(project.DisplayConfiguration));
        }

        [Theory]
        [InlineData("inactive action")]
        [InlineData("no visibility")]
        public void ImportReadsBackWhatWasWritten(string change)
        {
            ProjectDescriptor project = KeypadSample.Load(ManagementLevel.ML7, loaded =>
            {
                KP_Page monitor = loaded.DisplayConfiguration.Pages[1];
                if (change == "inactive action")
                {
                    // An action with no event is not written.
                    monitor.Actions.Insert(0, new KP_Action { Event = EventType.NA, DoAction = new KP_Navigation { Name = "Table" } });
                    monitor.Actions.Add(new KP_Action { Event = EventType.F1_Button, DoAction = new KP_Navigation { Name = "Graph" } });
                }
                else
                {
                    // Both properties left null must come back as null on import rather than as a
                    // value.
                    monitor.Zones[0].Objects[0].IsVisible = null;
                    monitor.Zones[0].Objects[0].IsSelectable = null;
                }
            });
            KeypadSample.Images images = KeypadSample.Export(project.DisplayConfiguration);

            KP_Application back = KeypadSample.Import(ManagementLevel.ML7, images);

            Assert.Equal(5, back.Pages.Count);
            if (change == "inactive action")
            {
                // The NA action is dropped on export, which leaves the page's Esc_Button action
                // and the added F1_Button action.
                Assert.Equal(new[] { "Esc_Button Menu", "F1_Button Graph" }, back.Pages[1].Actions.Select(a => a.Event + " " + ((KP_Navigation)a.DoAction).Name));
            }
            else
            {
                Assert.Null(back.Pages[1].Zones[0].Objects[0].IsVisible);
                Assert.Null(back.Pages[1].Zones[0].Objects[0].IsSelectable);
            }

            // Reloading the imported application and exporting it must rebuild the same images,
            // which closes the round trip.
            KeypadSample.AssertSameImages(images, KeypadSample.Export(KeypadSample.Reload(back)));
        }

        [Fact]
        public void SecondImportNamesNavigationTargetsFromItsOwnPages()
        {
            ProjectDescriptor project = KeypadSample.Load(ManagementLevel.ML3);
            KeypadSample.Import(ManagementLevel.ML3, KeypadSample.Export(project.DisplayConfiguration));
            // After Menu moves to third place, the second import must resolve each navigation
            // target against these reordered pages and not against the pages of the first import.
            project.DisplayConfiguration.Pages.Move(0, 2);

            KP_Application back = KeypadSample.Import(ManagementLevel.ML3, KeypadSample.Export(project.DisplayConfiguration));

            Assert.Equal("Menu", back.Pages[2].Name);
            Assert.Equal(new[] { "Monitor", "Table", "Graph" }, back.Pages[2].Zones[0].Objects.Select(o => ((KP_Navigation)o.Actions[0].DoAction).Name));
            Assert.Equal("Menu", ((KP_Navigation)back.Pages[0].Actions[0].DoAction).Name);
        }

        [Fact]
        public void PageWithoutHelpTextExportsWithItsFonts()
        {
            // The monitor page loses its help text, and the export must still write the fonts
            // file.
            ProjectDescriptor project = KeypadSample.Load(ManagementLevel.ML7, loaded => loaded.DisplayConfiguration.Pages[1].HelpText = null);

            KeypadSample.Export(project.DisplayConfiguration);

            byte[] fonts = new UserFontsFile().Export();
            // The length is 8 bytes before the fonts, then 14 bytes per font (the count is
            // big-endian at bytes 6 and 7), then the 8-byte trailer; with 3 fonts that is 58
            // bytes.
            Assert.Equal(8 + (14 * ((fonts[6] << 8) | fonts[7])) + 8, fonts.Length);
        }

        /// <summary>
        /// CRC-16/MODBUS (reflected polynomial 0xA001, initial value 0xFFFF), bit by bit.
        /// </summary>
        private static int Crc16Modbus(byte[] data, int length)
        {
            // Starts at 0xFFFF. Each byte is XORed into the low bits, then eight right shifts
            // follow, each XORed with 0xA001 when the bit shifted out is 1. A length of 0 returns
            // 0xFFFF.
            int crc = 0xFFFF;
            for (int i = 0; i < length; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1;
                }
            }

            return crc;
        }
    }
}
