/*
 * Holds one entry of the file's screen list: a seven-byte ASCII name, with the address of its
 * Screen record at offset 7. Loading reads the name and parses the Screen at the byte-swapped
 * address. Exporting registers the Screen before this entry and writes the Screen's Position as a
 * placeholder. The static UpdateAddressInBuffer later replaces that placeholder in every
 * registered summary buffer.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile
{
    public class ScreenSummary : StructureUInt16<UmasScreenSummaryStruct>
    {
        public string ScreenName { get; set; }
        public Screen Screen { get; set; }

        /// <summary>
        /// A new summary gets an empty Screen, so export can read Screen.Position and register it.
        /// </summary>
        public ScreenSummary()
        {
            this.Screen = new Screen();
        }

        public ScreenSummary(byte[] data, int position) : base(data, position)
        {
        }

        protected internal override void load(byte[] data, int position = 0)
        {
            UmasScreenSummaryStruct umasScreenSummaryStruct = new UmasScreenSummaryStruct();

            umasScreenSummaryStruct = this.serializer.RawDeserialize(data, position);
            // The NUL padding of the 7-byte field is trimmed from the name.
            this.ScreenName = System.Text.Encoding.ASCII.GetString(umasScreenSummaryStruct.name).TrimEnd('\0');
            this.Screen = new Screen(data, EndianSwap(umasScreenSummaryStruct.screenAddress));
        }

        protected internal override void setData(UmasScreenSummaryStruct umasObject)
        {
            throw new System.NotSupportedException();
        }

        protected internal override byte[] getExportData()
        {
            UmasScreenSummaryStruct umasScreenSummaryStruct = new UmasScreenSummaryStruct();

            umasScreenSummaryStruct.name = this.ConvertStringToBytes(ScreenName, 7);
            umasScreenSummaryStruct.screenAddress = this.Screen.Position;

            return this.serializer.RawSerialize(umasScreenSummaryStruct);
        }

        public override void addToExportBuffer()
        {
            this.Screen.addToExportBuffer();
            base.addToExportBuffer();
        }

        internal static void UpdateAddressInBuffer()
        {
            // Reads the two-byte placeholder at offset 7 of each buffer and overwrites it with the
            // address the Screen structure table returns for it.
            foreach (Structure<UmasScreenSummaryStruct>.Pair<ulong, byte[]> structure in Structure<UmasScreenSummaryStruct>.structures)
            {
                System.Buffer.BlockCopy(
                    System.BitConverter.GetBytes(StructureUInt16<UmasScreenStruct>.getAddress(System.BitConverter.ToUInt16(structure.Item2, 7))),
                    0,
                    structure.Item2,
                    7,
                    2);
            }
        }
    }
}
