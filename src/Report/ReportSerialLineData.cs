/*
 * Turns a serial line configuration into localized report text and key/value rows. The
 * ReportSerialLineData constructor reads a SerialLineEntity, converts its enum settings to
 * localized strings, and builds one protocol settings object chosen by the line's protocol.
 * ToPhysicalSettingsValues and ToProtocolSettingsValues then flatten that state into ordered rows.
 * IoScanner settings also hold per-device, per-channel and per-init-request data, and
 * ReportModbusRemoteServerData reuses the device row list, renaming and inserting rows so its
 * position-based getters shift. Small wrappers for instruction lines, the project description and
 * symbol table rows complete the set.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources.Helpers;
using JaldeMex.Automation.SoMachineBasic.Entities.Helpers;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    /// <summary>
    /// This is the base class used to access the valuse for SerialLineEntity
    /// </summary>
    public class ReportSerialLineData
    {
        /// <summary>
        /// The device name
        /// </summary>
        public string DeviceName { get; set; }

        /// <summary>
        /// The Init Command Cmd value 
        /// </summary>
        public string InitCommand { get; set; }

        /// <summary>
        /// The Baud Speed value
        /// </summary>
        public string BaudRate { get; set; }

        /// <summary>
        /// The Parity value
        /// </summary>
        public string Parity { get; set; }

        /// <summary>
        /// The Data Bits value
        /// </summary>
        public string DataBits { get; set; }

        /// <summary>
        /// The Stop Bits Value
        /// </summary>
        public string StopBits { get; set; }

        /// <summary>
        /// The Physical Medium value
        /// </summary>
        public string PhysicalMedium { get; set; }

        /// <summary>
        /// The polarization value
        /// </summary>
        public string Polarization { get; set; }

        /// <summary>
        /// The protocol settings value
        /// </summary>
        public ProtocolSettingsData ProtocolSettings { get; set; }

        /// <summary>
        /// Constructor using a serialline entity
        /// </summary>
        /// <param name="entity"></param>
        public ReportSerialLineData(SerialLineEntity entity)
        {
            // ModemReference must be non-null because Equals is called on it. Only the exact,
            // case-sensitive text "No Modem" is replaced by the localized no-device label; any
            // other reference is shown as it is.
            DeviceName = entity.ModemReference.Equals("No Modem", StringComparison.InvariantCulture) ? LocalizationResources.SerialLineConfigurationNoDevice : entity.ModemReference;
            InitCommand = entity.InitCommand;
            // Settings are kept as already-localized strings, so the To...Values methods only pair
            // them with labels and do no further formatting.
            BaudRate = EnumLocalizationHelper.GetEnumMemberLocalization(entity.Baud);
            Parity = EnumLocalizationHelper.GetEnumMemberLocalization(entity.Parity);
            DataBits = EnumLocalizationHelper.GetEnumMemberLocalization(entity.DataBits);
            StopBits = EnumLocalizationHelper.GetEnumMemberLocalization(entity.StopBits);
            PhysicalMedium = EnumLocalizationHelper.GetEnumMemberLocalization(entity.PhysicalMedium);
            // Polarization must be non-null. An empty or null Name later drops the polarization
            // row from ToPhysicalSettingsValues.
            Polarization = entity.Polarization.Name;

            // Only these four protocols get settings; any other value (None) leaves
            // ProtocolSettings null, and ToProtocolSettingsValues then gives no rows.
            switch (entity.Protocol)
            {
                case Protocol.ProtocolAscii:
                    ProtocolSettings = new AsciiProtocolSettingsData(entity);
                    break;
                case Protocol.ProtocolDisplay:
                    ProtocolSettings = new DisplayProtocolSettingsData(entity);
                    break;
                case Protocol.ProtocolModbus:
                    ProtocolSettings = new ModbusProtocolSettingsData(entity);
                    break;
                // Only this branch builds device, channel and init-request data; callers reach it
                // by casting ProtocolSettings to IoScannerProtocolSettingsData.
                case Protocol.ProtocolIoScanner:
                    ProtocolSettings = new IoScannerProtocolSettingsData(entity);
                    break;
            }
        }

        /// <summary>
        /// Convert phyical settings in values
        /// </summary>
        /// <returns> same to dictionary value </returns>
        public IEnumerable<KeyValueData> ToPhysicalSettingsValues(bool isProjectDiff = false)
        {
            // The device row is always first. The init command row, if any, comes second, then the
            // five fixed rows, and finally the optional polarization row.
            var values = new List<KeyValueData>() { new KeyValueData(LocalizationResources.Device, DeviceName) };
            // A non-empty init command is always listed. When it is empty, the row is kept with an
            // empty value only when isProjectDiff is true; otherwise it is left out.
            if (!string.IsNullOrEmpty(InitCommand))
            {
                values.Add(new KeyValueData(LocalizationResources.labelInitCmd, InitCommand));
            }
            else if (isProjectDiff)
            {
                values.Add(new KeyValueData(LocalizationResources.labelInitCmd, string.Empty));
            }
            // These five rows are added whatever their values are, so every result holds at least
            // six rows counting the device row.
            values.AddRange(new KeyValueData[]
            {
                new KeyValueData(LocalizationResources.labelBaud, BaudRate),
                new KeyValueData(LocalizationResources.labelParity, Parity),
                new KeyValueData(LocalizationResources.labelDataBits, DataBits),
                new KeyValueData(LocalizationResources.labelStopBits, StopBits),
                new KeyValueData(LocalizationResources.labelPhysicalMedium, PhysicalMedium),
            });
            // Unlike the init command, an empty polarization is dropped even when isProjectDiff is
            // true.
            if (!string.IsNullOrEmpty(Polarization))
            {
                values.Add(new KeyValueData(LocalizationResources.labelPolarization, Polarization));
            }
            // Returns a new array, so callers cannot add rows to this method's working list.
            return values.ToArray();
        }

        /// <summary>
        /// Convert ProtocolSettings in values
        /// </summary>
        /// <returns></returns>
        public IEnumerable<KeyValueData> ToProtocolSettingsValues()
        {
            // ProtocolSettings is null when the line runs no protocol.
            return ProtocolSettings == null ? new KeyValueData[0] : ProtocolSettings.ToValues();
        }

        /// <summary>
        /// abstract class for protocol settings data
        /// </summary>
        public abstract class ProtocolSettingsData
        {
            /// <summary>
            /// Set once by the base constructor, which runs before any derived constructor body, so
            /// derived constructors can read Protocol and ResponseTime when they build their rows.
            /// </summary>
            protected string Protocol { get; set; }
            protected string ResponseTime { get; set; }

            protected ProtocolSettingsData(SerialLineEntity entity)
            {
                Protocol = EnumLocalizationHelper.GetEnumMemberLocalization(entity.Protocol);
                // Calls ToString() with no culture argument, so the text follows the current
                // culture, while TimeBetweenFrames elsewhere is formatted with the invariant
                // culture.
                ResponseTime = entity.ResponseTime.ToString();
            }

            /// <summary>
            /// Each concrete settings type returns the rows it built in its own constructor.
            /// </summary>
            public abstract IEnumerable<KeyValueData> ToValues();
        }

        /// <summary>
        /// Abstract class for Modbus and Display
        /// </summary>
        public abstract class ModbusBaseProtocolSettingsData : ProtocolSettingsData
        {
            /// <summary>
            /// As a HashSet, it stores rows that are equal under KeyValueData's equality only once,
            /// and HashSet does not promise that it enumerates in insertion order.
            /// </summary>
            private HashSet<KeyValueData> Values { get; set; }

            /// <summary>
            /// Shared by the Modbus and Display settings. Each derived constructor passes the
            /// transmission mode, addressing and slave id taken from its own sub-entity of the
            /// line.
            /// </summary>
            protected ModbusBaseProtocolSettingsData(SerialLineEntity entity, TransmissionMode transmissionMode, Addressing addressing, int slaveId)
                : base(entity)
            {

                Values = new HashSet<KeyValueData>();

                Values.Add(new KeyValueData(LocalizationResources.labelProtocol, Protocol));
                Values.Add(new KeyValueData(LocalizationResources.labelResponseTime, ResponseTime));
                // The invariant culture keeps the number format independent of the user interface
                // culture.
                Values.Add(new KeyValueData(LocalizationResources.labelTimeBetweenFrames, entity.TimeBetweenFrames.ToString(CultureInfo.InvariantCulture)));
                Values.Add(new KeyValueData(LocalizationResources.labelTransmissionMode, EnumLocalizationHelper.GetEnumMemberLocalization(transmissionMode)));
                Values.Add(new KeyValueData(LocalizationResources.labelAddressing, EnumLocalizationHelper.GetEnumMemberLocalization(addressing)));
                // The slave address is listed only with slave addressing; otherwise the address
                // row is absent.
                if (addressing == Addressing.SlaveAddressing)
                {
                    // The slave id is written in invariant form, so a slaveId of 5 gives the row
                    // value "5".
                    Values.Add(new KeyValueData(LocalizationResources.Address, slaveId.ToString(CultureInfo.InvariantCulture)));
                }

            }

            /// <summary>
            /// Convert values
            /// </summary>
            /// <returns></returns>
            public override IEnumerable<KeyValueData> ToValues()
            {
                // Returns a copy as an array, so later changes to the set are not visible through
                // it.
                return Values.ToArray();
            }
        }

        /// <summary>
        /// The modbus protocol settings data
        /// </summary>
        private class ModbusProtocolSettingsData : ModbusBaseProtocolSettingsData
        {
            /// <summary>
            /// Reads from entity.ModbusEntity, which must be non-null for a Modbus line.
            /// </summary>
            public ModbusProtocolSettingsData(SerialLineEntity entity)
                : base(entity, entity.ModbusEntity.TransmissionMode, entity.ModbusEntity.Addressing, entity.ModbusEntity.SlaveId)
            {
            }
        }

        /// <summary>
        /// The display protocol settings data
        /// </summary>
        private class DisplayProtocolSettingsData : ModbusBaseProtocolSettingsData
        {
            /// <summary>
            /// Reads from entity.DisplayEntity rather than ModbusEntity, but builds the same row
            /// layout as Modbus.
            /// </summary>
            public DisplayProtocolSettingsData(SerialLineEntity entity)
                : base(entity, entity.DisplayEntity.TransmissionMode, entity.DisplayEntity.Addressing, entity.DisplayEntity.SlaveId)
            {
            }
        }

        /// <summary>
        /// The ascii protocol settings data
        /// </summary>
        private class AsciiProtocolSettingsData : ProtocolSettingsData
        {
            /// <summary>
            /// A List keeps insertion order, so rows print in the order the constructor adds them.
            /// </summary>
            private List<KeyValueData> Values { get; set; }

            public AsciiProtocolSettingsData(SerialLineEntity entity)
                : base(entity)
            {
                Values = new List<KeyValueData>();
                AddToValues(LocalizationResources.labelProtocol, Protocol);
                AddToValues(LocalizationResources.labelResponseTime, ResponseTime);
                // Frame length is checked first, so it wins when both stop conditions are
                // available. When neither is available, stopCondition stays empty and the stop
                // condition row is skipped.
                string stopCondition = string.Empty;
                if (entity.AsciiEntity.FrameLengthReceivedAvailable)
                {
                    // KeyValueTemplate merges the label and its value into one string. With a
                    // frame length of 10, the row value is the frame-length label joined with "10"
                    // as that template lays it out.
                    stopCondition = string.Format(LocalizationResources.KeyValueTemplate, LocalizationResources.labelFrameLengthReceived, entity.AsciiEntity.FrameLengthReceived.ToString(CultureInfo.InvariantCulture));
                }
                else if (entity.AsciiEntity.FrameReceivedTimeoutAvailable)
                {
                    stopCondition = string.Format(LocalizationResources.KeyValueTemplate, LocalizationResources.labelFrameReceivedTimeout, entity.AsciiEntity.FrameReceivedTimeout.ToString(CultureInfo.InvariantCulture));
                }
                // The header key carries the chosen stop condition text as its value. The row
                // appears only when one of the two branches above set stopCondition.
                AddToValues(!string.IsNullOrEmpty(stopCondition), LocalizationResources.headerStopCondition, stopCondition);
                // The frame structure header row is always added. Its value states with Yes or No
                // whether the send frame character is set.
                AddToValues(LocalizationResources.headerFrameStructure, string.Format(LocalizationResources.KeyValueTemplate, LocalizationResources.labelSendFrameCharacter, entity.AsciiEntity.SendFrameCharacter ? LocalizationResources.Yes : LocalizationResources.No));
                // This row and the two after it use the overload without a key, so each gets an
                // empty key under the frame structure header. Each appears only when its character
                // is enabled.
                AddToValues(entity.AsciiEntity.StartCharacterEnabled, string.Format(LocalizationResources.KeyValueTemplate, LocalizationResources.labelStartCharacter, GetAsciiFromInt(entity.AsciiEntity.StartCharacter)));
                AddToValues(entity.AsciiEntity.FirstEndCharacterEnabled, string.Format(LocalizationResources.KeyValueTemplate, LocalizationResources.labelFirstEndCharacter, GetAsciiFromInt(entity.AsciiEntity.FirstEndCharacter)));
                AddToValues(entity.AsciiEntity.SecondEndCharacterEnabled, string.Format(LocalizationResources.KeyValueTemplate, LocalizationResources.labelSecondEndCharacter, GetAsciiFromInt(entity.AsciiEntity.SecondEndCharacter)));
            }

            /// <summary>
            /// This is the single place that adds rows. The two overloads below forward to it, one
            /// with an empty key and one with enable fixed to true.
            /// </summary>
            private void AddToValues(bool enable, string key, string value)
            {
                if (enable)
                {
                    Values.Add(new KeyValueData(key, value));
                }
            }

            /// <summary>
            /// The empty key makes the row read as a continuation line under the header row that
            /// came before it.
            /// </summary>
            private void AddToValues(bool enable, string value)
            {
                AddToValues(enable, string.Empty, value);
            }

            /// <summary>
            /// Used for rows that must always appear.
            /// </summary>
            private void AddToValues(string key, string value)
            {
                AddToValues(true, key, value);
            }

            /// <summary>
            /// Convert values
            /// </summary>
            /// <returns></returns>
            public override IEnumerable<KeyValueData> ToValues()
            {
                return Values.ToArray();
            }

            /// <summary>
            /// Prints the number followed by the text from SerialLineEntity.GetAsciiFromInt in
            /// parentheses. A value of 13 gives "13 (" plus that text plus ")".
            /// </summary>
            private string GetAsciiFromInt(int value)
            {
                return string.Format("{0} ({1})", value, SerialLineEntity.GetAsciiFromInt(value));
            }
        }

        /// <summary>
        /// The IO Scanner protocol settings data
        /// </summary>
        public class IoScannerProtocolSettingsData : ProtocolSettingsData
        {
            /// <summary>
            /// Holds only the line-level protocol rows. Device details stay in IoScannerDeviceData
            /// and are not part of ToValues.
            /// </summary>
            private List<KeyValueData> Values { get; set; }

            /// <summary>
            /// Devices data
            /// </summary>
            public List<IoScannerDeviceData> IoScannerDeviceData { get; private set; }

            /// <summary>
            /// Constructor using a wrapper for a SerialLineEntity with IoScanner protocol
            /// </summary>
            /// <param name="entity">Wrapper for the IoScanner SerialLine entity</param>
            public IoScannerProtocolSettingsData(SerialLineEntity entity)
                : base(entity)
            {
                // Four rows: protocol, response time, time between frames and transmission mode.
                // Unlike the Modbus base, there is no addressing or address row.
                Values = new List<KeyValueData>();
                Values.Add(new KeyValueData(LocalizationResources.labelProtocol, Protocol));
                Values.Add(new KeyValueData(LocalizationResources.labelResponseTime, ResponseTime));
                Values.Add(new KeyValueData(LocalizationResources.labelTimeBetweenFrames, entity.TimeBetweenFrames.ToString(CultureInfo.InvariantCulture)));
                Values.Add(new KeyValueData(LocalizationResources.labelTransmissionMode, EnumLocalizationHelper.GetEnumMemberLocalization(entity.IoScannerEntity.TransmissionMode)));

                // IoScanner Devices data
                IoScannerDeviceData = new List<IoScannerDeviceData>();

                // Add each device
                foreach (SerialLineIoScannerDeviceEntity device in entity.IoScannerEntity.Devices)
                {
                    // Creates one data object per device entity, in the same order as Devices.
                    IoScannerDeviceData.Add(new IoScannerDeviceData(device));
                }
            }

            /// <summary>
            /// Convert values
            /// </summary>
            /// <returns></returns>
            public override IEnumerable<KeyValueData> ToValues()
            {
                return Values.ToArray();
            }
        }

        /// <summary>
        /// IO Scanner Device data - represent IO Scanner device.
        /// </summary>
        public class IoScannerDeviceData : TableListData
        {

            // Id (only for filtering after compare)
            public string DeviceId { get; private set; }

            /// <summary>
            /// values in dictionary for diff template
            /// </summary>
            protected List<KeyValueData> Values { get; set; }

            /// <summary>
            /// Dictionary value of name
            /// </summary>
            public string Name
            {
                get
                {
                    // These getters read rows by position. Positions 0 to 2 are fixed as name,
                    // address and type, and the last three getters are counted from idxSlaveAddr.
                    return Values == null ? null : Values[0].Value;
                }
            }

            /// <summary>
            /// Dictionary value of address
            /// </summary>
            public string Address
            {
                get
                {
                    return Values == null ? null : Values[1].Value;
                }
            }

            /// <summary>
            /// Dictionary value of type name
            /// </summary>
            public string DeviceTypeName
            {
                get
                {
                    return Values == null ? null : Values[2].Value;
                }
            }

            /// <summary>
            /// Dictionary value of slave address
            /// </summary>
            public string SlaveAddress
            {
                get
                {
                    // Reading through idxSlaveAddr lets a derived class insert a row before the
                    // slave address and still have these three getters find the right rows.
                    return Values == null ? null : Values[idxSlaveAddr].Value;
                }
            }

            /// <summary>
            /// Dictionary value of response time
            /// </summary>
            public string ResponseTime
            {
                get
                {
                    return Values == null ? null : Values[idxSlaveAddr + 1].Value;
                }
            }

            /// <summary>
            /// Dictionary value of reset variable
            /// </summary>
            public string ResetVariable
            {
                get
                {
                    return Values == null ? null : Values[idxSlaveAddr + 2].Value;
                }
            }

            // Channel data
            public List<IoScannerChannelData> IoScannerChannelData { get; private set; }

            // Init request data
            public List<IoScannerInitRequestData> IoScannerInitRequestData { get; private set; }

            /// <summary>
            /// Starts at 3, the slave address row in the base layout. ReportModbusRemoteServerData
            /// moves it to 4 after inserting its Index row.
            /// </summary>
            protected int idxSlaveAddr = 3;

            /// <summary>
            /// Constructor using a wrapper for a SerialLineEntity with IoScanner protocol
            /// </summary>
            /// <param name="ioScannerDeviceEntity">Wrapper for the IoScanner device</param>
            public IoScannerDeviceData(SerialLineIoScannerDeviceEntity ioScannerDeviceEntity)
            {
                // Formatted with the current culture. The existing note says the id is only used
                // to filter results after a compare.
                DeviceId = ioScannerDeviceEntity.DeviceId.ToString(CultureInfo.CurrentCulture);
                // The order of these six rows is what the position-based getters rely on.
                // Reordering or removing one would make Name through ResetVariable return the
                // wrong values.
                Values = new List<KeyValueData>() 
                    { 
                        new KeyValueData(LocalizationResources.headerName, ioScannerDeviceEntity.Name),
                        new KeyValueData(LocalizationResources.headerAddress, ioScannerDeviceEntity.Address),
                        new KeyValueData(LocalizationResources.headerType, ioScannerDeviceEntity.DeviceTypeName),
                        new KeyValueData(LocalizationResources.headerSlaveAddress, ioScannerDeviceEntity.SlaveAddress),
                        new KeyValueData(LocalizationResources.labelResponseTime, ioScannerDeviceEntity.ResponseTime),
                        new KeyValueData(LocalizationResources.headerResetVariable, ioScannerDeviceEntity.ResetVariable)
                    };

                // Channel data
                IoScannerChannelData = new List<IoScannerChannelData>();
                
                // Add each channel
                foreach (SerialLineIoScannerChannelEntity channel in ioScannerDeviceEntity.Channels)
                {
                    // Creates one channel data object per channel, in the same order as Channels.
                    IoScannerChannelData.Add(new IoScannerChannelData(channel));
                }

                // Init request data
                IoScannerInitRequestData = new List<IoScannerInitRequestData>();

                // Add each request
                foreach (SerialLineIoScannerInitRequestEntity initRequest in ioScannerDeviceEntity.InitRequests)
                {
                    // Creates one init-request data object per request, in the same order as
                    // InitRequests.
                    IoScannerInitRequestData.Add(new IoScannerInitRequestData(initRequest));
                }
            }

            /// <summary>
            /// Convert values
            /// </summary>
            /// <returns></returns>
            public IEnumerable<KeyValueData> ToValues(bool forCompare)
            {
                // For a compare, every row whose key starts with the header name text is removed,
                // and the rest keep their order. StartsWith without a comparison argument uses the
                // current culture.
                if (forCompare)
                {
                    // Workaround to print device name
                    return Values.Where(v => !v.Key.StartsWith(LocalizationResources.headerName)).ToArray();
                }
                else
                {
                    // Without compare mode, all rows are returned as a new array.
                    return Values.ToArray();
                }
            }
        }

        /// <summary>
        /// IO Scanner channel data - represent IO Scanner channel.
        /// </summary>
        public class IoScannerChannelData : TableListData
        {
            // Channel Id
            public string ChannelId { get; private set; }

            // Name
            public string Name { get; private set; }

            // Access type
            public string AccessType { get; private set; }

            // Trigger info
            public string TriggerInfo { get; private set; }

            // Comment
            public string Comment { get; private set; }

            // Read offset
            public string ReadOffset { get; set; }

            // Read length
            public string ReadLength { get; private set; }

            // Write offset
            public string WriteOffset { get; set; }

            // Write length
            public string WriteLength { get; private set; }

            // Error handling
            public string ErrorHandling { get; private set; }

            /// <summary>
            /// Constructor using a wrapper for SerialLineIoScannerChannelEntity
            /// </summary>
            /// <param name="ioScannerChannelEntity">Wrapper for the IO Scanner channel</param>
            public IoScannerChannelData(SerialLineIoScannerChannelEntity ioScannerChannelEntity)
            {
                // ChannelId and the lengths below use ToString() with no culture argument, so they
                // follow the current culture.
                ChannelId = ioScannerChannelEntity.ChannelId.ToString();
                Name = ioScannerChannelEntity.Name;
                AccessType = EnumLocalizationHelper.GetEnumMemberLocalization(ioScannerChannelEntity.AccessType);
                // The trailing space separates the trigger text from the cycle time or memory bit
                // appended next.
                TriggerInfo = EnumLocalizationHelper.GetEnumMemberLocalization(ioScannerChannelEntity.Trigger) + " ";
                if (ioScannerChannelEntity.Trigger == IoScannerChannelTrigger.IoScannerChannelTriggerCyclic)
                {
                    // A literal "0" is appended after the cycling time digits, so the printed
                    // number is the stored value times ten. A CyclingTime of 5 gives the trigger
                    // text, then "50 ", then the millisecond unit.
                    TriggerInfo = TriggerInfo + ioScannerChannelEntity.CyclingTime.ToString() + "0 " + LocalizationResources.UnitMilliseconds;
                }
                else
                {
                    // Any trigger that is not cyclic shows the memory bit instead of a time.
                    TriggerInfo = TriggerInfo + ioScannerChannelEntity.MemoryBit;
                }
                Comment = ioScannerChannelEntity.Comment;
                // Read-capable access types fill read offset, length and error handling. Other
                // types get empty strings, so those cells print blank rather than null.
                if (IoScannerHelper.IsAccessTypeRead(ioScannerChannelEntity.AccessType))
                {
                    ReadOffset = ioScannerChannelEntity.ReadOffset;
                    ReadLength = ioScannerChannelEntity.ReadLength.ToString();
                    ErrorHandling = EnumLocalizationHelper.GetEnumMemberLocalization(ioScannerChannelEntity.ErrorHandling);
                }
                else
                {
                    ReadOffset = "";
                    ReadLength = "";
                    ErrorHandling = "";
                }
                // Checked on its own, separately from the read check. An access type that passes
                // both checks fills both groups, and one that passes neither leaves all five
                // fields empty.
                if (IoScannerHelper.IsAccessTypeWrite(ioScannerChannelEntity.AccessType))
                {
                    WriteOffset = ioScannerChannelEntity.WriteOffset;
                    WriteLength = ioScannerChannelEntity.WriteLength.ToString();
                }
                else
                {
                    WriteOffset = "";
                    WriteLength = "";
                }
            }
        }

        /// <summary>
        /// IO Scanner init request data - represent IO Scanner init request.
        /// </summary>
        public class IoScannerInitRequestData : TableListData
        {
            // Request Id
            public string RequestId { get; private set; }

            // Access type
            public string AccessType { get; private set; }

            // Offset
            public string Offset { get; set; }

            // Length
            public string Length { get; private set; }

            // Initialization value
            public string InitializationValue { get; set; }

            // Comment
            public string Comment { get; private set; }

            /// <summary>
            /// Constructor using a wrapper for SerialLineIoScannerInitRequestEntity
            /// </summary>
            /// <param name="lineIoScannerInitRequestEntity">Wrapper for the IO Scanner Init Request</param>
            public IoScannerInitRequestData(SerialLineIoScannerInitRequestEntity lineIoScannerInitRequestEntity)
            {
                // Each field is copied or localized directly from the request entity, with no
                // conditions.
                RequestId = lineIoScannerInitRequestEntity.RequestId.ToString();
                AccessType = EnumLocalizationHelper.GetEnumMemberLocalization(lineIoScannerInitRequestEntity.AccessType);
                Offset = lineIoScannerInitRequestEntity.Offset;
                Length = lineIoScannerInitRequestEntity.Length.ToString();
                InitializationValue = lineIoScannerInitRequestEntity.InitializationValue;
                Comment = lineIoScannerInitRequestEntity.Comment;
            }
        }
    }

    /// <summary>
    /// ReportRemoteDevice Data class.
    /// </summary>
    public class ReportModbusRemoteServerData : ReportSerialLineData.IoScannerDeviceData
    {
        /// <summary>
        /// Reads position 3, where the constructor inserts the Index row ahead of the former slave
        /// address row.
        /// </summary>
        public string Index
        {
            get
            {
                return Values == null ? null : Values[3].Value;
            }
        }

        public string Scanned
        {
            get
            {
                // The base layout plus Index fills positions 0 to 6. The three rows appended by
                // the constructor then sit at 7 (scanned), 8 (init request unit id) and 9 (channel
                // unit id).
                return Values == null ? null : Values[7].Value;
            }

        }

        public string InitRequestUnitId
        {
            get
            {
                return Values == null ? null : Values[8].Value;
            }
        }

        public string ChannelUnitId
        {
            get
            {
                return Values == null ? null : Values[9].Value;
            }
        }

        /// <summary>
        /// Constructor using a wrapper for a Remote Sevre
        /// </summary>
        /// <param name="remoteServer">Wrapper for the Remote Servre</param>
        public ReportModbusRemoteServerData(RemoteServer remoteServer) : base(remoteServer)
        {
            // Must run before the insert. At this point Values[3] is still the slave address row,
            // so its label is changed to IP address while its value is kept.
            Values[idxSlaveAddr].Key = LocalizationResources.IPAddress.WithColon();
            // Inserts at 3, and the post-increment then moves idxSlaveAddr to 4, so SlaveAddress,
            // ResponseTime and ResetVariable read positions 4, 5 and 6. A DeviceId of 0 gives
            // Index "1".
            Values.Insert(idxSlaveAddr++, new KeyValueData(LocalizationResources.Index, (remoteServer.DeviceId + 1).ToString()));
            // Marked as scanned when the server has at least one channel or init request, and as
            // not scanned otherwise.
            var scanned = remoteServer.Channels.Any() || remoteServer.InitRequests.Any() ? LocalizationResources.Yes : LocalizationResources.No;
            Values.Add(new KeyValueData(LocalizationResources.headerIsScanned, scanned));
            Values.Add(new KeyValueData(LocalizationResources.InitRequestUnitID, remoteServer.InitRequestUnitId));
            Values.Add(new KeyValueData(LocalizationResources.ChannelsUnitID, remoteServer.ChannelUnitId));
        }
    }

    /// <summary>
    /// The instruction line wrapper to display line number and number format informations
    /// </summary>
    public class ReportInstructionLineData
    {
        private readonly int _number;
        private readonly string _numberFormat;
        public string Number
        {
            get
            {
                // Formatted on every read with the stored format string. For example, number 7
                // with format "D3" gives "007", and an invalid format string throws
                // FormatException here rather than in the constructor.
                return _number.ToString(_numberFormat);
            }
        }
        public string Instruction { get; private set; }
        public string Comment { get; private set; }

        /// <summary>
        /// instructionLine must be non-null, since both of its properties are read here.
        /// </summary>
        public ReportInstructionLineData(int number, String numberFormat, InstructionLineEntity instructionLine)
        {
            _number = number;
            _numberFormat = numberFormat;
            Instruction = instructionLine.InstructionLine;
            Comment = instructionLine.Comment;
        }
    }

    /// <summary>
    /// Report teble entry
    /// </summary>
    public class ReportProjectDescriptionData
    {
        public string Description { get; private set; }

        public ReportProjectDescriptionData(ProjectInformations projectInformation)
        {
            // Starts empty so that a null project or a null or empty description still leaves
            // Description as an empty string, never null.
            Description = string.Empty;
            if (projectInformation != null && !string.IsNullOrEmpty(projectInformation.Description))
            {
                Description = projectInformation.Description;
            }
        }
    }

    /// <summary>
    /// Report teble entry
    /// </summary>
    public class ReportSymbolData : TableListData
    {
        public string Used { get; private set; }
        public string Address { get; private set; }
        public string Symbol { get; private set; }
        public string Comment { get; private set; }

        public ReportSymbolData(bool used, string address, string symbol, string comment = "")
        {
            // A used symbol shows "X", and an unused one shows an empty cell.
            Used = used ? "X" : string.Empty;
            Address = address;
            Symbol = symbol;
            Comment = comment;
        }

        /// <summary>
        /// Return true if every values are empty
        /// </summary>
        public bool IsEmpty
        {
            // Used is not part of this check, so a row that has only the used mark still counts as
            // empty.
            get {return string.IsNullOrEmpty(Address) && string.IsNullOrEmpty(Symbol) && string.IsNullOrEmpty(Comment); }
        }
    }
}
