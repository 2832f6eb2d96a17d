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
            SampleProject.Fill(project);
            var cpu = project.HardwareConfiguration.Plc.Cpu;
            cpu.DigitalInputs[2].Deactivation = TriggerEventTypeEnum.RisingEdge;
            cpu.DigitalInputs[2].Priority = 3;
            cpu.AnalogInputs.Clear();
            cpu.AnalogInputs.Add(new AnalogIO { Index = 0, Address = "%IW0.0", Type = Dyn("0 - 10 V"), Scope = Dyn("Normal"), Sampling = Dyn("1 ms"), Maximum = 1000 });
            cpu.HighSpeedCounters.Clear();
            cpu.HighSpeedCounters.Add(new HighSpeedCounter { Index = 0, Address = "%HSC0", Type = HscTypeEnum.FrequencyMeter });
            cpu.PulseTrainOutputs.Clear();
            cpu.PulseTrainOutputs.Add(new PulseTrainOutput { Index = 0, Address = "%PTO0", Type = PtoTypeEnum.PTO });
            cpu.EthernetConfiguration.IpAllocationMode = IpAllocationModes.FixedAddress;
            cpu.EthernetConfiguration.IpAddress = "192.168.1.10";
            project.HardwareConfiguration.Plc.SerialLineConfiguration.Polarization = Dyn("Normal");

            var software = project.SoftwareConfiguration;
            software.MemoryWords.Add(new MemoryWord { Index = 4, Address = "%MW4" });
            software.ConstantWords.Add(new ConstantWord { Index = 0, Address = "%KW0" });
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
            software.ScheduleBlocks.Add(new ScheduleBlock { Index = 0, Address = "%SCH0", Configured = true, OutputBit = "%Q0.3" });
            software.Pids.Add(new Pid { Index = 0, Address = "%PID0" });
            software.Pids.Add(new Pid { Index = 1, Address = "%PID1" });
            software.GrafcetSteps.Add(new GrafcetStep { Index = 0, Address = "%X0" });
            software.MotionTaskTables.Add(new MotionTaskTable { Index = 0, Address = "%MT0", IsConfigured = true });

            // The catalogue gives the CPU one instance of each PTO, drive, communication, RTC and
            // data logging block.
            var technical = cpu.TechnicalConfiguration;
            foreach (object limits in new object[] { technical, technical.PtoConfiguration, technical.ComConfiguration, technical.DriveTechnicalConfiguration })
            {
                foreach (var max in limits.GetType().GetProperties().Where(q => q.Name.EndsWith("Max") && q.PropertyType == typeof(int) && q.CanWrite))
                {
                    max.SetValue(limits, 1);
                }
            }
            foreach (var type in FunctionBlockFactoryManager.Instance.FunctionBlockTypes.ToList())
            {
                foreach (var block in FunctionBlockFactoryManager.Instance.CreateAll(cpu, type))
                {
                    software.FunctionBlocks.Add(block);
                }
            }

            var main = new IlLadderPou("Main") { PouIndex = 0 };
            main.RungEntities.Add(new RungEntity());
            main.RungEntities[0].InstructionLines.Add(new InstructionLineEntity { InstructionLine = "LD %I0.1", Comment = "start" });
            main.RungEntities[0].InstructionLines.Add(new InstructionLineEntity { InstructionLine = "ST %Q0.2" });
            software.MastPous.Add(main);
            software.MastPous.Add(new FreePou(1) { Name = "Init" });
            software.PeriodicPous.Add(new PeriodicPou(2) { Name = "Fast" });
            software.PeriodicPous.Add(new PeriodicPou(5) { Name = "Other" });
            software.FastTask.FastTaskSubroutine = "Fast";
            software.FastTask.Period = 10;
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
            Host.Start().PlcObjects.UpdateUsageOfUsedObjects(addresses, new string[0], usage);
        }

        private static string Value(object row, string property)
        {
            return (string)row.GetType().GetProperty(property).GetValue(row);
        }

        private static string[] Texts(System.Collections.Generic.IEnumerable<TableListData> rows)
        {
            return rows.Cast<KeyValueData>().Select(kv => kv.Key + kv.Value).ToArray();
        }

        [Fact]
        public void ConfigurationReportRowsAreBuiltFromTheLoadedProject()
        {
            var project = Host.LoadProject(Fill);
            Use("Rung 0", "%I0.1", "%Q0.2");
            var cpu = project.HardwareConfiguration.Plc.Cpu;
            var globals = new GlobalProperties();
            globals.ProjectInformations.Name = "Line 4";
            globals.ProjectInformations.Description = "Bottling line";
            globals.CompanyInformations.City = "Lyon";
            var configuration = new ReportConfiguration();
            configuration.PageSetup.Left = 20.7;

            var cover = new ReportCoverData(globals.ProjectInformations);
            var header = new ReportHeaderData(globals.CompanyInformations);
            var footer = new ReportFooterData(cover.Name, globals.UserInformations, true);
            var inputs = cpu.DigitalInputs.Select(i => new ReportDigitalInputData(i)).ToArray();
            var outputs = cpu.DigitalOutputs.Select(o => new ReportDigitalOutputData(o)).ToArray();
            var analog = new ReportAnalogInputData(cpu.AnalogInputs[0]);
            var fastCounter = new ReportFastCounterData(project.SoftwareConfiguration.FastCounters[0]);
            var hsc = cpu.HighSpeedCounters[0];
            var hscData = new ReportHighSpeedCounterData { HscType = hsc.Type, Type = hsc.Type.ToString(), DoubleWord = hsc.UseDoubleWord.ToXValue() };
            var pto = new ReportPulseGeneratorData { PtoType = cpu.PulseTrainOutputs[0].Type };
            var ethernet = new ReportEthernetData(cpu).ToValues();
            var serialLine = new ReportSerialLineData(project.HardwareConfiguration.Plc.SerialLineConfiguration);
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
            var context = Host.Start();
            var project = Host.LoadProject(Fill);
            var software = project.SoftwareConfiguration;
            var blocks = software.FunctionBlocks;
            context.PlcObjects.Associate("%MW1", "Speed", "line speed");
            blocks.OfType<DataLoggingBlock>().Single().Records.Add(new DataLoggingRecord { Index = 0, Value = "%MW1" });
            var step = software.MotionTaskTables[0].MotionSteps[0];
            step.Type = MotionStepTypeEnum.MoveRelative;
            step.Pto = "%MC_MOVEREL_PTO0";
            var watchList = new WatchListEntity { Name = "Commissioning" };
            watchList.WatchListItemEntities.Add(new WatchListItemEntity { Address = "%MW1" });
            Use("Rung 0", "%MW1", "%TM0", "%MC_MOVEREL_PTO0", "%MC_JOG_ATV0");

            var structure = new ReportApplicationStructureData(software);
            var memory = new ReportMemoryCollection(true, software.MemoryWordsMemoryAllocation, software.MemoryWords.ToArray());
            var constants = new ReportConstantsCollection(false, software.ConstantWordsMemoryAllocation, software.ConstantWords.ToArray());
            var timers = new ReportFbTimersCollection(true, software.TimersMemoryAllocation, software.Timers.ToArray());
            var pids = new ReportPidsCollectionData(false, software.Pids.ToArray());
            var rtc = new ReportRtcCollectionData(false, blocks.OfType<RtcFunctionBlock>().ToArray());
            var logging = new ReportDataLoggingCollection(false, blocks.OfType<DataLoggingBlock>().ToArray());
            var moves = new ReportPtoMoveRelativeCollection(true, blocks.OfType<PtoFunctionBlockBase>().Where(b => b is McMoveRelativePto).ToArray());
            var jogs = new ReportJogAtvCollection(true, blocks.OfType<DriveFunctionBlockBase>().ToArray().Where(b => b is McJogAtv));
            var reads = new ReportComReadVarBasicCollection(false, blocks.OfType<IComFunctionBlock>().Where(b => b is ReadVarBasic).ToArray());
            var motionTable = new ReportPtoMotionTaskTable(software.MotionTaskTables[0]);
            var watch = new ReportAnimationTableData(watchList);
            var listing = ((IlLadderPou)software.MastPous[0]).RungEntities[0].InstructionLines.Select((line, i) => new ReportInstructionLineData(i, "D4", line)).ToArray();

            Assert.Equal(new[] { "POUs: 0 - Main", "Init(SR1)" }, Texts(structure.MasterTask.ToValues()).Skip(1));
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
        }
    }
}
