/*
 * Represents the whole screen definition file: a header with the file size and screen count, a run
 * of screen summaries, a two-byte truncation-list address, and then the blocks of every structure
 * type the screens reference. load walks that layout in a byte array, creating ScreenSummary
 * objects, which parse their screens, and the TruncationList. Export resets the static per-type
 * export tables and registers every object. It then gives each type a start address in a fixed
 * order, patches the stored addresses, and copies the blocks in that same order before appending a
 * CRC and a fixed six-byte trailer. XML serialization covers only the Screens collection.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.Serialization;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile
{
    using System;
    using System.Collections.ObjectModel;
    using System.Xml;

    [Serializable]
    public class ScreenFile : UmasFileBase<UmasScreenFileStruct>
    {
        /// <summary>
        /// Starts with an empty screen list and a new truncation list, so load, export and XML
        /// reading can use them at once.
        /// </summary>
        public ScreenFile()
        {
            this.Screens = new ObservableCollection<ScreenSummary>();
            this.TruncationsInformations = new TruncationList();
        }

        /// <summary>
        /// Chains to the parameterless constructor because load adds to Screens.
        /// </summary>
        public ScreenFile(byte[] data) : this()
        {
            load(data);
        }

        public ObservableCollection<ScreenSummary> Screens { get; set; }

        public TruncationList TruncationsInformations { get; set; }

        /// <summary>
        /// Writes the byte-swapped total size into bytes 1 and 2 of every registered header buffer.
        /// Export calls this once the total is known, since getExportData sets fileSize to zero.
        /// </summary>
        internal static void UpdateAddressInBuffer(ushort totalSize)
        {
            foreach (Structure<UmasScreenFileStruct>.Pair<ulong, byte[]> structure in Structure<UmasScreenFileStruct>.structures)
            {
                System.Buffer.BlockCopy(
                    System.BitConverter.GetBytes(StructureUInt16<UmasScreenFileStruct>.EndianSwap(totalSize)),
                    0,
                    structure.Item2,
                    1,
                    2);
            }
        }

        /// <summary>
        /// Export data to an array of byte
        /// </summary>
        public override byte[] Export()
        {
            // Reset internal data
            Structure<UmasScreenFileStruct>.initExport();
            // The per-type export tables are static and reached through the type, so each one is
            // reset here before anything is registered. Every type that gets a start address below
            // appears in this list.
            Structure<UmasScreenSummaryStruct>.initExport();
            Structure<UmasScreenStruct>.initExport();
            Structure<ushort>.initExport();
            Structure<UmasBackgroundLineStruct>.initExport();
            Structure<UmasForegroundZoneStruct>.initExport();
            Structure<UmasZoneStruct>.initExport();
            Structure<UmasObjectInfoStruct>.initExport();
            Structure<UmasAttributeStruct>.initExport();
            Structure<UmasAttributeTypeStruct>.initExport();
            Structure<UmasAttributeAlignmentStruct>.initExport();
            Structure<UmasAttributeFontStruct>.initExport();
            Structure<UmasAttributeOffsetStruct>.initExport();
            Structure<UmasBackgroundObjectStruct>.initExport();
            Structure<UmasDisplayModeStruct>.initExport();
            Structure<UmasWidgetStruct>.initExport();
            Structure<UmasObjectZoneStruct>.initExport();
            Structure<UmasListValueStruct>.initExport();
            Structure<UmasScrollBarStruct>.initExport();
            Structure<UmasTruncationStruct>.initExport();
            Structure<UmasTruncationListStruct>.initExport();

            // Retrieve each data structure
            this.addToExportBuffer();
            // The header registers itself first, then each summary, which registers its Screen and
            // through it the screen's children, and finally the truncation list.
            foreach (ScreenSummary summary in this.Screens)
            {
                summary.addToExportBuffer();
            }

            this.TruncationsInformations.addToExportBuffer();

            // start address
            int nextStructAddress = 4;

            // Starting at 4 treats the first four bytes as the file header, so the header's
            // TotalOutputSize must be 4 for the copies below to line up. Example: with 18 bytes of
            // summaries, the truncation pointer sits at 22 and screens start at 24.
            Structure<UmasScreenSummaryStruct>.setStartAddress(nextStructAddress);
            nextStructAddress += StructureUInt16<UmasScreenSummaryStruct>.TotalOutputSize;
            nextStructAddress += 2; // Truncation position

            // The order of these start addresses must match the copy order below exactly. Each
            // block is copied to the running offset, not to its assigned start, so a mismatch
            // would leave stored addresses pointing at the wrong bytes.
            Structure<UmasScreenStruct>.setStartAddress(nextStructAddress);
            nextStructAddress += StructureUInt16<UmasScreenStruct>.TotalOutputSize;
            Structure<ushort>.setStartAddress(nextStructAddress);
            nextStructAddress += StructureUInt16<ushort>.TotalOutputSize;
            Structure<UmasBackgroundLineStruct>.setStartAddress(nextStructAddress);
            nextStructAddress += StructureUInt16<UmasBackgroundLineStruct>.TotalOutputSize;
            Structure<UmasForegroundZoneStruct>.setStartAddress(nextStructAddress);
            nextStructAddress += StructureUInt16<UmasForegroundZoneStruct>.TotalOutputSize;
            Structure<UmasZoneStruct>.setStartAddress(nextStructAddress);
            nextStructAddress += StructureUInt16<UmasZoneStruct>.TotalOutputSize;
            Structure<UmasObjectInfoStruct>.setStartAddress(nextStructAddress);
            nextStructAddress += StructureUInt16<UmasObjectInfoStruct>.TotalOutputSize;
            Structure<UmasAttributeStruct>.setStartAddress(nextStructAddress);
            nextStructAddress += StructureUInt16<UmasAttributeStruct>.TotalOutputSize;
            Structure<UmasAttributeTypeStruct>.setStartAddress(nextStructAddress);
            nextStructAddress += StructureUInt16<UmasAttributeTypeStruct>.TotalOutputSize;
            Structure<UmasAttributeAlignmentStruct>.setStartAddress(nextStructAddress);
            nextStructAddress += StructureUInt16<UmasAttributeAlignmentStruct>.TotalOutputSize;
            Structure<UmasAttributeFontStruct>.setStartAddress(nextStructAddress);
            nextStructAddress += StructureUInt16<UmasAttributeFontStruct>.TotalOutputSize;
            Structure<UmasAttributeOffsetStruct>.setStartAddress(nextStructAddress);
            nextStructAddress += StructureUInt16<UmasAttributeOffsetStruct>.TotalOutputSize;
            Structure<UmasBackgroundObjectStruct>.setStartAddress(nextStructAddress);
            nextStructAddress += StructureUInt16<UmasBackgroundObjectStruct>.TotalOutputSize;
            Structure<UmasDisplayModeStruct>.setStartAddress(nextStructAddress);
            nextStructAddress += StructureUInt16<UmasDisplayModeStruct>.TotalOutputSize;
            Structure<UmasWidgetStruct>.setStartAddress(nextStructAddress);
            nextStructAddress += StructureUInt16<UmasWidgetStruct>.TotalOutputSize;
            Structure<UmasObjectZoneStruct>.setStartAddress(nextStructAddress);
            nextStructAddress += StructureUInt16<UmasObjectZoneStruct>.TotalOutputSize;
            Structure<UmasListValueStruct>.setStartAddress(nextStructAddress);
            nextStructAddress += StructureUInt16<UmasListValueStruct>.TotalOutputSize;
            Structure<UmasScrollBarStruct>.setStartAddress(nextStructAddress);
            nextStructAddress += StructureUInt16<UmasScrollBarStruct>.TotalOutputSize;
            Structure<UmasTruncationListStruct>.setStartAddress(nextStructAddress);
            nextStructAddress += StructureUInt16<UmasTruncationListStruct>.TotalOutputSize;
            // The two CRC bytes and the six-byte trailer are both counted in the total size
            // written into the header.
            nextStructAddress += 2; // CRC
            nextStructAddress += 6; // First UMAS frame

            // The addresses are 16-bit, so the whole file must fit in 65535 bytes.
            if (ushort.MaxValue < nextStructAddress)
            {
                // Thrown before any address is patched or the output buffer is allocated.
                throw new ExportException(DisplayResources.FileTooLong);
            }

            // Patching comes after every start address is assigned and before any block is copied.
            // The header receives the total size, then each type that stores addresses rewrites
            // its placeholders.
            UpdateAddressInBuffer((ushort)nextStructAddress);
            ScreenSummary.UpdateAddressInBuffer();
            Screen.UpdateAddressInBuffer();
            Configuration.UpdateAddressInBuffer();
            Zone.UpdateAddressInBuffer();
            AttributeList.UpdateAddressInBuffer();
            ObjectZone.UpdateAddressInBuffer();

            // The buffer spans header through trailer; nextStructAddress is then reused as the
            // running write offset.
            byte[] dataToExport = new byte[nextStructAddress];

            // Copy screen file structure to the export buffer
            System.Buffer.BlockCopy(Structure<UmasScreenFileStruct>.getExportBuffer(), 0, dataToExport, 0, StructureUInt16<UmasScreenFileStruct>.TotalOutputSize);
            // The header block ends at its TotalOutputSize, which must equal the 4 assumed when
            // the start addresses were laid out.
            nextStructAddress = StructureUInt16<UmasScreenFileStruct>.TotalOutputSize;

            // Export every data structure whit their updated addresses
            System.Buffer.BlockCopy(Structure<UmasScreenSummaryStruct>.getExportBuffer(), 0, dataToExport, nextStructAddress, StructureUInt16<UmasScreenSummaryStruct>.TotalOutputSize);
            nextStructAddress += StructureUInt16<UmasScreenSummaryStruct>.TotalOutputSize;

            // Truncation position. truncation file knows its structures
            System.Buffer.BlockCopy(System.BitConverter.GetBytes(StructureUInt16<UmasTruncationListStruct>.getAddress(1)), 0, dataToExport, nextStructAddress, 2);
            nextStructAddress += 2;

            System.Buffer.BlockCopy(Structure<UmasScreenStruct>.getExportBuffer(), 0, dataToExport, nextStructAddress, StructureUInt16<UmasScreenStruct>.TotalOutputSize);
            nextStructAddress += StructureUInt16<UmasScreenStruct>.TotalOutputSize;
            System.Buffer.BlockCopy(Structure<ushort>.getExportBuffer(), 0, dataToExport, nextStructAddress, StructureUInt16<ushort>.TotalOutputSize);
            nextStructAddress += StructureUInt16<ushort>.TotalOutputSize;
            System.Buffer.BlockCopy(Structure<UmasBackgroundLineStruct>.getExportBuffer(), 0, dataToExport, nextStructAddress, StructureUInt16<UmasBackgroundLineStruct>.TotalOutputSize);
            nextStructAddress += StructureUInt16<UmasBackgroundLineStruct>.TotalOutputSize;
            System.Buffer.BlockCopy(Structure<UmasForegroundZoneStruct>.getExportBuffer(), 0, dataToExport, nextStructAddress, StructureUInt16<UmasForegroundZoneStruct>.TotalOutputSize);
            nextStructAddress += StructureUInt16<UmasForegroundZoneStruct>.TotalOutputSize;
            System.Buffer.BlockCopy(Structure<UmasZoneStruct>.getExportBuffer(), 0, dataToExport, nextStructAddress, StructureUInt16<UmasZoneStruct>.TotalOutputSize);
            nextStructAddress += StructureUInt16<UmasZoneStruct>.TotalOutputSize;
            System.Buffer.BlockCopy(Structure<UmasObjectInfoStruct>.getExportBuffer(), 0, dataToExport, nextStructAddress, StructureUInt16<UmasObjectInfoStruct>.TotalOutputSize);
            nextStructAddress += StructureUInt16<UmasObjectInfoStruct>.TotalOutputSize;
            System.Buffer.BlockCopy(Structure<UmasAttributeStruct>.getExportBuffer(), 0, dataToExport, nextStructAddress, StructureUInt16<UmasAttributeStruct>.TotalOutputSize);
            nextStructAddress += StructureUInt16<UmasAttributeStruct>.TotalOutputSize;
            System.Buffer.BlockCopy(Structure<UmasAttributeTypeStruct>.getExportBuffer(), 0, dataToExport, nextStructAddress, StructureUInt16<UmasAttributeTypeStruct>.TotalOutputSize);
            nextStructAddress += StructureUInt16<UmasAttributeTypeStruct>.TotalOutputSize;
            System.Buffer.BlockCopy(Structure<UmasAttributeAlignmentStruct>.getExportBuffer(), 0, dataToExport, nextStructAddress, StructureUInt16<UmasAttributeAlignmentStruct>.TotalOutputSize);
            nextStructAddress += StructureUInt16<UmasAttributeAlignmentStruct>.TotalOutputSize;
            System.Buffer.BlockCopy(Structure<UmasAttributeFontStruct>.getExportBuffer(), 0, dataToExport, nextStructAddress, StructureUInt16<UmasAttributeFontStruct>.TotalOutputSize);
            nextStructAddress += StructureUInt16<UmasAttributeFontStruct>.TotalOutputSize;
            System.Buffer.BlockCopy(Structure<UmasAttributeOffsetStruct>.getExportBuffer(), 0, dataToExport, nextStructAddress, StructureUInt16<UmasAttributeOffsetStruct>.TotalOutputSize);
            nextStructAddress += StructureUInt16<UmasAttributeOffsetStruct>.TotalOutputSize;
            System.Buffer.BlockCopy(Structure<UmasBackgroundObjectStruct>.getExportBuffer(), 0, dataToExport, nextStructAddress, StructureUInt16<UmasBackgroundObjectStruct>.TotalOutputSize);
            nextStructAddress += StructureUInt16<UmasBackgroundObjectStruct>.TotalOutputSize;
            System.Buffer.BlockCopy(Structure<UmasDisplayModeStruct>.getExportBuffer(), 0, dataToExport, nextStructAddress, StructureUInt16<UmasDisplayModeStruct>.TotalOutputSize);
            nextStructAddress += StructureUInt16<UmasDisplayModeStruct>.TotalOutputSize;
            System.Buffer.BlockCopy(Structure<UmasWidgetStruct>.getExportBuffer(), 0, dataToExport, nextStructAddress, StructureUInt16<UmasWidgetStruct>.TotalOutputSize);
            nextStructAddress += StructureUInt16<UmasWidgetStruct>.TotalOutputSize;
            System.Buffer.BlockCopy(Structure<UmasObjectZoneStruct>.getExportBuffer(), 0, dataToExport, nextStructAddress, StructureUInt16<UmasObjectZoneStruct>.TotalOutputSize);
            nextStructAddress += StructureUInt16<UmasObjectZoneStruct>.TotalOutputSize;
            System.Buffer.BlockCopy(Structure<UmasListValueStruct>.getExportBuffer(), 0, dataToExport, nextStructAddress, StructureUInt16<UmasListValueStruct>.TotalOutputSize);
            nextStructAddress += StructureUInt16<UmasListValueStruct>.TotalOutputSize;
            System.Buffer.BlockCopy(Structure<UmasScrollBarStruct>.getExportBuffer(), 0, dataToExport, nextStructAddress, StructureUInt16<UmasScrollBarStruct>.TotalOutputSize);
            nextStructAddress += StructureUInt16<UmasScrollBarStruct>.TotalOutputSize;
            System.Buffer.BlockCopy(Structure<UmasTruncationListStruct>.getExportBuffer(), 0, dataToExport, nextStructAddress, StructureUInt16<UmasTruncationListStruct>.TotalOutputSize);
            nextStructAddress += StructureUInt16<UmasTruncationListStruct>.TotalOutputSize;

            // Compute CRC
            byte[] crc = JaldeMex.Automation.SoMachineBasic.Common.CommonUtility.FileVerification.CrcCalculator.ComputeCrc16InBytes(dataToExport, nextStructAddress);
            // The CRC covers every byte before its own slot, from the header through the
            // truncation list, and is written right after them; the trailer that follows is
            // outside it.
            System.Buffer.BlockCopy(crc, 0, dataToExport, nextStructAddress, 2);
            nextStructAddress += 2;

            // A fixed six-byte trailer closes the file after the CRC.
            byte[] firstUmasFrame = new byte[] { 83, 84, 221, 01, 00, 00 };
            System.Buffer.BlockCopy(firstUmasFrame, 0, dataToExport, nextStructAddress, 6);

            return dataToExport;
        }

        /// <summary>
        /// The ReadXml method must return control with the XmlReaderpositioned after the end tag of the element.
        /// </summary>
        /// <param name="reader">XmlReader object</param>
        public override void ReadXml(XmlReader reader)
        {
            // ReadOuterXml consumes the whole element, which leaves the reader after its end tag;
            // the copied text is then parsed as a separate document.
            XmlDocument xDoc = new JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Xml.XmlDocumentSecure();
            xDoc.LoadXml(reader.ReadOuterXml());
            XmlElement entityCatalogElement = xDoc.DocumentElement;

            // Only a Screens child is read; any other child is ignored, so TruncationsInformations
            // keeps the value set by the constructor.
            foreach (XmlNode node in entityCatalogElement.ChildNodes)
            {
                switch (node.Name)
                {
                    case "Screens":
                        SerializationHelper.ReadCollection<ScreenSummary>(node, this.Screens);
                        break;
                }
            }
        }
 
        /// <summary>
        /// Method that write the data in an XmlWrite
        /// </summary>
        /// <param name="writer">An XmlWriter instance</param>
        public override void WriteXml(XmlWriter writer)
        {
            // Only Screens is written; a null collection writes nothing at all.
            if (null != this.Screens)
            {
                SerializationHelper.WriteCollection<ScreenSummary>(writer, this.Screens, "Screens", "Screen");
            }
        }

        /// <summary>
        /// The header is always read from offset 0, whatever position is passed.
        /// </summary>
        protected internal override void load(byte[] data, int position = 0)
        {
            UmasScreenFileStruct umasScreenFileStruct = new UmasScreenFileStruct();
            umasScreenFileStruct = serializer.RawDeserialize(data);

            // Load every structure 
            int currentPosition = System.Runtime.InteropServices.Marshal.SizeOf(umasScreenFileStruct);
            // Summaries have a fixed size and follow the header back to back; their count is the
            // header's one-byte screen count.
            for (int i = 0; umasScreenFileStruct.numberOfScreen > i; ++i)
            {
                ScreenSummary screenSummary = new ScreenSummary(data, currentPosition);
                // Update data position for next structure
                currentPosition += Structure<UmasScreenSummaryStruct>.GetInternalStructureSize();
                this.Screens.Add(screenSummary);
            }

            // The truncation list address follows the summaries.
            this.TruncationsInformations = new TruncationList(data, EndianSwap(System.BitConverter.ToUInt16(data, currentPosition)), 0);
        }

        protected internal override void setData(UmasScreenFileStruct umasObject)
        {
            throw new NotSupportedException();
        }

        protected internal override byte[] getExportData()
        {
            UmasScreenFileStruct umasScreenFileStruct = new UmasScreenFileStruct();
            umasScreenFileStruct.fileSize = 0; // Will be updatet in the Export() function

            // The screen count is one byte, so more than 255 screens throws rather than wrapping.
            if (255 < this.Screens.Count)
            {
                throw this.getOverflowException("Number of screens", 255);
            }

            umasScreenFileStruct.numberOfScreen = (byte)Screens.Count;

            return this.serializer.RawSerialize(umasScreenFileStruct);
        }
    }
}
