using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
using JaldeMex.Automation.SoMachineBasic.Example;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Tests
{
    /// <summary>
    /// A CPU with digital and analog I/O, a high-speed counter and a pulse train output, PTO
    /// mappings in its technical configuration, and one expansion module with analog I/O.
    /// </summary>
    internal static class HardwareProject
    {
        public static void Fill(ProjectDescriptor project)
        {
            var plc = project.HardwareConfiguration.Plc;
            var cpu = plc.Cpu;
            cpu.Reference = "CPU24";
            cpu.DigitalInputs.Clear();
            cpu.DigitalOutputs.Clear();
            cpu.AnalogInputs.Clear();
            cpu.HighSpeedCounters.Clear();
            cpu.PulseTrainOutputs.Clear();
            for (int i = 0; i < 8; i++)
            {
                cpu.DigitalInputs.Add(new DiscretInput { Index = i, Address = "%I0." + i });
                cpu.DigitalOutputs.Add(new DiscretOutput { Index = i, Address = "%Q0." + i });
            }
            cpu.AnalogInputsStatus.Clear();
            var analogInput = new AnalogIO { Index = 0, Address = "%IW0.0", IsInput = true };
            cpu.AnalogInputs.Add(analogInput);
            cpu.AnalogInputsStatus.Add(new AnalogIoStatus(analogInput) { Index = 0 });
            cpu.HighSpeedCounters.Add(new HighSpeedCounter(2) { Index = 0, Address = "%HSC0", Type = HscTypeEnum.MainSinglePhaseModuloLoop, Preset = 500 });
            cpu.PulseTrainOutputs.Add(new PulseTrainOutput { Index = 0, Address = "%PLS0", Type = PtoTypeEnum.PLS, Preset = 1 });
            cpu.TechnicalConfiguration.PtoMax = 2;
            cpu.TechnicalConfiguration.PtoConfiguration.McPowerPtoMax = 4;
            cpu.TechnicalConfiguration.ComConfiguration.ReadVarBasicMax = 8;
            cpu.TechnicalConfiguration.DriveTechnicalConfiguration.McPowerAtvMax = 3;
            cpu.TechnicalConfiguration.PtoIoMappingCollection.PtoMappings.Clear();
            cpu.TechnicalConfiguration.PtoIoMappingCollection.PtoMappings.Add(new PtoMapping(0, -1) { RefInputMapping = new PropertyMapping { Mask = 0x10 } });
            cpu.TechnicalConfiguration.PtoIoMappingCollection.PtoMappings.Add(new PlsMapping(0, 0) { PlsOutputMapping = new PropertyMapping { Mask = 0x01 } });
            cpu.TechnicalConfiguration.PtoIoMappingCollection.PtoMappings.Add(new FreqGenMapping(0, 0) { FreqGenOutputMapping = new PropertyMapping { Mask = 0x02 } });

            var module = new ModuleExtensionObject { Index = 1, Reference = "TM3AM6", Name = "Module 1" };
            module.AnalogInputs.Add(new AnalogIO { Index = 0, Address = "%IW1.0", IsInput = true });
            module.AnalogOutputs.Add(new AnalogIO { Index = 0, Address = "%QW1.0" });
            module.DigitalInputs.Add(new DiscretInput { Index = 0, Address = "%I1.0" });
            plc.Extensions.Add(module);
        }
    }

    public class HardwareTests
    {
        [Fact]
        public void J9_ProjectHardwareFollowsEditsThroughTheDirtyService()
        {
            var project = Host.LoadProject(HardwareProject.Fill);
            Assert.False(Host.DirtyService.IsProjectDirty);
            Assert.False(project.HardwareConfiguration.IsDeepDirty());

            project.HardwareConfiguration.Plc.Extensions[0].AnalogOutputs[0].Minimum = -100;

            Assert.True(Host.DirtyService.IsProjectDirty);
            project.HardwareConfiguration.SetDeepClean();
            Assert.False(project.HardwareConfiguration.IsDeepDirty());
        }

        [Fact]
        public void Explore_TechConfigChildDirty()
        {
            var project = Host.LoadProject(HardwareProject.Fill);
            project.HardwareConfiguration.Plc.Cpu.TechnicalConfiguration.PtoConfiguration.McHomePtoMax = 7;
            Assert.True(project.HardwareConfiguration.IsDeepDirty());
        }

        [Fact]
        public void Explore_PtoObjectDirty()
        {
            var project = Host.LoadProject(HardwareProject.Fill);
            project.HardwareConfiguration.Plc.Cpu.PulseTrainOutputs[0].PtoObject.MaximumVelocity = 7;
            Assert.True(project.HardwareConfiguration.IsDeepDirty());
            project.HardwareConfiguration.SetDeepClean();
            Assert.False(project.HardwareConfiguration.IsDeepDirty());
        }

        [Fact]
        public void Explore_LocalDirty()
        {
            var project = Host.LoadProject(HardwareProject.Fill);
            project.HardwareConfiguration.SetLocalDeepClean();
            Assert.False(project.HardwareConfiguration.IsLocalDeepDirty());
            project.HardwareConfiguration.Plc.Cpu.DigitalInputs[2].Symbol = "X";
            Assert.True(project.HardwareConfiguration.IsLocalDeepDirty());
            project.HardwareConfiguration.SetDeepClean();
            Assert.False(project.HardwareConfiguration.IsDeepDirty());
            Assert.True(project.HardwareConfiguration.IsLocalDeepDirty());
            project.HardwareConfiguration.SetLocalDeepClean();
            Assert.False(project.HardwareConfiguration.IsLocalDeepDirty());
        }

        [Fact]
        public void Explore_Clone()
        {
            var project = Host.LoadProject(HardwareProject.Fill);
            var plc = project.HardwareConfiguration.Plc;
            var clone = (PlcEntity)plc.Clone();
            Assert.False(clone.IsDeepDirty());
            Assert.Equal(8, clone.Cpu.DigitalInputs.Count);
            Assert.Equal(1, clone.Cpu.AnalogInputs.Count);
            Assert.Equal(1, clone.Extensions.Count);
            Assert.Equal(1, clone.Extensions[0].AnalogOutputs.Count);
            Assert.Equal(4, clone.Cpu.TechnicalConfiguration.PtoConfiguration.McPowerPtoMax);
            Assert.Equal(3, clone.Cpu.TechnicalConfiguration.DriveTechnicalConfiguration.McPowerAtvMax);
            Assert.Equal(3, clone.Cpu.TechnicalConfiguration.PtoIoMappingCollection.PtoMappings.Count);
            clone.Cpu.TechnicalConfiguration.PtoConfiguration.McPowerPtoMax = 9;
            Assert.Equal(4, plc.Cpu.TechnicalConfiguration.PtoConfiguration.McPowerPtoMax);
            clone.Cpu.HighSpeedCounters[0].Preset = 9;
            Assert.Equal(500u, plc.Cpu.HighSpeedCounters[0].Preset);
            Assert.False(plc.IsDeepDirty());
        }

        [Fact]
        public void Explore_Load()
        {
            var project = Host.LoadProject(HardwareProject.Fill);
            var source = new HardwareConfiguration();
            source.Load(project.HardwareConfiguration);
            Assert.Equal(1, source.Plc.Extensions.Count);
            Assert.Equal(4, source.Plc.Cpu.TechnicalConfiguration.PtoConfiguration.McPowerPtoMax);
            Assert.Equal(3, source.Plc.Cpu.TechnicalConfiguration.DriveTechnicalConfiguration.McPowerAtvMax);
        }
    }
}
namespace JaldeMex.Automation.SoMachineBasic.Entities.Tests
{
    public class HardwareExplore2
    {
        [Fact]
        public void Explore_CloneCartridgeAndEthernet()
        {
            var project = Host.LoadProject(HardwareProject.Fill);
            var plc = project.HardwareConfiguration.Plc;
            plc.Cpu.EthernetConfiguration.IpAddress = "10.0.0.5";
            plc.Cartridge1 = new CartridgeObject("TMC4AI2");
            var clone = (PlcEntity)plc.Clone();
            Assert.Equal("10.0.0.5", clone.Cpu.EthernetConfiguration.IpAddress);
            Assert.NotNull(clone.Cartridge1);
            Assert.Equal(1, clone.Cpu.AnalogInputsStatus.Count);
            plc.Cartridge1 = null;
        }
    }
}
