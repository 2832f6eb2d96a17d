/*
 * Builds configuration and software report data from a sample project and checks the values they
 * show. Fill, passed to Host.LoadProject, extends SampleProject with hardware settings, memory and
 * constant tables, tasks and POUs. It also creates one instance of every catalogue function block
 * by raising the "Max" limits of the technical configuration to 1. Use marks addresses as used
 * through the PlcObjects of the context that Host.Start returns. The report collections read these
 * marks for their used columns and for their used-only filtering, so Use must run after the
 * project is loaded. Value and Texts read the rows through reflection or as key–value text.
 */
using System;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.DataLogging;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Drive;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock;
using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;
using JaldeMex.Automation.SoMachineBasic.Entities.Report;
using JaldeMex.Automation.SoMachineBasic.Example;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Tests
{
    public class ReportTests
    {
        /// <summary>
        /// The sample project plus analog I/O, an HSC, a PTO, a serial line, Ethernet, memory and
        /// constants, one instance of each catalogue function block, tasks and POUs.
        /// </summary>
        private static void Fill(ProjectDescriptor project)
        {
            // The sample is filled first; each statement below then overrides or adds to it.
            SampleProject.Fill(project);
            var cpu = project.HardwareConfiguration.Plc.Cpu;
            cpu.DigitalInputs[2].Deactivation = TriggerEventTypeEnum.RisingEdge;
            // Only input 2 gets a priority, so the first three inputs are expected to report "",
            // "" and "3".
            cpu.DigitalInputs[2].Priority = 3;
            cpu.AnalogInputs.Clear();
            // With Maximum 1000 and no minimum set, the expected range text is "0-1000".
            cpu.AnalogInputs.Add(new AnalogIO { Index = 0, Address = "%IW0.0", Type = Dyn("0 - 10 V"), Scope = Dyn("Normal"), Sampling = Dyn("1 ms"), Maximum = 1000 });
            cpu.HighSpeedCounters.Clear();
            // A frequency meter is expected to report three general properties: type, double word
            // and time window.
            cpu.HighSpeedCounters.Add(new HighSpeedCounter { Index = 0, Address = "%HSC0", Type = HscTypeEnum.FrequencyMeter });
            cpu.PulseTrainOutputs.Clear();
            cpu.PulseTrainOutputs.Add(new PulseTrainOutput { Index = 0, Address = "%PTO0", Type = PtoTypeEnum.PTO });
            cpu.EthernetConfiguration = new EthernetEntity { IpAllocationMode = IpAllocationModes.FixedAddress, IpAddress = "192.168.1.10" };
            project.HardwareConfiguration.Plc.SerialLineConfiguration = new SerialLineEntity { Polarization = Dyn("Normal") };

            var software = project.SoftwareConfiguration;
            // With this word, the report of all memory words is expected to have five rows.
            software.MemoryWords.Add(new MemoryWord { Index = 4, Address = "%MW4" });
            software.ConstantWords.Add(new ConstantWord { Index = 0, Address = "%KW0" });
            // %KW1 is the only constant with a value. The constants report is expected to show
            // "Allocated: 2", which is its index 1 plus one.
            software.ConstantWords.Add(new ConstantWord { Index = 1, Address = "%KW1", Value = 5 });
            software.ConstantWords.Add(new ConstantWord { Index = 2, Address = "%KW2" });
            software.ConstantDoubleWords.Add(new ConstantDoubleWord { Index = 0, Address = "%KD0", Value = 7 });
            software.ConstantMemoryFloats.Add(new ConstantFloat { Index = 0, Address = "%KF0", Value = 1.5f });
            software.Counters.Add(new Counter { Index = 0, Address = "%C0" });
            software.FastCounters.Add(new FastCounter { Index = 0, Address = "%FC0", Preset = 20 });
            software.Registers.Add(new Register { Index = 0, Address = "%R0" });
            software.Drums.Add(new Drum { Index = 0, Address = "%DR0" });
            software.ShiftBitRegisters.Add(new ShiftBitRegister { Index = 0, Address = "%SBR0" });
            software.StepCounters.Add(new StepCounter { Index = 0, Address = "%SC0" });
            software.MessageBlocks.Add(new MessageBlock { Index = 0, Address = "%MSG0" });
            // Configured, with output bit %Q0.3.
            software.ScheduleBlocks.Add(new ScheduleBlock { Index = 0, Address = "%SCH0", Configured = true, OutputBit = "%Q0.3" });
            software.Pids.Add(new Pid { Index = 0, Address = "%PID0" });
            // Two PIDs, so the used-only filtering test can keep only the one that is marked used.
            software.Pids.Add(new Pid { Index = 1, Address = "%PID1" });
            software.GrafcetSteps.Add(new GrafcetStep { Index = 0, Address = "%X0" });
            // Configured, so the motion task table has steps the tests can set.
            software.MotionTaskTables.Add(new MotionTaskTable { Index = 0, Address = "%MT0", IsConfigured = true });

            // The catalogue gives the CPU one instance of each PTO, drive, communication, RTC and
            // data logging block.
            var technical = cpu.TechnicalConfiguration;
            // Sets to 1 every writable int property whose name ends in "Max", on the technical
            // configuration and its PTO, communication and drive sub-configurations. CreateAll
            // then makes one instance per type, which the later Single calls rely on.
            foreach (object limits in new object[] { technical, technical.PtoConfiguration, technical.ComConfiguration, technical.DriveTechnicalConfiguration })
            {
                foreach (var max in limits.GetType().GetProperties().Where(q => q.Name.EndsWith("Max") && q.PropertyType == typeof(int) && q.CanWrite))
                {
                    max.SetValue(limits, 1);
                }
            }
            // ToList takes a copy of the type list before the loop runs, so the catalogue is not
            // enumerated while blocks are being created.
            foreach (var type in FunctionBlockFactoryManager.Instance.FunctionBlockTypes.ToList())
            {
                // Creates every instance the raised limits allow for this type on the CPU.
                foreach (var block in FunctionBlockFactoryManager.Instance.CreateAll(cpu, type))
                {
                    software.FunctionBlocks.Add(block);
                }
            }

            var main = new IlLadderPou("Main") { PouIndex = 0 };
            main.RungEntities.Add(new RungEntity());
            // Two instruction lines, expected in the listing as "0000 LD %I0.1" and "0001 ST
            // %Q0.2".
            main.RungEntities[0].InstructionLines.Add(new InstructionLineEntity { InstructionLine = "LD %I0.1", Comment = "start" });
            main.RungEntities[0].InstructionLines.Add(new InstructionLineEntity { InstructionLine = "ST %Q0.2" });
            software.MastPous.Add(main);
            // Free POU number 1, expected in the master task row as "Init(SR1)".
            software.MastPous.Add(new FreePou(1) { Name = "Init" });
            software.PeriodicPous.Add(new PeriodicPou(2) { Name = "Fast" });
            software.PeriodicPous.Add(new PeriodicPou(5) { Name = "Other" });
            // Only "Fast" is the fast task's subroutine, so "Other" is left out of the expected
            // "POUs: Fast" row.
            software.FastTask.FastTaskSubroutine = "Fast";
            software.FastTask.Period = 10;
            // The event POU is tied to input %I0.2 and is expected in the Events row as "POUs:
            // OnEdge".
            software.EventPous.Add(new EventPou(3, "%I0.2") { Name = "OnEdge" });
            software.UserFunctionPous.Add(new UserFunctionPou("Scale"));
            software.UserFunctionBlockPous.Add(new UserFunctionBlockPou("Valve", project.ManagementLevel));
        }

        private static DynamiqueEnumType Dyn(string name)
        {
            return new DynamiqueEnumType { Name = name };
        }

        /// <summary>
        /// Marks addresses as used by a rung, as the compiled application does.
        /// </summary>
        private static void Use(string usage, params string[] addresses)
        {
            // The usage string is the text recorded against each address, such as "Rung 0". The
            // second list is passed empty.
            Host.Start().PlcObjects.UpdateUsageOfUsedObjects(addresses, new string[0], usage);
        }

        private static string Value(object row, string property)
        {
            // Reads a property by name and casts it to string; a property that does not hold a
            // string makes the cast throw.
            return (string)row.GetType().GetProperty(property).GetValue(row);
        }

        private static string[] Texts(System.Collections.Generic.IEnumerable<TableListData> rows)
        {
            // Every row must be a KeyValueData; key and value are joined with no separator,
            // because keys already end in ": ".
            return rows.Cast<KeyValueData>().Select(kv => kv.Key + kv.Value).ToArray();
        }

        [Fact]
        public void ConfigurationReportRowsAreBuiltFromTheLoadedProject()
        {
            var project = Host.LoadProject(Fill);
            // Marks input 1 and output 2 as used, so input 1 is expected to report IsUsed "X" and
            // output 2 UsedBy "Rung 0".
            Use("Rung 0", "%I0.1", "%Q0.2");
            var cpu = project.HardwareConfiguration.Plc.Cpu;
            var globals = new GlobalProperties();
            globals.ProjectInformations.Name = "Line 4";
            globals.ProjectInformations.Description = "Bottling line";
            globals.CompanyInformations.City = "Lyon";
            var configuration = new ReportConfiguration();
            // A left margin of 20.7 is expected to come back from Margins.Left as 20.
            configuration.PageSetup.Left = 20.7;

            var cover = new ReportCoverData(globals.ProjectInformations);
            var header = new ReportHeaderData(globals.CompanyInformations);
            var footer = new ReportFooterData(cover.Name, globals.UserInformations, true);
            var inputs = cpu.DigitalInputs.Select(i => new ReportDigitalInputData(i)).ToArray();
            var outputs = cpu.DigitalOutputs.Select(o => new ReportDigitalOutputData(o)).ToArray();
            var analog = new ReportAnalogInputData(cpu.AnalogInputs[0]);
            var fastCounter = new ReportFastCounterData(project.SoftwareConfiguration.FastCounters[0]);
            var hsc = cpu.HighSpeedCounters[0];
            // Built by hand from the counter's type; HscType alone decides which general
            // properties appear.
            var hscData = new ReportHighSpeedCounterData { HscType = hsc.Type, Type = hsc.Type.ToString(), DoubleWord = hsc.UseDoubleWord.ToXValue() };
            var pto = new ReportPulseGeneratorData { PtoType = cpu.PulseTrainOutputs[0].Type };
            var ethernet = new ReportEthernetData(cpu).ToValues();
            var serialLine = new ReportSerialLineData(project.HardwareConfiguration.Plc.SerialLineConfiguration);
            // Built from a new behaviour configuration at the project's management level; five
            // rows are expected.
            var behavior = new ReportBehaviorData(project.ManagementLevel, new CpuBehaviorConfiguration());

            Assert.Equal(20, configuration.PageSetup.Margins.Left);
            Assert.Equal(new[] { "Line 4", "Lyon", "Line 4", "Bottling line" }, new[] { cover.Name, header.City, footer.ProjectName, new ReportProjectDescriptionData(globals.ProjectInformations).Description });
            Assert.Equal(new[] { "", "X", "" }, inputs.Take(3).Select(i => i.IsUsed));
            Assert.Equal(new[] { "", "", "3" }, inputs.Take(3).Select(i => i.Priority));
            Assert.Equal("Rung 0", outputs[2].UsedBy);
            Assert.Equal("0-1000", analog.Range);
            Assert.Equal("20", fastCounter.Preset);
            Assert.Equal(3, hscData.GetGeneralProperties().Count());
            Assert.Equal(9, pto.GetGeneralProperties().Count());
            Assert.Contains("IP address: 192.168.1.10", Texts(ethernet));
            Assert.Contains("Baud rate: 19200", serialLine.ToPhysicalSettingsValues().Select(kv => kv.Key + kv.Value));
            Assert.Equal("Protocol: Modbus", serialLine.ToProtocolSettingsValues().Select(kv => kv.Key + kv.Value).First());
            Assert.Equal(5, behavior.ToValues().Count());
        }

        [Fact]
        public void SoftwareReportRowsAreBuiltFromTheLoadedProject()
        {
            // The context is started before the load, and the same context is used for symbol
            // association and usage marks.
            var context = Host.Start();
            var project = Host.LoadProject(Fill);
            var software = project.SoftwareConfiguration;
            var blocks = software.FunctionBlocks;
            // Gives %MW1 the symbol "Speed". The data logging record and the watch list are
            // expected to show this symbol.
            context.PlcObjects.Associate("%MW1", "Speed", "line speed");
            blocks.OfType<DataLoggingBlock>().Single().Records.Add(new DataLoggingRecord { Index = 0, Value = "%MW1" });
            // The first step becomes a relative move on the PTO block that Use marks as used
            // below.
            var step = software.MotionTaskTables[0].MotionSteps[0];
            step.Type = MotionStepTypeEnum.MoveRelative;
            step.Pto = "%MC_MOVEREL_PTO0";
            var watchList = new WatchListEntity { Name = "Commissioning" };
            watchList.WatchListItemEntities.Add(new WatchListItemEntity { Address = "%MW1" });
            Use("Rung 0", "%MW1", "%TM0", "%MC_MOVEREL_PTO0", "%MC_JOG_ATV0");

            var structure = new ReportApplicationStructureData(software);
            // true keeps only used objects; %MW1 is the only memory word marked, so the table has
            // a single row.
            var memory = new ReportMemoryCollection(true, software.MemoryWordsMemoryAllocation, software.MemoryWords.ToArray());
            var constants = new ReportConstantsCollection(false, software.ConstantWordsMemoryAllocation, software.ConstantWords.ToArray());
            // Used-only as well; %TM0 is marked, and its preset is expected to read "9999".
            var timers = new ReportFbTimersCollection(true, software.TimersMemoryAllocation, software.Timers.ToArray());
            var pids = new ReportPidsCollectionData(false, software.Pids.ToArray());
            var rtc = new ReportRtcCollectionData(false, blocks.OfType<RtcFunctionBlock>().ToArray());
            var logging = new ReportDataLoggingCollection(false, blocks.OfType<DataLoggingBlock>().ToArray());
            var moves = new ReportPtoMoveRelativeCollection(true, blocks.OfType<PtoFunctionBlockBase>().Where(b => b is McMoveRelativePto).ToArray());
            var jogs = new ReportJogAtvCollection(true, blocks.OfType<DriveFunctionBlockBase>().Where(b => b is McJogAtv));
            var reads = new ReportComReadVarBasicCollection(false, blocks.OfType<IComFunctionBlock>().Where(b => b is ReadVarBasic).ToArray());
            var motionTable = new ReportPtoMotionTaskTable(software.MotionTaskTables[0]);
            var watch = new ReportAnimationTableData(watchList);
            // The "D4" format pads the line index to four digits, so index 0 shows as "0000".
            var listing = ((IlLadderPou)software.MastPous[0]).RungEntities[0].InstructionLines.Select((line, i) => new ReportInstructionLineData(i, "D4", line)).ToArray();

            // The first row of the master task is skipped; the POU row lists Main by number and
            // name, then Init.
            Assert.Equal(new[] { "POUs: 0 - Main", "Init(SR1)" }, Texts(structure.MasterTask.ToValues()).Skip(1));
            Assert.Equal(new[] { "Period: 10 ms", "POUs: Fast" }, Texts(structure.PeriodicTask.ToValues()));
            Assert.Equal(new[] { "POUs: OnEdge" }, Texts(structure.Events.ToValues()));
            Assert.Equal(new[] { "Scale" }, structure.UserFunctionPous.ToValues().Cast<KeyValueData>().Select(kv => kv.Value));
            Assert.Equal(new[] { "Valve" }, structure.UserFunctionBlockPous.ToValues().Cast<KeyValueData>().Select(kv => kv.Value));
            Assert.Equal("%MW1", Value(Assert.Single(memory.ToValues()), "Address"));
            Assert.Equal(new[] { "Allocation: Automatic", "Allocated: 2" }, Texts(constants.ToAlloc()));
            Assert.Equal("9999", Value(Assert.Single(timers.ToValues()), "Preset"));
            Assert.Equal(2, pids.PIDs.Count());
            Assert.Equal("2000", Value(Assert.Single(rtc.ToValues()), "Year"));
            Assert.Equal("Speed", ((ReportDataLogging)logging.ToValues().Single()).Records.Single().Symbol);
            Assert.Equal("%MC_MOVEREL_PTO0", Value(Assert.Single(moves.ToValues()), "Address"));
            Assert.Equal("%MC_JOG_ATV0", Value(Assert.Single(jogs.ToValues()), "Address"));
            Assert.Equal("%READ_VAR0", Value(Assert.Single(reads.ToValues()), "Address"));
            Assert.Equal("Move relative", motionTable.MotionSteps.Single().LocalizedType);
            Assert.Equal(new[] { "X", "Speed" }, new[] { watch.Items.Single().Used, watch.Items.Single().Symbol });
            Assert.Equal(new[] { "0000 LD %I0.1", "0001 ST %Q0.2" }, listing.Select(l => l.Number + " " + l.Instruction));
            Func<string, ReportCrossReferenceData> reference = address => new ReportCrossReferenceData { Address = address, DisplayedAddress = "%MW1", DisplayedObject = "Speed", DisplayedRung = "0" };
            // The two rows differ only in the case of Address, and Distinct is expected to treat
            // them as one row.
            Assert.Single(new[] { reference("%MW1"), reference("%mw1") }.Distinct());
        }

        [Fact]
        public void UsedOnlyTablesLeaveOutObjectsWithNoUseButFiltering()
        {
            var software = Host.LoadProject(Fill).SoftwareConfiguration;
            // Marks one memory word and the second PID as used by a rung.
            Use("Rung 0", "%MW2", "%PID1");
            // An address marked only with the filtering usage is expected to count as not used, so
            // %MW3 is left out below.
            Use(LocalizationResources.FilteringUsage, "%MW3");

            var usedWords = new ReportMemoryCollection(true, software.MemoryWordsMemoryAllocation, software.MemoryWords.ToArray());
            // false keeps every word, used or not: five rows.
            var allWords = new ReportMemoryCollection(false, software.MemoryWordsMemoryAllocation, software.MemoryWords.ToArray());
            var usedPids = new ReportPidsCollectionData(true, software.Pids.ToArray());

            Assert.Equal(new[] { "%MW2" }, usedWords.ToValues().Select(row => Value(row, "Address")));
            Assert.Equal(5, allWords.ToValues().Count());
            Assert.Equal(new[] { "%PID1" }, usedPids.PIDs.Select(pid => pid.Address));
        }

        [Theory]
        [InlineData(null, null, "0")]
        [InlineData("%MW2", "Rung 0", "3")]
        [InlineData("%MW3", "Filtering", "4")]
        public void AllocatedCountsUpToTheLastAllocatedWord(string address, string usage, string expected)
        {
            var software = Host.LoadProject(Fill).SoftwareConfiguration;
            // With no address, nothing is marked and the count is expected to be 0.
            if (address != null)
            {
                Use(usage, address);
            }

            // For example, when %MW2 is used by a rung, words 0 through 2 count, giving 3. When
            // %MW3 is marked with only the filtering usage, the count is still expected to reach
            // it, giving 4.
            var words = new ReportMemoryCollection(false, software.MemoryWordsMemoryAllocation, software.MemoryWords.ToArray());

            Assert.Equal("Allocated: " + expected, Texts(words.ToAlloc())[1]);
        }

        [Theory]
        [InlineData(AllocationModeEnum.Automatic, 10, "KW", "Automatic")]
        [InlineData(AllocationModeEnum.Manual, 10, "KW", "Manual(10)")]
        [InlineData(AllocationModeEnum.Manual, 10, "KD", "Manual(9)")]
        [InlineData(AllocationModeEnum.Manual, 10, "KF", "Manual(9)")]
        public void AllocationColumnShowsTheModeAndTheForcedCount(AllocationModeEnum mode, int forcedCount, string table, string expected)
        {
            var software = Host.LoadProject(Fill).SoftwareConfiguration;
            var allocation = software.ConstantWordsMemoryAllocation;
            // The same allocation object is shared by the three constant tables. The forced count
            // is stored while the mode is Manual, and only then is the mode set to the case's
            // value.
            allocation.Allocation = AllocationModeEnum.Manual;
            allocation.ForcedCount = forcedCount;
            allocation.Allocation = mode;

            // The table name, KW, KD or KF, follows the type of the objects passed in; the test
            // checks it against Name.
            var constants = table == "KW" ? new ReportConstantsCollection(false, allocation, software.ConstantWords.ToArray())
                : table == "KD" ? new ReportConstantsCollection(false, allocation, software.ConstantDoubleWords.ToArray())
                : new ReportConstantsCollection(false, allocation, software.ConstantMemoryFloats.ToArray());

            Assert.Equal(table, constants.Name);
            // Automatic ignores the stored forced count. For a forced count of 10, KW is expected
            // to show Manual(10), while KD and KF are expected to show Manual(9).
            Assert.Equal("Allocation: " + expected, Texts(constants.ToAlloc())[0]);
        }

        [Theory]
        [InlineData(Protocol.ProtocolModbus, Addressing.SlaveAddressing, "Protocol: Modbus", "Address: 1")]
        [InlineData(Protocol.ProtocolModbus, Addressing.MasterAddressing, "Protocol: Modbus", "Addressing: Master")]
        [InlineData(Protocol.ProtocolDisplay, Addressing.SlaveAddressing, "Protocol: Remote display", "Address: 1")]
        [InlineData(Protocol.ProtocolAscii, Addressing.SlaveAddressing, "Protocol: ASCII", "Frame structure: Send frame characters: No")]
        [InlineData(Protocol.ProtocolIoScanner, Addressing.SlaveAddressing, "Protocol: Modbus serial I/O scanner", "Transmission mode: RTU")]
        [InlineData(Protocol.None, Addressing.SlaveAddressing, null, null)]
        public void ProtocolRowsFollowTheProtocolOfTheSerialLine(Protocol protocol, Addressing addressing, string first, string last)
        {
            var line = Host.LoadProject(Fill).HardwareConfiguration.Plc.SerialLineConfiguration;
            line.Protocol = protocol;
            // Addressing is set on both the Modbus and the display settings, because either one
            // may be read depending on the protocol.
            line.ModbusEntity.Addressing = addressing;
            line.DisplayEntity.Addressing = addressing;

            var rows = new ReportSerialLineData(line).ToProtocolSettingsValues().Select(kv => kv.Key + kv.Value).ToArray();

            // With no protocol, no rows are expected, so FirstOrDefault and LastOrDefault both
            // give null.
            Assert.Equal(first, rows.FirstOrDefault());
            Assert.Equal(last, rows.LastOrDefault());
        }

        [Fact]
        public void AsciiSettingsListTheStopConditionAndOnlyTheEnabledCharacters()
        {
            var line = Host.LoadProject(Fill).HardwareConfiguration.Plc.SerialLineConfiguration;
            line.Protocol = Protocol.ProtocolAscii;
            // The timeout is available, so it is expected to become the stop condition row.
            line.AsciiEntity.FrameReceivedTimeoutAvailable = true;
            line.AsciiEntity.FrameReceivedTimeout = 50;
            // A start character is set but not enabled, and no row for it is expected.
            line.AsciiEntity.StartCharacter = 2;
            line.AsciiEntity.FirstEndCharacterEnabled = true;
            line.AsciiEntity.FirstEndCharacter = 13;

            // The first two protocol rows are skipped; the rest are the stop condition, the frame
            // structure and the enabled end character.
            var rows = new ReportSerialLineData(line).ToProtocolSettingsValues().Select(kv => kv.Key + kv.Value).Skip(2);

            Assert.Equal(new[] { "Stop condition: " + string.Format(LocalizationResources.KeyValueTemplate, LocalizationResources.labelFrameReceivedTimeout, 50), "Frame structure: Send frame characters: No", "First end character: 13 (CR)" }, rows);
        }

        [Theory]
        [InlineData(IoScannerChannelTrigger.IoScannerChannelTriggerCyclic, IoScannerChannelAccessType.IoScannerChannelAccessReadHoldingRegisters, "Cyclic 50 ms", "3", "")]
        [InlineData(IoScannerChannelTrigger.IoScannerChannelTriggerRisingEdge, IoScannerChannelAccessType.IoScannerChannelAccessWriteMultipleRegisters, "Rising edge %M5", "", "3")]
        public void IoScannerChannelRowsShowTheTriggerAndTheLengthsOfItsAccess(IoScannerChannelTrigger trigger, IoScannerChannelAccessType access, string triggerInfo, string readLength, string writeLength)
        {
            var line = Host.LoadProject(Fill).HardwareConfiguration.Plc.SerialLineConfiguration;
            line.Protocol = Protocol.ProtocolIoScanner;
            var device = new SerialLineIoScannerDeviceEntity { Name = "Drive1", SlaveAddress = "3" };
            // A cycling time of 5 is expected to read as "Cyclic 50 ms". The read or write access
            // type decides which of the two lengths is shown; the other stays empty.
            device.Channels.Add(new SerialLineIoScannerChannelEntity { Trigger = trigger, AccessType = access, CyclingTime = 5, MemoryBit = "%M5", ReadLength = 3, WriteLength = 3 });
            line.IoScannerEntity.Devices.Add(device);

            var settings = (ReportSerialLineData.IoScannerProtocolSettingsData)new ReportSerialLineData(line).ProtocolSettings;
            var channel = settings.IoScannerDeviceData.Single().IoScannerChannelData.Single();

            Assert.Equal(new[] { triggerInfo, readLength, writeLength }, new[] { channel.TriggerInfo, channel.ReadLength, channel.WriteLength });
            Assert.Equal("3", settings.IoScannerDeviceData.Single().SlaveAddress);
        }

        [Fact]
        public void RemoteServerRowsInsertTheIndexAndLabelTheIpAddress()
        {
            var cpu = Host.LoadProject(Fill).HardwareConfiguration.Plc.Cpu;
            // DeviceId 0 is expected to show as index "1", and its single channel makes Scanned
            // "Yes".
            var server = new RemoteServer { Name = "Scale", DeviceId = 0, SlaveAddress = "192.168.1.20", ResponseTime = "1000", InitRequestUnitId = "255", ChannelUnitId = "1" };
            server.Channels.Add(new SerialLineIoScannerChannelEntity());
            cpu.EthernetConfiguration.ModbusTcpSlave.Devices.Add(server);

            var row = new ReportModbusTcpSlaveData(cpu.EthernetConfiguration.ModbusTcpSlave).RemoteServers.Single();

            Assert.Equal(new[] { "1", "192.168.1.20", "1000", "Yes", "1" }, new[] { row.Index, row.SlaveAddress, row.ResponseTime, row.Scanned, row.ChannelUnitId });
            // With false, ToValues is expected to label the slave address as the IP address.
            Assert.Contains("IP address: 192.168.1.20", row.ToValues(false).Select(kv => kv.Key + kv.Value));
        }

        [Theory]
        [InlineData(IpAllocationModes.FixedAddress, 10)]
        [InlineData(IpAllocationModes.ByDhcp, 7)]
        public void EthernetRowsShowTheAddressesOnlyForAFixedAddress(IpAllocationModes mode, int rows)
        {
            var cpu = Host.LoadProject(Fill).HardwareConfiguration.Plc.Cpu;
            // DHCP is expected to drop the three address rows: 10 rows become 7.
            cpu.EthernetConfiguration.IpAllocationMode = mode;

            var values = Texts(new ReportEthernetData(cpu).ToValues());

            Assert.Equal(rows, values.Length);
            Assert.Equal(mode == IpAllocationModes.FixedAddress, values.Contains("IP address: 192.168.1.10"));
        }

        [Theory]
        [InlineData(HscTypeEnum.SimpleCounter, "Type of HSC|Mode|Double word")]
        [InlineData(HscTypeEnum.FrequencyMeter, "Type of HSC|Double word|Time window")]
        [InlineData(HscTypeEnum.MainDualModuloLoopQuadX4, "Type of HSC|Mode|Dual phase type|Double word")]
        public void HscPropertiesDependOnTheCounterType(HscTypeEnum type, string keys)
        {
            var hsc = Host.LoadProject(Fill).HardwareConfiguration.Plc.Cpu.HighSpeedCounters[0];
            hsc.Type = type;

            var rows = new ReportHighSpeedCounterData { HscType = hsc.Type }.GetGeneralProperties();

            // The keys depend on the counter type. A frequency meter has no Mode row, and the
            // dual-phase type row appears only for the quadrature type tested.
            Assert.Equal(keys, string.Join("|", rows.Cast<KeyValueData>().Select(kv => kv.Key.TrimEnd(' ', ':'))));
        }

        [Theory]
        [InlineData(PtoTypeEnum.PLS, null, 5)]
        [InlineData(PtoTypeEnum.PWM, null, 4)]
        [InlineData(PtoTypeEnum.FREQGEN, null, 3)]
        [InlineData(PtoTypeEnum.PTO, null, 9)]
        [InlineData(PtoTypeEnum.PTO, "-1000 / 1000", 10)]
        [InlineData(PtoTypeEnum.NotConfigured, null, 0)]
        public void PulseGeneratorPropertiesDependOnTheGeneratorType(PtoTypeEnum type, string softwareLimit, int rows)
        {
            var pto = Host.LoadProject(Fill).HardwareConfiguration.Plc.Cpu.PulseTrainOutputs[0];
            pto.Type = type;

            // A software limit adds one row to the PTO rows: 9 becomes 10. A generator that is not
            // configured gives no rows.
            var data = new ReportPulseGeneratorData { PtoType = pto.Type, SoftwareLimit = softwareLimit };

            Assert.Equal(rows, data.GetGeneralProperties().Count());
        }

        [Fact]
        public void MotionTaskTableListsStepsUpToTheLastConfiguredOne()
        {
            var project = Host.LoadProject(Fill);
            var table = project.SoftwareConfiguration.MotionTaskTables[0];
            var velocity = project.SoftwareConfiguration.FunctionBlocks.OfType<McMoveVelocityPto>().Single();
            velocity.Velocity.Value = 50;
            // A negative direction is expected to sign the velocity, so 50 reads as "-50".
            velocity.Direction.Value = Direction.McNegativeDirection;
            // Only the third step is given a type. The report is expected to list steps 1 to 3, up
            // to this last configured step.
            table.MotionSteps[2].Type = MotionStepTypeEnum.MoveVelocity;
            table.MotionSteps[2].Pto = velocity.Address;
            table.ProbeEventWindowOnly = true;
            table.FirstPosition = "100";
            table.LastPosition = "250";

            var report = new ReportPtoMotionTaskTable(table);

            Assert.Equal(new[] { 1, 2, 3 }, report.MotionSteps.Select(step => step.Step));
            Assert.Equal("-50", report.MotionSteps[2].Velocity);
            Assert.Null(report.MotionSteps[0].Velocity);
            // The first and last positions are expected to be joined as "100 - 250" when the probe
            // event is limited to its window.
            Assert.Equal("100 - 250", report.ProbeEventPosition);
        }

        [Fact]
        public void WatchListKeepsOneRowPerAddress()
        {
            Host.LoadProject(Fill);
            var watchList = new WatchListEntity { Name = "Tuning" };
            // The first entry is lower case and traced; the second has the same address in upper
            // case.
            watchList.WatchListItemEntities.Add(new WatchListItemEntity { Address = "%mw2", IsTraced = true });
            watchList.WatchListItemEntities.Add(new WatchListItemEntity { Address = "%MW2" });
            watchList.WatchListItemEntities.Add(new WatchListItemEntity { Address = "%MW3" });

            var table = new ReportAnimationTableData(watchList);

            // The two %MW2 entries are expected to merge into one row with an upper-case address,
            // keeping the trace mark "X" from the traced entry.
            Assert.Equal(new[] { "%MW2X", "%MW3" }, table.Items.Select(item => item.Address + item.Trace));
        }

        [Fact]
        public void ReportConfigurationChangesMarkItDirtyAndLoadCopiesThem()
        {
            var configuration = new ReportConfiguration();
            // Starts clean, so each dirty check below reflects only the change made just before
            // it.
            configuration.SetDeepClean();
            var id = Guid.NewGuid();

            configuration.SubReportConfigurations.Add(new SubReportConfiguration { Id = id, IsActivated = true, PrintOnlyUsedData = true });
            var dirtyAfterAdd = configuration.IsDeepDirty();
            configuration.SetDeepClean();
            configuration.PageSetup.Top = 50;
            var dirtyAfterMargin = configuration.IsDeepDirty();
            var copy = new ReportConfiguration();
            // Load copies the settings. The copied sub-report is expected to be a different
            // instance with the same values, and the margin change is carried over.
            copy.Load(configuration);

            Assert.True(dirtyAfterAdd);
            Assert.True(dirtyAfterMargin);
            Assert.True(copy.SearchSubReportConfiguration(id).PrintOnlyUsedData);
            Assert.NotSame(configuration.SubReportConfigurations[0], copy.SearchSubReportConfiguration(id));
            Assert.Equal(50, copy.PageSetup.Margins.Top);
        }
    }
}
