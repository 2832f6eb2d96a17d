using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Security.Permissions;
using System.Xml.Serialization;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile
{
    /// <summary>
    /// This class represent the configuration of a screen
    /// </summary>
    public class Configuration : StructureUInt16<ushort>
    {
        #region public properties
        /// <summary>
        /// Get the list of the background lines of the screen
        /// </summary>
        /// <returns>A list of BackgroundLine</returns>
        /// <seealso cref="JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile.BackgroundLine"/>
        /// <remarks>This should be an private set but in order to make xml serialization, the set has to be public</remarks>
        public ObservableCollection<BackgroundLine> BackgroundLines { get;  set; }
        /// <summary>
        /// get the list of the foreground zones of the screen
        /// </summary>
        /// <returns>A lit of ForegroundZone</returns>
        /// <seealso cref="JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile.ForegroundZone"/>
        /// <remarks>This should be an private set but in order to make xml serialization, the set has to be public</remarks>
        public ObservableCollection<ForegroundZone> ForegroundZones { get; set; }
        #endregion
        #region Constructors
        /// <summary>
        /// Initialize a new instance of screen configuration
        /// </summary>
        public Configuration()
        {
            BackgroundLines = new ObservableCollection<BackgroundLine>();
            ForegroundZones = new ObservableCollection<ForegroundZone>();
        }
        /// <summary>
        /// Initialize a new instance of screen configuration
        /// </summary>
        /// <param name="data">The raw data</param>
        /// <param name="position">the position in the raw data of the ScreenLabel</param>
        public Configuration(byte[] data, int position)
            : this()
        {
            load(data, position);
        }
        #endregion
        #region internal
        /// <summary>
        /// load the raw data for this instance of ScreenConfiguration
        /// </summary>
        /// <param name="data">teh raw data</param>
        /// <param name="position">the position in the rw data of the screen configuration</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2"),
         SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode = true)]
        protected internal override void load(byte[] data, int position = 0)
        {
            // The layout is a count byte, then that many 2-byte big-endian addresses of background
            // lines, then a count byte and the 2-byte addresses of foreground zones. Each address
            // points at a structure elsewhere in the same data array.
            int i;
            var backgroundLinesNumber = data[position];
            var offset = position + 1;
            for (i = 0; i < backgroundLinesNumber; i++)
            {
                var address = serializer.RawDeserialize(data, offset);
                // The address is swapped to host order and used as the absolute position in data
                // at which the background line is parsed.
                var bgLine = new BackgroundLine(data, EndianSwap(address));
                BackgroundLines.Add(bgLine);
                offset += 2;
            }
            // The foreground count byte comes directly after the last background address. For
            // example, with 3 lines it sits at position + 1 + 6.
            var foregroundZonesNumber = data[offset];
            offset++;
            for (var j = 0; j < foregroundZonesNumber; j++)
            {
                var address = serializer.RawDeserialize(data, offset);
                var foreground = new ForegroundZone(data, EndianSwap(address));
                ForegroundZones.Add(foreground);
                offset += 2;
            }
        }

        /// <summary>
        /// This structure is read by load(), which walks two address lists, so the single-struct
        /// path is refused.
        /// </summary>
        protected internal override void setData(ushort umasObject)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// For example, 2 lines and 3 zones give 2 * (2 + 3 + 1) = 12 bytes: 1 + 4 for the lines
        /// and 1 + 6 for the zones.
        /// </summary>
        protected internal override byte[] getExportData()
        {
            // one count byte per list, followed by 2 bytes per address
            var buffer = new byte[2 * (BackgroundLines.Count + ForegroundZones.Count + 1)];
            ushort offset = 1;
            if (byte.MaxValue < BackgroundLines.Count)
            {
                throw getOverflowException("Number of background lines", byte.MaxValue);
            }
            buffer[0] = (byte)BackgroundLines.Count;
            // ReSharper disable once ForCanBeConvertedToForeach
            for (var i = 0; i < BackgroundLines.Count; i++)
            {
                // At this point each child's Position is written as a placeholder.
                // UpdateAddressInBuffer later replaces it with the resolved address.
                System.Buffer.BlockCopy(serializer.RawSerialize(BackgroundLines[i].Position), 0, buffer, offset, 2);
                offset += 2;
            }
            if (byte.MaxValue < ForegroundZones.Count)
            {
                throw getOverflowException("Number of foreground zones", byte.MaxValue);
            }
            buffer[offset] = (byte)ForegroundZones.Count;
            offset++;
            // ReSharper disable once ForCanBeConvertedToForeach
            for (var i = 0; i < ForegroundZones.Count; i++)
            {
                System.Buffer.BlockCopy(serializer.RawSerialize(ForegroundZones[i].Position), 0, buffer, offset, 2);
                offset += 2;
            }
            return buffer;
        }

        /// <summary>
        /// The children are queued before this configuration itself. The order of the calls is kept
        /// as written.
        /// </summary>
        public override void addToExportBuffer()
        {
            for (var i = 0; i < BackgroundLines.Count; i++)
            {
                BackgroundLines[i].addToExportBuffer();
            }
            for (var i = 0; i < ForegroundZones.Count; i++)
            {
                ForegroundZones[i].addToExportBuffer();
            }
            base.addToExportBuffer();
        }

        /// <summary>
        /// Every queued configuration buffer is walked using its own count bytes. Each stored child
        /// position is replaced with the address returned by getAddress for that structure type.
        /// </summary>
        static internal void UpdateAddressInBuffer()
        {
            foreach (var s in structures)
            {
                var offset = 1;
                // The first byte of each buffer is the background line count written by
                // getExportData.
                for (var i = 0; i < s.Item2[0]; i++)
                {
                    var address =
                        StructureUInt16<UmasBackgroundLineStruct>.getAddress(BitConverter.ToUInt16(s.Item2, offset));
                    System.Buffer.BlockCopy(BitConverter.GetBytes(address), 0, s.Item2, offset, 2);
                    offset += 2;
                }
                var fzCount = s.Item2[offset];
                offset++;
                for (var i = 0; i < fzCount; i++)
                {
                    var address =
                        StructureUInt16<UmasForegroundZoneStruct>.getAddress(BitConverter.ToUInt16(s.Item2, offset));
                    System.Buffer.BlockCopy(BitConverter.GetBytes(address), 0, s.Item2, offset, 2);
                    offset += 2;
                }
            }
        }
        #endregion
    }
}
