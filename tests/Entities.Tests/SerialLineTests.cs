/*
 * Tests for serial lines and their I/O scanners. Each one starts the host, loads a project through
 * a callback that clears the lines with ResetLines and adds devices built by Device, Channel and
 * BusCoupler, and then queries the context. The checks cover its object index (PlcObjects), the
 * line and address base that IoScannerHelper picks, read-only outputs, clone and load copies,
 * catalogue timing, and the two-way bus-coupler address conversion. Host.Start has to come before
 * LoadProject or LoadBusCoupler, because the queries read the context that Start returns.
 */
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.Helpers;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Drive;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Example;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Tests
{
    /// <summary>
    /// Serial lines, the I/O scanner on each medium, its addresses, and the bus-coupler address
    /// conversion.
    /// </summary>
    public class SerialLineTests
    {
        /// <summary>
        /// Short names for the two access types that Device gives its channels: channel 0 reads
        /// holding registers and channel 1 writes coils.
        /// </summary>
        private const IoScannerChannelAccessType ReadRegisters = IoScannerChannelAccessType.IoScannerChannelAccessReadHoldingRegisters;
        private const IoScannerChannelAccessType WriteCoils = IoScannerChannelAccessType.IoScannerChannelAccessWriteMultipleCoils;

        /// <summary>
        /// Puts every line of the PLC back to its defaults: serial line 1 in Modbus, no second
        /// line, Ethernet not scanning.
        /// </summary>
        private static PlcEntity ResetLines(ProjectDescriptor project)
        {
            // Each line is reset by loading a fresh default entity into the existing configuration
            // object, so whatever a previous run on the shared host left there is overwritten.
            var plc = project.HardwareConfiguration.Plc;
            plc.SerialLineConfiguration.Load(new SerialLineEntity());
            plc.Cpu.AdditionalSerialLineConfiguration = null;
            plc.Cpu.EthernetConfiguration.Load(new EthernetEntity());
            return plc;
        }

        /// <summary>
        /// The read and write lengths count the addresses the channel produces on each side. Which
        /// side is used depends on the access type, as ChannelAccessTypeDecidesItsAddresses shows.
        /// </summary>
        private static SerialLineIoScannerChannelEntity Channel(int id, IoScannerChannelAccessType access, ushort read, ushort write)
        {
            return new SerialLineIoScannerChannelEntity { ChannelId = id, Name = "ch" + id, AccessType = access, ReadLength = read, WriteLength = write };
        }

        /// <summary>
        /// A generic device with a register-reading channel 0, a coil-writing channel 1 and an
        /// init request.
        /// </summary>
        private static SerialLineIoScannerDeviceEntity Device(int id)
        {
            // The address number comes from DeviceId plus the line's base, not from SlaveAddress.
            // With base 100, Device(1) gives %IWN101 and Device(2) gives %IWN102.
            var device = new SerialLineIoScannerDeviceEntity { DeviceId = id, Name = "dev" + id, DeviceGeneralType = IoScannerDeviceType.IoScannerOther, SlaveAddress = (id + 1).ToString() };
            // Read length 2 gives two register inputs, .0.0 and .0.1. The write length of 0 gives
            // no output.
            device.Channels.Add(Channel(0, ReadRegisters, 2, 0));
            // Write length 3 gives three coil outputs, .1.0 to .1.2.
            device.Channels.Add(Channel(1, WriteCoils, 0, 3));
            device.InitRequests.Add(new SerialLineIoScannerInitRequestEntity { RequestId = 0, AccessType = IoScannerInitRequestAccessType.IoScannerInitRequestAccessWriteSingleRegister, Offset = "10", Length = 1, InitializationValue = "7" });
            return device;
        }

        [Fact]
        public void IoScannerOnSerialLineIndexesTheAddressesOfItsDevices()
        {
            var context = Host.Start();
            Host.LoadProject(project =>
            {
                var plc = ResetLines(project);
                plc.SerialLineConfiguration.Protocol = Protocol.ProtocolIoScanner;
                plc.SerialLineConfiguration.IoScannerEntity.Devices.Add(Device(1));
                plc.SerialLineConfiguration.IoScannerEntity.Devices.Add(Device(2));
                IoScannerHelper.CreateAllDeviceAddresses(project, plc.SerialLineConfiguration.IoScannerEntity);
            });
            var plcObjects = context.PlcObjects;
            var scanner = context.CurrentProject.HardwareConfiguration.Plc.SerialLineConfiguration.IoScannerEntity;

            // Device 2, channel 0, second of its two read registers.
            Assert.IsType<RegisterIoScanner>(plcObjects.GetPlcObject("%IWN102.0.1"));
            // Device 1, channel 1, third of its three written coils.
            Assert.IsType<DigitalIoScanner>(plcObjects.GetPlcObject("%QN101.1.2"));
            // Status words exist both per device (%IWNS102) and in a dotted form per channel
            // (%IWNS101.1).
            Assert.IsType<RegisterIoScannerStatus>(plcObjects.GetPlcObject("%IWNS102"));
            Assert.IsType<RegisterIoScannerStatus>(plcObjects.GetPlcObject("%IWNS101.1"));
            // Two register inputs per device give four in all. They are numbered in one sequence
            // across the whole scanner, not per device.
            Assert.Equal(new[] { 0, 1, 2, 3 }, scanner.RegisterInputsIoScanner.Select(r => r.Index));

            // Removing takes the scanner's addresses out of the index but keeps them in the
            // scanner's own lists. That is why AddIoScannerEntities can bring them back from the
            // same entity.
            plcObjects.RemoveIoScannerEntities(scanner);
            Assert.Null(plcObjects.GetPlcObject("%IWN102.0.1"));
            Assert.Null(plcObjects.GetPlcObject("%QN101.1.2"));

            plcObjects.AddIoScannerEntities(scanner);
            Assert.NotNull(plcObjects.GetPlcObject("%QN101.1.2"));
        }

        /// <summary>
        /// The line GetIoScannerEntity returns and the address base GetIoScannerDeviceIndex gives
        /// agree, whichever lines scan: serial line 1 first, then the second line, then Ethernet.
        /// </summary>
        [Theory]
        [InlineData(false, false, false, 0, 200)]
        [InlineData(true, false, false, 1, 100)]
        [InlineData(false, true, false, 2, 200)]
        [InlineData(false, false, true, 3, 300)]
        [InlineData(true, false, true, 1, 100)]
        [InlineData(false, true, true, 2, 200)]
        public void ScannerEntityAndAddressBaseNameTheSameLine(bool serialLine1, bool serialLine2, bool ethernet, int expectedType, int expectedBase)
        {
            var context = Host.Start();
            Host.LoadProject(project =>
            {
                var plc = ResetLines(project);
                // Lines that are not scanning get some other protocol, so only the flags decide
                // which line scans.
                plc.SerialLineConfiguration.Protocol = serialLine1 ? Protocol.ProtocolIoScanner : Protocol.ProtocolModbus;
                plc.Cpu.AdditionalSerialLineConfiguration = new SerialLineEntity { Protocol = serialLine2 ? Protocol.ProtocolIoScanner : Protocol.ProtocolAscii };
                plc.Cpu.EthernetConfiguration.ModbusTcpSlave.IsIoScanner = ethernet;
                // Every scanner gets a device 1 whether or not its line scans, so only the line
                // the helper chooses should produce %IWN(base+1).0.0.
                foreach (IoScannerEntityBase scanner in new IoScannerEntityBase[] { plc.SerialLineConfiguration.IoScannerEntity, plc.Cpu.AdditionalSerialLineConfiguration.IoScannerEntity, plc.Cpu.EthernetConfiguration.ModbusTcpSlave })
                {
                    scanner.Devices.Add(Device(1));
                }
                int line;
                // The reported line number is not needed here. Only the entity is used, and it is
                // null when no line scans.
                var entity = IoScannerHelper.GetIoScannerEntity(project, out line);
                if (entity != null)
                {
                    IoScannerHelper.CreateAllDeviceAddresses(project, entity);
                }
            });
            var current = context.CurrentProject;
            // The array is indexed by expectedType, and slot 0 is null for the case where no line
            // scans.
            var expectedEntity = new IoScannerEntityBase[]
            {
                null, current.HardwareConfiguration.Plc.SerialLineConfiguration.IoScannerEntity,
                current.HardwareConfiguration.Plc.Cpu.AdditionalSerialLineConfiguration.IoScannerEntity,
                current.HardwareConfiguration.Plc.Cpu.EthernetConfiguration.ModbusTcpSlave
            }[expectedType];

            int type;
            Assert.Same(expectedEntity, IoScannerHelper.GetIoScannerEntity(current, out type));
            Assert.Equal(expectedType, type);
            // Only the case with no scanning line also checks a project whose CPU has no Ethernet
            // configuration at all. The helper must then return null and 0 rather than fail.
            if (expectedType == 0)
            {
                // A CPU without Ethernet scans no line either.
                var noEthernet = new ProjectDescriptor(string.Empty, true);
                noEthernet.HardwareConfiguration.Plc.Cpu.EthernetConfiguration = null;
                Assert.Null(IoScannerHelper.GetIoScannerEntity(noEthernet, out type));
                Assert.Equal(0, type);
            }
            Assert.Equal(expectedBase, IoScannerHelper.GetIoScannerDeviceIndex(current));
            // For example, Ethernet alone gives base 300, so the register looked up is
            // %IWN301.0.0. With no scanning line this is %IWN201.0.0, which must not resolve to a
            // scanner register.
            string firstRegister = "%IWN" + (expectedBase + 1) + ".0.0";
            Assert.Equal(expectedType != 0, context.PlcObjects.GetPlcObject(firstRegister) is RegisterIoScanner);

            // Every case, including those where Ethernet does not scan, checks that renaming an
            // Ethernet scanner device marks the Ethernet configuration dirty, both deep and local,
            // and also marks the whole project dirty.
            current.HardwareConfiguration.Plc.Cpu.EthernetConfiguration.ModbusTcpSlave.Devices[0].Name = "renamed";
            Assert.True(current.HardwareConfiguration.Plc.Cpu.EthernetConfiguration.IsDeepDirty());
            Assert.True(current.HardwareConfiguration.Plc.Cpu.EthernetConfiguration.IsLocalDeepDirty());
            Assert.True(Host.DirtyService.IsProjectDirty);
        }

        /// <summary>
        /// Each access type of a channel gives its own kind of address, from the read or the write
        /// length; read-write registers give both.
        /// </summary>
        [Theory]
        [InlineData(IoScannerChannelAccessType.IoScannerChannelAccessReadCoils, "%IN105.3.0 %IN105.3.1")]
        [InlineData(IoScannerChannelAccessType.IoScannerChannelAccessWriteSingleCoil, "%QN105.3.0")]
        [InlineData(IoScannerChannelAccessType.IoScannerChannelAccessReadInputRegisters, "%IWN105.3.0 %IWN105.3.1")]
        [InlineData(IoScannerChannelAccessType.IoScannerChannelAccessWriteMultipleRegisters, "%QWN105.3.0")]
        [InlineData(IoScannerChannelAccessType.IoScannerChannelAccessReadWriteMultipleRegisters, "%IWN105.3.0 %IWN105.3.1 %QWN105.3.0")]
        public void ChannelAccessTypeDecidesItsAddresses(IoScannerChannelAccessType access, string expected)
        {
            // Runs without the host: the scanner and device stand alone, and the base is passed in
            // directly.
            var scanner = new SerialLineIoScannerEntity();
            var device = new SerialLineIoScannerDeviceEntity { DeviceId = 5 };
            // Channel 3 with read length 2 and write length 1. Each access type keeps only the
            // side it uses, except read-write registers, which keep both.
            device.Channels.Add(Channel(3, access, 2, 1));
            scanner.Devices.Add(device);

            // Base 100 plus DeviceId 5 gives 105, so every address starts with N105.3.
            IoScannerHelper.CreateAllDeviceAddresses(100, scanner);

            // The joined order is digital inputs, digital outputs, register inputs and register
            // outputs. The expected strings follow this order, so read-write lists its two inputs
            // before its output.
            var addresses = scanner.DigitalInputsIoScanner.Concat(scanner.DigitalOutputsIoScanner).Select(d => d.Address)
                .Concat(scanner.RegisterInputsIoScanner.Concat(scanner.RegisterOutputsIoScanner).Select(r => r.Address));
            Assert.Equal(expected, string.Join(" ", addresses));
            // The device gets one status word whatever its access type.
            Assert.Equal(new[] { "%IWNS105" }, scanner.RegisterDeviceStatusIoScanner.Select(s => s.Address));
        }

        /// <summary>
        /// A scanner output is read-only only on a channel that cannot be edited, of a drive whose
        /// axis a drive block uses.
        /// </summary>
        [Theory]
        [InlineData("%QWN101.0.0", IoScannerDeviceType.IoScannerDrive, true)]
        [InlineData("%QWN101.0.0:X3", IoScannerDeviceType.IoScannerDrive, true)]
        [InlineData("%QWN101.1.0", IoScannerDeviceType.IoScannerDrive, false)]
        [InlineData("%IWN101.0.0", IoScannerDeviceType.IoScannerDrive, false)]
        [InlineData("%QWN101.0.0", IoScannerDeviceType.IoScannerOther, false)]
        public void DriveChannelsUsedByADriveBlockAreReadOnly(string address, IoScannerDeviceType deviceType, bool readOnly)
        {
            Host.Start();
            Host.LoadProject(project =>
            {
                var plc = ResetLines(project);
                plc.SerialLineConfiguration.Protocol = Protocol.ProtocolIoScanner;
                // %DRV1 is the device address that the drive block's axis DRV1 at the block setup
                // refers to.
                var drive = new SerialLineIoScannerDeviceEntity { DeviceId = 1, DeviceGeneralType = deviceType, Address = "%DRV1" };
                var locked = Channel(0, IoScannerChannelAccessType.IoScannerChannelAccessWriteMultipleRegisters, 0, 2);
                // Only channel 0 is locked. Channel 1 stays editable, so its outputs must stay
                // writable even on a used drive.
                locked.CanEditChannel = false;
                drive.Channels.Add(locked);
                drive.Channels.Add(Channel(1, IoScannerChannelAccessType.IoScannerChannelAccessWriteMultipleRegisters, 0, 2));
                plc.SerialLineConfiguration.IoScannerEntity.Devices.Add(drive);
                var block = (DriveFunctionBlockBase)FunctionBlockFactoryManager.Instance.CreateSingle(ProgramElementTypes.McPowerAtv);
                block.Axis.Value = DriveAxis.DRV1;
                project.SoftwareConfiguration.FunctionBlocks.Add(block);
            });

            // Only the first two cases are read-only: an output word of the locked channel, or a
            // bit of it. They fail once the channel is editable, the address is an input, or the
            // device is not a drive.
            Assert.Equal(readOnly, IoScannerHelper.IsAddressReadOnly(address));
        }

        /// <summary>
        /// Bus couplers take their init-request delay and retries from the catalogue, or zero when
        /// the catalogue does not know them.
        /// </summary>
        [Theory]
        [InlineData(IoScannerEntityBase.SlBusCouplerDeviceTypeId, 12, 3)]
        [InlineData(IoScannerEntityBase.TcpBusCouplerDeviceTypeId, 0, 0)]
        public void BusCouplerInitRequestTimingComesFromTheCatalogue(int deviceTypeId, int delay, int retries)
        {
            Host.Start();
            // Clearing first leaves the serial bus coupler as the only catalogue entry, so the TCP
            // coupler's id is not found.
            Host.Catalogue.IoScannerDevices.Clear();
            // The catalogue holds the values as strings. The device properties give them as the
            // integers 12 and 3.
            Host.Catalogue.IoScannerDevices[IoScannerEntityBase.SlBusCouplerDeviceTypeId] = new IoScannerDeviceDescription { DelayBetweenInitReq = "12", NbRetriesOnExcepInitReq = "3" };

            // Nothing is set on the device but its type id. The timing is read through the
            // catalogue on each property get.
            var device = new SerialLineIoScannerDeviceEntity { DeviceTypeId = deviceTypeId };

            Assert.Equal(delay, device.DelayBetweenInitReq);
            Assert.Equal(retries, device.NbRetriesOnExcepInitReq);
        }

        /// <summary>
        /// A serial line keeps its scanner entity when loaded, so devices added after the project
        /// is loaded still reach the index, with the modules they carry.
        /// </summary>
        [Fact]
        public void DevicesAddedToALoadedScannerBringTheirModules()
        {
            var context = Host.Start();
            Host.LoadProject(project =>
            {
                var plc = ResetLines(project);
                // The scanner is filled before being loaded into the line, and
                // CreateAllDeviceAddresses is never called.
                var loaded = new SerialLineEntity { Protocol = Protocol.ProtocolIoScanner };
                loaded.IoScannerEntity.Devices.Add(Device(0));
                plc.SerialLineConfiguration.Load(loaded);
            });
            var devices = context.CurrentProject.HardwareConfiguration.Plc.SerialLineConfiguration.IoScannerEntity.Devices;

            // Just adding to the Devices list of the loaded line indexes the coupler's module
            // objects. %I101.1.19 is the twentieth digital input of its first module.
            var coupler = BusCoupler();
            devices.Add(coupler);
            Assert.IsType<DiscretInput>(context.PlcObjects.GetPlcObject("%I101.1.19", false, false));

            // Removing the device takes its module objects back out of the index.
            devices.Remove(coupler);
            Assert.Null(context.PlcObjects.GetPlcObject("%I101.1.19", false, false));
        }

        /// <summary>
        /// A copy of the PLC keeps its serial line settings, Modbus and I/O scanner alike, with
        /// devices, channels and init requests of its own.
        /// </summary>
        [Fact]
        public void ClonedPlcKeepsItsSerialLineWithoutSharingDevices()
        {
            var context = Host.Start();
            Host.LoadProject(project =>
            {
                var plc = ResetLines(project);
                plc.SerialLineConfiguration.Protocol = Protocol.ProtocolIoScanner;
                // Baud and Modbus addressing are set while the protocol is I/O scanner, so the
                // copy must keep settings of the inactive protocol too.
                plc.SerialLineConfiguration.Baud = Baud.Baud38400;
                plc.SerialLineConfiguration.ModbusEntity.Addressing = Addressing.MasterAddressing;
                plc.SerialLineConfiguration.IoScannerEntity.Devices.Add(Device(1));
                plc.SerialLineConfiguration.IoScannerEntity.Devices.Add(Device(2));
            });
            var line = context.CurrentProject.HardwareConfiguration.Plc.SerialLineConfiguration;

            // Clone returns an object and is cast back to PlcEntity. Only its serial line is
            // checked.
            var copy = ((PlcEntity)context.CurrentProject.HardwareConfiguration.Plc.Clone()).SerialLineConfiguration;

            Assert.Equal(Protocol.ProtocolIoScanner, copy.Protocol);
            Assert.Equal(Baud.Baud38400, copy.Baud);
            Assert.Equal(Addressing.MasterAddressing, copy.ModbusEntity.Addressing);
            Assert.Equal(new[] { "dev1", "dev2" }, copy.IoScannerEntity.Devices.Select(d => d.Name));
            Assert.Equal("7", copy.IoScannerEntity.Devices[1].InitRequests.Single().InitializationValue);
            // The devices and init requests are new objects, not shared references.
            Assert.NotSame(line.IoScannerEntity.Devices[0], copy.IoScannerEntity.Devices[0]);
            Assert.NotSame(line.IoScannerEntity.Devices[1].InitRequests[0], copy.IoScannerEntity.Devices[1].InitRequests[0]);
            // Changing a channel on the copy leaves the original's read length at 2.
            copy.IoScannerEntity.Devices[0].Channels[0].ReadLength = 9;
            Assert.Equal(2, line.IoScannerEntity.Devices[0].Channels[0].ReadLength);

            // Load copies the init-request timing set on the source device. The values 5 and 2
            // come back on the new device, which has its default device type id.
            var source = Device(3);
            source.DelayBetweenInitReq = 5;
            source.NbRetriesOnExcepInitReq = 2;
            var loaded = new SerialLineIoScannerDeviceEntity();
            loaded.Load(source);
            Assert.Equal(new[] { 5, 2 }, new int[] { loaded.DelayBetweenInitReq, loaded.NbRetriesOnExcepInitReq });
        }

        /// <summary>
        /// A bus coupler (device 1) with four modules: 20 digital inputs; 4 digital outputs and
        /// 2 analog inputs; 16 digital inputs; an analog input and output with their status words.
        /// Its channel 2 reads and writes the coupler's image.
        /// </summary>
        private static SerialLineIoScannerDeviceEntity BusCoupler()
        {
            // DeviceId 1 with serial line base 100 gives 101. Module numbers follow the order the
            // modules are added to ModulesExtensionObject, not the order they are built.
            var coupler = new SerialLineIoScannerDeviceEntity { DeviceId = 1, Name = "coupler", DeviceGeneralType = IoScannerDeviceType.IoScannerBusCoupler };
            // Channel 2 carries the coupler image: module inputs and status words map to
            // %IWN101.2.x words, and module outputs map to %QWN101.2.x words.
            coupler.Channels.Add(Channel(2, IoScannerChannelAccessType.IoScannerChannelAccessReadWriteMultipleRegisters, 6, 1));
            var digital = new ModuleExtensionObject();
            for (int i = 0; i < 20; i++)
            {
                digital.DigitalInputs.Add(new DiscretInput { Index = i, Address = "%I101.1." + i });
            }
            var mixed = new ModuleExtensionObject();
            for (int i = 0; i < 4; i++)
            {
                mixed.DigitalOutputs.Add(new DiscretOutput { Index = i, Address = "%Q101.2." + i });
            }
            for (int i = 0; i < 2; i++)
            {
                mixed.AnalogInputs.Add(new AnalogIO { Index = i, Address = "%IW101.2." + i });
            }
            var digital2 = new ModuleExtensionObject();
            for (int i = 0; i < 16; i++)
            {
                digital2.DigitalInputs.Add(new DiscretInput { Index = i, Address = "%I101.3." + i });
            }
            coupler.ModulesExtensionObject.Add(digital);
            coupler.ModulesExtensionObject.Add(mixed);
            var analog = new ModuleExtensionObject();
            analog.AnalogInputs.Add(new AnalogIO { Index = 0, Address = "%IW101.4.0" });
            analog.AnalogOutputs.Add(new AnalogIO { Index = 0, Address = "%QW101.4.0" });
            analog.AnalogInputsStatus.Add(new AnalogIoStatus { Index = 0, Address = "%IWS101.4.0" });
            analog.AnalogOutputsStatus.Add(new AnalogIoStatus { Index = 0, Address = "%QWS101.4.0" });
            // digital2 is added after mixed, so it becomes module 3 and its addresses read 101.3.
            coupler.ModulesExtensionObject.Add(digital2);
            coupler.ModulesExtensionObject.Add(analog);
            return coupler;
        }

        /// <summary>
        /// Device(0) sits at 100 next to the coupler at 101, so conversion has to pick the coupler
        /// by its address. LoadBusCoupler is called after Host.Start.
        /// </summary>
        private static void LoadBusCoupler(Protocol protocol)
        {
            Host.LoadProject(project =>
            {
                var plc = ResetLines(project);
                plc.SerialLineConfiguration.Protocol = protocol;
                plc.SerialLineConfiguration.IoScannerEntity.Devices.Add(Device(0));
                plc.SerialLineConfiguration.IoScannerEntity.Devices.Add(BusCoupler());
                IoScannerHelper.CreateAllDeviceAddresses(project, plc.SerialLineConfiguration.IoScannerEntity);
            });
        }

        [Fact]
        public void BusCouplerModuleAddressesResolveToTheCouplerImageAndBack()
        {
            var context = Host.Start();
            LoadBusCoupler(Protocol.ProtocolIoScanner);
            var plcObjects = context.PlcObjects;

            // Bit 17 of module 1 lies in the second image word (bits 16 to 31), as bit 1 of word
            // 1.
            Assert.Equal("%IWN101.2.1:X1", plcObjects.ConvertInstructionFromBusCoupler("%I101.1.17"));
            Assert.Equal("%I101.1.17", plcObjects.ConvertBackInstructionFromBusCoupler("%IWN101.2.1:X1"));
            // Looking up a module bit gives the image register that holds it, not the module
            // input.
            var register = Assert.IsType<RegisterIoScanner>(plcObjects.GetPlcObject("%I101.1.17"));
            Assert.Equal("%IWN101.2.1", register.Address);
        }

        /// <summary>
        /// Digital words of the modules before the target come first, rounded up to whole words,
        /// then their analog words and status words; outputs count only output words.
        /// </summary>
        [Theory]
        [InlineData("%I101.1.3", "%IWN101.2.0:X3")]
        [InlineData("%I101.3.5", "%IWN101.2.4:X5")]
        [InlineData("%Q101.2.2", "%QWN101.2.0:X2")]
        [InlineData("LD %I101.3.0 ST %Q101.2.3", "LD %IWN101.2.4:X0 ST %QWN101.2.0:X3")]
        [InlineData("%IW101.2.1", "%IWN101.2.3")]
        [InlineData("%IW101.4.0", "%IWN101.2.5")]
        [InlineData("%QW101.4.0", "%QWN101.2.1")]
        [InlineData("%IWS101.4.0", "%IWN101.2.6")]
        [InlineData("%QWS101.4.0", "%IWN101.2.7")]
        public void BusCouplerBitsAndWordsConvertBothWays(string instruction, string network)
        {
            // Input image layout: module 1 has 20 bits, rounded up to two words (0 and 1). Module
            // 2 adds its analog inputs as words 2 and 3, and module 3's 16 bits take word 4.
            // Module 4's analog input is word 5, its input status word 6 and its output status
            // word 7.
            var context = Host.Start();
            LoadBusCoupler(Protocol.ProtocolIoScanner);

            // For example, %IW101.2.1 is module 2's second analog input, so word 3. Output side:
            // module 2's four bits fill word 0 and module 4's analog output is word 1.
            Assert.Equal(network, context.PlcObjects.ConvertInstructionFromBusCoupler(instruction));
            // Converting back must give the exact original, including the operators around the
            // addresses in an instruction list.
            Assert.Equal(instruction, context.PlcObjects.ConvertBackInstructionFromBusCoupler(network));
        }

        /// <summary>
        /// What no bus coupler of a scanning line declares, such as a word past its modules, is left
        /// as it is.
        /// </summary>
        [Theory]
        [InlineData(Protocol.ProtocolIoScanner, "%I101.1.30")]
        [InlineData(Protocol.ProtocolIoScanner, "%IWN100.2.0:X1")]
        [InlineData(Protocol.ProtocolIoScanner, "%IWN103.2.0:X1")]
        [InlineData(Protocol.ProtocolIoScanner, "%IWN101.1.0:X1")]
        [InlineData(Protocol.ProtocolIoScanner, "%IWN101.2.8:X0")]
        [InlineData(Protocol.ProtocolModbus, "%I101.1.3")]
        [InlineData(Protocol.ProtocolModbus, "%IWN101.2.0:X3")]
        public void AddressesNoBusCouplerDeclaresStayAsTheyAre(Protocol protocol, string address)
        {
            // Cases: bit 30 is past module 1's 20 inputs; 100 is the generic device and 103 no
            // device; channel 1 is not the coupler's channel 2; word 8 is past the eight image
            // words 0 to 7. On a Modbus line nothing converts.
            var context = Host.Start();
            LoadBusCoupler(protocol);

            Assert.Equal(address, context.PlcObjects.ConvertInstructionFromBusCoupler(address));
            Assert.Equal(address, context.PlcObjects.ConvertBackInstructionFromBusCoupler(address));
        }

        /// <summary>
        /// A counter or pulse output is placed on the CPU (0) or on its extension, counted from 1;
        /// an address found nowhere gives 0 too.
        /// </summary>
        [Theory]
        [InlineData("%HSC0", 0)]
        [InlineData("%HSC4", 2)]
        [InlineData("%HSC9", 0)]
        [InlineData("%PTO3", 2)]
        public void ModuleIndexOfCountersAndPulseOutputs(string address, int module)
        {
            // The CPU holds %HSC0 and %PTO0. The first extension is empty and the second holds
            // %HSC4 and %PTO3, so these find module 2.
            var context = Host.Start();
            Host.LoadProject(project =>
            {
                // The CPU lists are cleared first so that only the objects added here can be
                // found.
                var plc = project.HardwareConfiguration.Plc;
                plc.Cpu.HighSpeedCounters.Clear();
                plc.Cpu.PulseTrainOutputs.Clear();
                plc.Cpu.HighSpeedCounters.Add(new HighSpeedCounter { Index = 0, Address = "%HSC0" });
                plc.Cpu.PulseTrainOutputs.Add(new PulseTrainOutput { Index = 0, Address = "%PTO0" });
                plc.Extensions.Add(new ModuleExtensionObject());
                var second = new ModuleExtensionObject();
                second.HighSpeedCounters.Add(new HighSpeedCounter { Index = 4, Address = "%HSC4" });
                second.PulseTrainOutputs.Add(new PulseTrainOutput { Index = 3, Address = "%PTO3" });
                plc.Extensions.Add(second);
            });

            // The counter lookup takes only the address, while the pulse-output lookup also takes
            // the project. %HSC9 is nowhere and gives 0, the same as the CPU.
            int found = address.StartsWith("%HSC")
                ? ModuleIndexHelper.GetModuleIndexForAHighSpeedCounterAddress(address)
                : ModuleIndexHelper.GetModuleIndexForAPulseTrainOutputAddress(address, context.CurrentProject);
            Assert.Equal(module, found);
        }
    }
}
