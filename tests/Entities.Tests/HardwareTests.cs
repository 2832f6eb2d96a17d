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
namespace JaldeMex.Automation.SoMachineBasic.Entities.Tests
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Reflection;

    public class HardwareExplore3
    {
        private static List<Tuple<string, BaseEntity>> Walk(BaseEntity root)
        {
            var seen = new HashSet<object>(new RefEq());
            var result = new List<Tuple<string, BaseEntity>>();
            var stack = new Stack<Tuple<string, BaseEntity>>();
            stack.Push(Tuple.Create("root", root));
            while (stack.Count > 0)
            {
                var cur = stack.Pop();
                if (!seen.Add(cur.Item2)) continue;
                result.Add(cur);
                foreach (var p in cur.Item2.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic))
                {
                    if (p.GetIndexParameters().Length > 0) continue;
                    object v;
                    if (typeof(BaseEntity).IsAssignableFrom(p.PropertyType) || p.PropertyType.IsInterface && !typeof(IEnumerable).IsAssignableFrom(p.PropertyType))
                    {
                        try { v = p.GetValue(cur.Item2); } catch { continue; }
                        if (v is BaseEntity be) stack.Push(Tuple.Create(cur.Item1 + "." + p.Name, be));
                    }
                    else if (typeof(IEnumerable).IsAssignableFrom(p.PropertyType) && p.PropertyType != typeof(string))
                    {
                        try { v = p.GetValue(cur.Item2); } catch { continue; }
                        if (v == null) continue;
                        int i = 0;
                        foreach (var item in (IEnumerable)v)
                        {
                            if (item is BaseEntity be) stack.Push(Tuple.Create(cur.Item1 + "." + p.Name + "[" + i + "]", be));
                            i++;
                        }
                    }
                }
            }
            return result;
        }

        private class RefEq : IEqualityComparer<object>
        {
            public new bool Equals(object a, object b) { return ReferenceEquals(a, b); }
            public int GetHashCode(object o) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o); }
        }

        [Fact]
        public void Explore_EveryChildFollowed()
        {
            var project = Host.LoadProject(p => {
                HardwareProject.Fill(p);
                p.HardwareConfiguration.Plc.Cartridge1 = new CartridgeObject("C");
                p.HardwareConfiguration.Plc.Cartridge1.AdditionalSerialLineConfiguration = new PLCObjects.SerialLine.SerialLineEntity();
                p.HardwareConfiguration.Plc.Cpu.AdditionalSerialLineConfiguration = new PLCObjects.SerialLine.SerialLineEntity();
                p.HardwareConfiguration.Plc.Cpu.InputAssemblys.Add(new PLCObjects.Network.NetworkObject());
                p.HardwareConfiguration.Plc.SerialLineConfiguration.IoScannerEntity.Devices.Add(new PLCObjects.SerialLine.SerialLineIoScannerDeviceEntity());
                p.HardwareConfiguration.Plc.SerialLineConfiguration.IoScannerEntity.Devices[0].ModulesExtensionObject.Add(new ModuleExtensionObject());
                p.HardwareConfiguration.Plc.SerialLineConfiguration.IoScannerEntity.Devices[0].Channels.Add(new PLCObjects.SerialLine.SerialLineIoScannerChannelEntity());
                p.HardwareConfiguration.Plc.SerialLineConfiguration.IoScannerEntity.Devices[0].InitRequests.Add(new PLCObjects.SerialLine.SerialLineIoScannerInitRequestEntity());
            });
            var root = project.HardwareConfiguration;
            var fails = new List<string>();
            foreach (var t in Walk(root))
            {
                root.SetDeepClean(); root.SetLocalDeepClean();
                t.Item2.RaisePropertyChanged("X");
                if (!root.IsDeepDirty()) fails.Add("deep " + t.Item1 + " " + t.Item2.GetType().Name);
                if (!root.IsLocalDeepDirty()) fails.Add("local " + t.Item1 + " " + t.Item2.GetType().Name);
                root.SetDeepClean();
                if (t.Item2.Dirty || root.IsDeepDirty()) fails.Add("clean " + t.Item1 + " " + t.Item2.GetType().Name);
                root.SetLocalDeepClean();
                if (t.Item2.LocalDirty || root.IsLocalDeepDirty()) fails.Add("lclean " + t.Item1 + " " + t.Item2.GetType().Name);
            }
            fails.Add("walked " + Walk(root).Count);
            fails.AddRange(Walk(root).Select(t => t.Item2.GetType().Name).Distinct());
            Assert.True(fails.Count == 0, string.Join("\n", fails));
        }
    }
}
namespace JaldeMex.Automation.SoMachineBasic.Entities.Tests
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Reflection;

    public class HardwareExplore4
    {
        private static void Fill(object o, int seed)
        {
            foreach (var p in o.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!p.CanWrite || p.GetSetMethod() == null || p.GetIndexParameters().Length > 0) continue;
                try
                {
                    if (p.PropertyType == typeof(int)) p.SetValue(o, seed++);
                    else if (p.PropertyType == typeof(bool)) p.SetValue(o, !(bool)p.GetValue(o));
                    else if (p.PropertyType == typeof(string)) p.SetValue(o, "s" + seed++);
                    else if (p.PropertyType == typeof(ushort)) p.SetValue(o, (ushort)(seed++ % 100));
                    else if (p.PropertyType == typeof(uint)) p.SetValue(o, (uint)seed++);
                    else if (p.PropertyType.IsEnum) { var vals = Enum.GetValues(p.PropertyType); if (vals.Length > 1) p.SetValue(o, vals.GetValue(vals.Length - 1)); }
                }
                catch { }
            }
        }

        private static IEnumerable<string> Diff(object a, object b, string path)
        {
            foreach (var p in a.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (p.GetIndexParameters().Length > 0) continue;
                if (!(p.PropertyType.IsPrimitive || p.PropertyType.IsEnum || p.PropertyType == typeof(string))) continue;
                object va, vb;
                try { va = p.GetValue(a); vb = p.GetValue(b); } catch { continue; }
                if (!Equals(va, vb)) yield return path + "." + p.Name + " " + va + " != " + vb;
            }
        }

        [Fact]
        public void Explore_LoadCopiesEverything()
        {
            Host.Start();
            var fails = new List<string>();
            foreach (var t in new[] { typeof(CpuDeviceObject), typeof(ModuleExtensionObject), typeof(TechnicalConfiguration), typeof(PtoTechnicalConfiguration), typeof(ComTechnicalConfiguration), typeof(DriveTechnicalConfiguration),
                typeof(AnalogIO), typeof(DiscretInput), typeof(DiscretOutput), typeof(HighSpeedCounter), typeof(PulseTrainOutput), typeof(PtoObject), typeof(Threshold), typeof(ReflexOutput), typeof(DedicatedInput), typeof(AnalogIoStatus),
                typeof(PLCObjects.Network.EthernetEntity), typeof(PLCObjects.Network.NetworkObject) })
            {
                var src = (BaseEntity)Activator.CreateInstance(t, BindingFlags.CreateInstance | BindingFlags.Public | BindingFlags.Instance | BindingFlags.OptionalParamBinding, null, new object[0], null);
                Fill(src, 3);
                var dst = (BaseEntity)Activator.CreateInstance(t, BindingFlags.CreateInstance | BindingFlags.Public | BindingFlags.Instance | BindingFlags.OptionalParamBinding, null, new object[0], null);
                dst.Load(src);
                fails.AddRange(Diff(src, dst, "Load " + t.Name));
                if (src is ICloneable c)
                {
                    fails.AddRange(Diff(src, c.Clone(), "Clone " + t.Name));
                }
            }
            Assert.True(fails.Count == 0, string.Join("\n", fails));
        }
    }
}
