using System.Linq;
using CommonServiceLocator;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Drive;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Helpers
{
    public static class IoScannerHelper
    {
        #region Public methods

        public static IoScannerEntityBase GetIoScannerEntity(ProjectDescriptor project, out int type, bool fromUpload = false)
        {
            var plc = project.HardwareConfiguration.Plc;

            if (plc.SerialLineConfiguration.Protocol == Protocol.ProtocolIoScanner)
            {
                type = 1;
                return plc.SerialLineConfiguration.IoScannerEntity;
            }

            // This can be null when neither the CPU nor any cartridge has an additional serial
            // line, so the protocol test must stay behind the null check.
            var serialLine2 = SerialLineHelper.GetSL2Entity(plc);
            if (serialLine2 != null && serialLine2.Protocol == Protocol.ProtocolIoScanner)
            {
                type = 2;
                return serialLine2.IoScannerEntity;
            }

            // Each link is null-checked because a PLC may have no Ethernet configuration or no
            // Modbus TCP slave.
            if (plc.Cpu.EthernetConfiguration != null && plc.Cpu.EthernetConfiguration.ModbusTcpSlave != null && plc.Cpu.EthernetConfiguration.ModbusTcpSlave.IsIoScanner)
            {
                type = 3;
                return plc.Cpu.EthernetConfiguration.ModbusTcpSlave;
            }

            type = 0;
            return null;
        }

        /// <summary>
        /// Returns the base number that device ids are added to in scanner addresses, for the line
        /// GetIoScannerEntity returns, checked in the same order: 100 for serial line 1, 200 for
        /// the second serial line, 300 for Modbus TCP; 200 when no line scans.
        /// </summary>
        public static int GetIoScannerDeviceIndex(ProjectDescriptor project)
        {
            var serialLineIndex = 100;
            var plc = project.HardwareConfiguration.Plc;

            if (plc.SerialLineConfiguration.Protocol != Protocol.ProtocolIoScanner)
            {
                serialLineIndex = 200;
                var serialLine2 = SerialLineHelper.GetSL2Entity(plc);
                // The base reaches 300 only when the second line is missing or not scanning and
                // Modbus TCP scans. Otherwise it stays 200, which is the value for both the second
                // serial line and the case where nothing scans.
                if ((serialLine2 == null || serialLine2.Protocol != Protocol.ProtocolIoScanner)
                    && plc.Cpu.EthernetConfiguration != null && plc.Cpu.EthernetConfiguration.ModbusTcpSlave != null && plc.Cpu.EthernetConfiguration.ModbusTcpSlave.IsIoScanner)
                {
                    serialLineIndex = 300;
                }
            }

            return serialLineIndex;
        }

        public static void CreateAllDeviceAddresses(ProjectDescriptor project, IoScannerEntityBase ioScannerEntity)
        {
            // Takes the base from the project so that the addresses match the line
            // GetIoScannerEntity selects.
            CreateAllDeviceAddresses(GetIoScannerDeviceIndex(project), ioScannerEntity);
        }

        /// <summary>
        /// Appends entries and never clears a list, so calling it twice on the same entity adds
        /// every entry again with higher indexes. Every address puts serialLineIndex + DeviceId
        /// first; for example, base 100 with DeviceId 3 gives 103.
        /// </summary>
        public static void CreateAllDeviceAddresses(int serialLineIndex, IoScannerEntityBase ioScannerEntity)
        {
            foreach (var device in ioScannerEntity.Devices)
            {
                // Devices without an address get no Drive entry. The drive index is the text after
                // "%DRV" parsed as an integer, so "%DRV2" gives 2; any other remainder makes
                // int.Parse throw.
                if (!string.IsNullOrEmpty(device.Address))
                {
                    var index = int.Parse(device.Address.Replace("%DRV", string.Empty));

                    ioScannerEntity.Drives.Add(new Drive
                    {
                        Index = index,
                        Address = device.Address
                    });
                }

                // One status register per device, e.g. base 200 and DeviceId 5 give "%IWNS205".
                ioScannerEntity.RegisterDeviceStatusIoScanner.Add(new RegisterIoScannerStatus
                {
                    Index = device.DeviceId,
                    Address = string.Format("%IWNS{0}", serialLineIndex + device.DeviceId)
                });

                // Computed once per device, before its channels, so each channel status index is
                // ChannelId plus one past the largest index that existed before this device. For
                // example, if the largest index is 4, channels 0 and 1 get 5 and 6. Channel ids
                // that are not consecutive leave gaps.
                var indexBaseIoStatus = 0;

                if (ioScannerEntity.RegisterInputsStatusIoScanner.Any())
                {
                    indexBaseIoStatus = ioScannerEntity.RegisterInputsStatusIoScanner.Max(r => r.Index) + 1;
                }

                foreach (var channel in device.Channels)
                {
                    // Every channel gets a status entry whatever its access type, addressed
                    // "%IWNS<device>.<channel>".
                    ioScannerEntity.RegisterInputsStatusIoScanner.Add(new RegisterIoScannerStatus
                    {
                        Index = channel.ChannelId + indexBaseIoStatus,
                        Address = string.Format("%IWNS{0}.{1}", serialLineIndex + device.DeviceId, channel.ChannelId)
                    });

                    #region Channels

                    // Each case below recomputes its base from its own list for every channel, so
                    // indexes stay consecutive within each list across all devices. Access types
                    // not listed add nothing beyond the status entry.
                    switch (channel.AccessType)
                    {
                        case IoScannerChannelAccessType.IoScannerChannelAccessReadCoils:
                        case IoScannerChannelAccessType.IoScannerChannelAccessReadDiscreteInputs:
                            var indexBaseDi = 0;

                            if (ioScannerEntity.DigitalInputsIoScanner.Count > 0)
                            {
                                indexBaseDi = ioScannerEntity.DigitalInputsIoScanner.Max(e => e.Index) + 1;
                            }

                            // Adds one bit per ReadLength. For example, base 100, DeviceId 1,
                            // channel 2, ReadLength 3 and an empty list give indexes 0, 1, 2 with
                            // addresses %IN101.2.0, %IN101.2.1 and %IN101.2.2. A length of 0 adds
                            // nothing.
                            for (var indexDi = 0; indexDi < channel.ReadLength; indexDi++)
                            {
                                ioScannerEntity.DigitalInputsIoScanner.Add(new DigitalIoScanner
                                {
                                    Index = indexDi + indexBaseDi,
                                    Address = string.Format("%IN{0}.{1}.{2}", serialLineIndex + device.DeviceId, channel.ChannelId, indexDi),
                                    Channel = channel.Name
                                });
                            }
                            break;

                        case IoScannerChannelAccessType.IoScannerChannelAccessWriteSingleCoil:
                        case IoScannerChannelAccessType.IoScannerChannelAccessWriteMultipleCoils:
                            var indexBaseDo = 0;

                            if (ioScannerEntity.DigitalOutputsIoScanner.Count > 0)
                            {
                                indexBaseDo = ioScannerEntity.DigitalOutputsIoScanner.Max(e => e.Index) + 1;
                            }

                            // Coil outputs use WriteLength and the "%QN" prefix, which
                            // IsAddressReadOnly later parses.
                            for (var indexDo = 0; indexDo < channel.WriteLength; indexDo++)
                            {
                                ioScannerEntity.DigitalOutputsIoScanner.Add(new DigitalIoScanner
                                {
                                    Index = indexDo + indexBaseDo,
                                    Address = string.Format("%QN{0}.{1}.{2}", serialLineIndex + device.DeviceId, channel.ChannelId, indexDo),
                                    Channel = channel.Name
                                });
                            }
                            break;

                        // Holding and input registers both land in the register inputs list with
                        // the "%IWN" prefix.
                        case IoScannerChannelAccessType.IoScannerChannelAccessReadHoldingRegisters:
                        case IoScannerChannelAccessType.IoScannerChannelAccessReadInputRegisters:
                            var indexBaseRi = 0;

                            if (ioScannerEntity.RegisterInputsIoScanner.Count > 0)
                            {
                                indexBaseRi = ioScannerEntity.RegisterInputsIoScanner.Max(e => e.Index) + 1;
                            }

                            for (var indexRi = 0; indexRi < channel.ReadLength; indexRi++)
                            {
                                ioScannerEntity.RegisterInputsIoScanner.Add(new RegisterIoScanner
                                {
                                    Index = indexRi + indexBaseRi,
                                    Address = string.Format("%IWN{0}.{1}.{2}", serialLineIndex + device.DeviceId, channel.ChannelId, indexRi),
                                    Channel = channel.Name
                                });
                            }
                            break;

                        // Register outputs use WriteLength and the "%QWN" prefix.
                        case IoScannerChannelAccessType.IoScannerChannelAccessWriteSingleRegister:
                        case IoScannerChannelAccessType.IoScannerChannelAccessWriteMultipleRegisters:
                            var indexBaseRo = 0;

                            if (ioScannerEntity.RegisterOutputsIoScanner.Count > 0)
                            {
                                indexBaseRo = ioScannerEntity.RegisterOutputsIoScanner.Max(e => e.Index) + 1;
                            }

                            for (var indexRo = 0; indexRo < channel.WriteLength; indexRo++)
                            {
                                ioScannerEntity.RegisterOutputsIoScanner.Add(new RegisterIoScanner
                                {
                                    Index = indexRo + indexBaseRo,
                                    Address = string.Format("%QWN{0}.{1}.{2}", serialLineIndex + device.DeviceId, channel.ChannelId, indexRo),
                                    Channel = channel.Name
                                });
                            }
                            break;

                        // A read/write channel adds ReadLength input words and WriteLength output
                        // words under the same channel id. Both bases are taken before either
                        // loop, and each base comes from its own list.
                        case IoScannerChannelAccessType.IoScannerChannelAccessReadWriteMultipleRegisters:
                            var indexBaseRi2 = 0;

                            if (ioScannerEntity.RegisterInputsIoScanner.Count > 0)
                            {
                                indexBaseRi2 = ioScannerEntity.RegisterInputsIoScanner.Max(e => e.Index) + 1;
                            }

                            var indexBaseRo2 = 0;

                            if (ioScannerEntity.RegisterOutputsIoScanner.Count > 0)
                            {
                                indexBaseRo2 = ioScannerEntity.RegisterOutputsIoScanner.Max(e => e.Index) + 1;
                            }

                            for (var indexRi2 = 0; indexRi2 < channel.ReadLength; indexRi2++)
                            {
                                ioScannerEntity.RegisterInputsIoScanner.Add(new RegisterIoScanner
                                {
                                    Index = indexRi2 + indexBaseRi2,
                                    Address = string.Format("%IWN{0}.{1}.{2}", serialLineIndex + device.DeviceId, channel.ChannelId, indexRi2),
                                    Channel = channel.Name
                                });
                            }

                            for (var indexRo2 = 0; indexRo2 < channel.WriteLength; indexRo2++)
                            {
                                ioScannerEntity.RegisterOutputsIoScanner.Add(new RegisterIoScanner
                                {
                                    Index = indexRo2 + indexBaseRo2,
                                    Address = string.Format("%QWN{0}.{1}.{2}", serialLineIndex + device.DeviceId, channel.ChannelId, indexRo2),
                                    Channel = channel.Name
                                });
                            }
                            break;
                    }

                    #endregion
                }
            }
        }

        /// <summary>
        /// Only "%QN" and "%QWN" outputs can be read-only, so every other address returns false at
        /// once. This needs a registered context to reach the current project.
        /// </summary>
        public static bool IsAddressReadOnly(string address)
        {
            if (!address.StartsWith("%QN") && !address.StartsWith("%QWN"))
            {
                return false;
            }

            var project = ServiceLocator.Current.GetInstance<ISoMachineBasicContext>().CurrentProject;

            int type;
            var ioScannerEntity = GetIoScannerEntity(project, out type);

            if (ioScannerEntity != null)
            {
                var addToVerify = address;
                var deviceIndex = GetIoScannerDeviceIndex(project);

                // Any suffix from ':' onward is cut, so only "<device>.<channel>.<item>" is
                // parsed.
                var iIndex = address.IndexOf(':');
                if (iIndex != -1) addToVerify = address.Substring(0, iIndex);

                // Stripping "%QN" leaves a "%QWN" prefix untouched, so the second Replace handles
                // it. For example, "%QWN101.2.0" splits into 101, 2 and 0.
                var splittedAddress = addToVerify.Replace("%QN", string.Empty).Replace("%QWN", string.Empty).Split('.');

                // Addresses without exactly three parts are not treated as read-only.
                if (splittedAddress.Length == 3)
                {
                    // The device id is recovered by removing the base; with base 100, "101"
                    // matches DeviceId 1. A first part that is not numeric makes int.Parse throw.
                    var device = ioScannerEntity.Devices.FirstOrDefault(d => d.DeviceId + deviceIndex == int.Parse(splittedAddress[0]));

                    // Only drive devices are checked, and only when some drive function block's
                    // Axis equals the device's "%DRV" number.
                    if (device != null && device.DeviceGeneralType == IoScannerDeviceType.IoScannerDrive &&
                        project.SoftwareConfiguration.FunctionBlocks.OfType<DriveFunctionBlockBase>().Any(drive => (int)drive.Axis.Value == int.Parse(device.Address.Replace("%DRV", string.Empty))))
                    {
                        int channel;

                        if (int.TryParse(splittedAddress[1], out channel))
                        {
                            var c = device.Channels.FirstOrDefault(d => d.ChannelId == channel);
                            if (c != null)
                            {
                                // The address is read-only exactly when its channel cannot be
                                // edited. An unknown channel id falls through to false.
                                return !c.CanEditChannel;
                            }
                        }
                    }
                }
            }

            return false;
        }

        public static bool IsAccessTypeRead(IoScannerChannelAccessType type)
        {
            return IsAccessType(type, true);
        }

        public static bool IsAccessTypeWrite(IoScannerChannelAccessType type)
        {
            return IsAccessType(type, false);
        }

        /// <summary>
        /// The read/write register type counts as both read and write. Any type not listed counts
        /// as neither.
        /// </summary>
        private static bool IsAccessType(IoScannerChannelAccessType type, bool read)
        {
            switch (type)
            {
                case IoScannerChannelAccessType.IoScannerChannelAccessReadCoils:
                case IoScannerChannelAccessType.IoScannerChannelAccessReadDiscreteInputs:
                case IoScannerChannelAccessType.IoScannerChannelAccessReadHoldingRegisters:
                case IoScannerChannelAccessType.IoScannerChannelAccessReadInputRegisters:
                    return read;

                case IoScannerChannelAccessType.IoScannerChannelAccessWriteSingleCoil:
                case IoScannerChannelAccessType.IoScannerChannelAccessWriteSingleRegister:
                case IoScannerChannelAccessType.IoScannerChannelAccessWriteMultipleCoils:
                case IoScannerChannelAccessType.IoScannerChannelAccessWriteMultipleRegisters:
                    return !read;

                case IoScannerChannelAccessType.IoScannerChannelAccessReadWriteMultipleRegisters:
                    return true;
            }

            return false;
        }

        #endregion
    }
}
