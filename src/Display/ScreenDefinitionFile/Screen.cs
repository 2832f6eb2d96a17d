/*
 * Reads and writes one screen record of the screen definition file: a configuration address, a
 * count-prefixed list of zone addresses, a count and start address for background objects and
 * another for widgets, and a count-prefixed list of scroll-bar addresses. On load, each stored
 * address goes through EndianSwap and the child it points at is parsed from the same byte array.
 * On export, addToExportBuffer registers the children and then this record, and getExportData
 * writes the children's Position values into the address slots. The static UpdateAddressInBuffer
 * later rewrites those slots in every registered screen buffer through getAddress. It walks the
 * same layout as getExportData, so the two must change together.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile
{
    using System.Collections.ObjectModel;

    public class Screen : StructureUInt16<UmasScreenStruct>
    {
        /// <summary>
        /// Serializer for single 16-bit fields. It is used for every address after the
        /// configuration field, because the offsets of those fields depend on the counts in front
        /// of them.
        /// </summary>
        StructureSerializer<ushort> serializerUInt16;

        public Configuration Configuration { get; set; }
     
        public ObservableCollection<Zone> Zones { get; set; }

        public ObservableCollection<BackgroundObject> BackgroundObjects { get; set; }

        public ObservableCollection<Widget> Widgets { get; set; }

        public ObservableCollection<ScrollBar> ScrollBars { get; set; }
        
        /// <summary>
        /// Creates empty collections so that load and the export methods can call Count and Add on
        /// them without null checks.
        /// </summary>
        public Screen()
        {
            serializerUInt16 = new StructureSerializer<ushort>();
            this.Configuration = new Configuration();
            this.Zones = new ObservableCollection<Zone>();
            this.BackgroundObjects = new ObservableCollection<BackgroundObject>();
            this.Widgets = new ObservableCollection<Widget>();
            this.ScrollBars = new ObservableCollection<ScrollBar>();
        }

        /// <summary>
        /// Chains to the parameterless constructor first, because load appends to the collections
        /// that constructor creates.
        /// </summary>
        public Screen(byte[] data, int position) : this()
        {
            this.load(data, position);
        }

        /// <summary>
        /// Only the configuration address comes from the deserialized struct; every later field is
        /// read by hand because its offset shifts with the counts before it. Example: with 2 zones,
        /// the zone addresses sit at position+3 and position+5, and the background-object count is
        /// at position+7.
        /// </summary>
        protected internal override void load(byte[] data, int position = 0)
        {
            UmasScreenStruct umasScreenStruct = new UmasScreenStruct();

            umasScreenStruct = this.serializer.RawDeserialize(data, position);
            this.Configuration = new Configuration(data, StructureUInt16<UmasScreenStruct>.EndianSwap(umasScreenStruct.configurationAddress));
            // The zone count is one byte right after the two-byte configuration address.
            int numberOfZones = data[position + 2];

            // Load every structure 
            int currentPosition = position + 3;
            for (int i = 0; numberOfZones > i; ++i)
            {
                // Each zone is reached through its own two-byte address, so zones need not be
                // stored next to each other.
                ushort addressRaw = serializerUInt16.RawDeserialize(data, currentPosition);
                Zone zone = new Zone(data, StructureUInt16<UmasScreenStruct>.EndianSwap(addressRaw));
                this.Zones.Add(zone);
                currentPosition += 2;
            }

            // currentPosition now points at the background-object count byte.
            int numberOfBgObject = data[currentPosition];
            ++currentPosition;
            // When the count is zero, no start address follows and the widget count comes straight
            // after this byte; getExportData writes the same shape.
            if (0 != numberOfBgObject)
            {
                // Only the first background object's address is stored; the others follow it back
                // to back.
                int bgPosition = StructureUInt16<UmasScreenStruct>.EndianSwap(serializerUInt16.RawDeserialize(data, currentPosition));
                currentPosition += 2;

                // Load every structure 
                for (int i = 0; numberOfBgObject > i; ++i)
                {
                    // A background object has a fixed header plus a variable-length Data tail. If
                    // the header size were 6 and Data held 10 bytes, the next object would begin
                    // 16 bytes on.
                    BackgroundObject bgObject = new BackgroundObject(data, bgPosition);
                    // Update data position for next structure
                    bgPosition += Structure<UmasBackgroundObjectStruct>.GetInternalStructureSize() + bgObject.Data.Length;
                    this.BackgroundObjects.Add(bgObject);
                }
            }

            int numberOfWidget = data[currentPosition];
            ++currentPosition;
            if (0 != numberOfWidget)
            {
                int widgetPosition = StructureUInt16<UmasScreenStruct>.EndianSwap(serializerUInt16.RawDeserialize(data, currentPosition));
                currentPosition += 2;

                // Load every structure 
                for (int i = 0; numberOfWidget > i; ++i)
                {
                    // Same scheme as background objects, but widgets have no tail, so each step is
                    // just the fixed structure size.
                    Widget widget = new Widget(data, widgetPosition);
                    // Update data position for next structure
                    widgetPosition += Structure<UmasWidgetStruct>.GetInternalStructureSize();
                    this.Widgets.Add(widget);
                }
            }

            // Scroll bars, like zones, are stored as one address per entry rather than as one
            // contiguous run.
            int numberOfScrollBar = data[currentPosition];
            ++currentPosition;

            // Load every structure 
            for (int i = 0; numberOfScrollBar > i; ++i)
            {
                ushort addressRaw = serializerUInt16.RawDeserialize(data, currentPosition);
                ScrollBar scrollBar = new ScrollBar(data, StructureUInt16<UmasScreenStruct>.EndianSwap(addressRaw));
                this.ScrollBars.Add(scrollBar);
                currentPosition += 2;
            }
        }

        /// <summary>
        /// Screen builds itself in load rather than from a single struct; setData throws
        /// NotSupportedException.
        /// </summary>
        protected internal override void setData(UmasScreenStruct umasObject)
        {
            throw new System.NotSupportedException();
        }

        protected internal override byte[] getExportData()
        {
            // 2 bytes for the configuration address, 4 count bytes, 2 per zone and per scroll bar,
            // and 2 more for each background or widget start address, only when that list is
            // non-empty. Example: 2 zones, 1 background object, no widgets and 1 scroll bar give
            // 2*3 + 2 + 0 + 6 = 14 bytes.
            int bufferSize = (2 * (ScrollBars.Count + Zones.Count)) + (0 == BackgroundObjects.Count ? 0 : 2) + (0 == Widgets.Count ? 0 : 2) + 6;
            byte[] buffer = new byte[bufferSize];

            System.Buffer.BlockCopy(serializerUInt16.RawSerialize(Configuration.Position), 0, buffer, 0, 2);

            // Each count is stored in a single byte, so more than 255 entries throws instead of
            // wrapping.
            if (255 < this.Zones.Count)
            {
                throw this.getOverflowException("Number of Zones", 255);
            }

            buffer[2] = (byte)Zones.Count;
            ushort position = 3;
            for (int i = 0; Zones.Count > i; ++i)
            {
                System.Buffer.BlockCopy(serializerUInt16.RawSerialize(Zones[i].Position), 0, buffer, position, 2);
                position += 2;
            }

            if (255 < this.BackgroundObjects.Count)
            {
                throw this.getOverflowException("Number of Background objects", 255);
            }

            buffer[position] = (byte)BackgroundObjects.Count;
            ++position;
            // Only the first element's Position is written, matching load, which walks the rest as
            // a contiguous run.
            if (0 != BackgroundObjects.Count)
            {
                System.Buffer.BlockCopy(serializerUInt16.RawSerialize(BackgroundObjects[0].Position), 0, buffer, position, 2);
                position += 2;
            }

            if (255 < this.Widgets.Count)
            {
                throw this.getOverflowException("Number of widgets", 255);
            }

            buffer[position] = (byte)Widgets.Count;
            ++position;
            if (0 != Widgets.Count)
            {
                System.Buffer.BlockCopy(serializerUInt16.RawSerialize(Widgets[0].Position), 0, buffer, position, 2);
                position += 2;
            }

            if (255 < this.ScrollBars.Count)
            {
                throw this.getOverflowException("Number of scroll bars", 255);
            }

            buffer[position] = (byte)ScrollBars.Count;
            ++position;
            for (int i = 0; ScrollBars.Count > i; ++i)
            {
                System.Buffer.BlockCopy(serializerUInt16.RawSerialize(ScrollBars[i].Position), 0, buffer, position, 2);
                position += 2;
            }

            return buffer;
        }

        /// <summary>
        /// Registers the configuration, zones, background objects, widgets and scroll bars before
        /// base.addToExportBuffer registers this screen itself. Background objects and widgets go
        /// through the static collection helper; zones and scroll bars are registered one by one.
        /// </summary>
        public override void addToExportBuffer()
        {
            Configuration.addToExportBuffer();

            for (int i = 0; Zones.Count > i; ++i)
            {
                Zones[i].addToExportBuffer();
            }

            Structure<UmasBackgroundObjectStruct>.addToExportBuffer<BackgroundObject>(this.BackgroundObjects);

            Structure<UmasWidgetStruct>.addToExportBuffer<Widget>(this.Widgets);

            for (int i = 0; ScrollBars.Count > i; ++i)
            {
                ScrollBars[i].addToExportBuffer();
            }

            base.addToExportBuffer();
        }

        /// <summary>
        /// Rewrites the address placeholders in every screen buffer registered for export. Each
        /// value is mapped through the getAddress of the structure type it refers to. The counts
        /// are read from the buffer bytes themselves, not from a Screen object.
        /// </summary>
        internal static void UpdateAddressInBuffer()
        {
            foreach (Structure<UmasScreenStruct>.Pair<ulong, byte[]> structure in Structure<UmasScreenStruct>.structures)
            {
                System.Buffer.BlockCopy(
                    System.BitConverter.GetBytes(StructureUInt16<ushort>.getAddress(System.BitConverter.ToUInt16(structure.Item2, 0))),
                    0,
                    structure.Item2,
                    0,
                    2);
                // Zone addresses begin after the two-byte configuration address and the zone count
                // byte.
                ushort position = 3;
                for (int i = 0; structure.Item2[2] > i; ++i)
                {
                    System.Buffer.BlockCopy(
                        System.BitConverter.GetBytes(StructureUInt16<UmasZoneStruct>.getAddress(System.BitConverter.ToUInt16(structure.Item2, (int)position))),
                        0,
                        structure.Item2,
                        (int)position,
                        2);
                    position += 2;
                }

                // position is at the background count. A non-zero count means a start address
                // follows at position+1, and position is advanced past it.
                if (0 != structure.Item2[position])
                {
                    System.Buffer.BlockCopy(
                        System.BitConverter.GetBytes(StructureUInt16<UmasBackgroundObjectStruct>.getAddress(System.BitConverter.ToUInt16(structure.Item2, position + 1))),
                        0,
                        structure.Item2,
                        position + 1,
                        2);
                    position += 2;
                }

                // Steps over the background count byte to the widget count; the widget block then
                // repeats the same pattern.
                ++position;
                if (0 != structure.Item2[position])
                {
                    System.Buffer.BlockCopy(
                        System.BitConverter.GetBytes(StructureUInt16<UmasWidgetStruct>.getAddress(System.BitConverter.ToUInt16(structure.Item2, position + 1))),
                        0,
                        structure.Item2,
                        position + 1,
                        2);
                    position += 2;
                }

                // Now at the scroll-bar count, whose addresses follow one two-byte entry per
                // scroll bar.
                ++position;
                int numberOfScrollBar = structure.Item2[position];
                ++position;
                for (int i = 0; numberOfScrollBar > i; ++i)
                {
                    System.Buffer.BlockCopy(
                        System.BitConverter.GetBytes(StructureUInt16<UmasScrollBarStruct>.getAddress(System.BitConverter.ToUInt16(structure.Item2, (int)position))),
                        0,
                        structure.Item2,
                        (int)position,
                        2);
                    position += 2;
                }
            }
        }
    }
}
