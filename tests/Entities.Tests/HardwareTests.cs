/*
 * Builds a sample hardware configuration and checks how its entities track changes, load from
 * another configuration and clone. HardwareProject.Fill puts a CPU into a PLC, with I/O, a
 * counter, a pulse output and technical settings, plus one expansion module; the tests load it
 * through Host.LoadProject and then edit it. Dirty state is read at two levels: the host's
 * DirtyService for the whole project, and IsDeepDirty / IsLocalDeepDirty on the hardware root,
 * which SetDeepClean and SetLocalDeepClean clear separately. A reflective walk over the entity
 * graph lets one test touch every reachable entity without naming its type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;
using JaldeMex.Automation.SoMachineBasic.Example;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Tests
{
    /// <summary>
    /// A CPU with digital and analog I/O, an analog status, a high-speed counter, a pulse train
    /// output and PTO / PLS / frequency generator mappings, and one expansion module with analog
    /// and digital I/O.
    /// </summary>
    internal static class HardwareProject
    {
        /// <summary>
        /// Takes the whole project so this method can be passed straight to Host.LoadProject as the
        /// callback that fills the project.
        /// </summary>
        public static void Fill(ProjectDescriptor project)
        {
            Fill(project.HardwareConfiguration.Plc);
        }

        /// <summary>
        /// Takes the bare PLC so that a HardwareConfiguration built outside any project can also be
        /// filled, as the load test does with its source.
        /// </summary>
        public static void Fill(PlcEntity plc)
        {
            var cpu = new CpuDeviceObject("CPU24");
            // Inputs and outputs share the loop index, so i = 3 gives %I0.3 and %Q0.3.
            for (int i = 0; i < 8; i++)
            {
                cpu.DigitalInputs.Add(new DiscretInput { Index = i, Address = "%I0." + i });
                cpu.DigitalOutputs.Add(new DiscretOutput { Index = i, Address = "%Q0." + i });
            }
            var analogInput = new AnalogIO { Index = 0, Address = "%IW0.0", IsInput = true };
            cpu.AnalogInputs.Add(analogInput);
            // The status is built from the input object itself and gets no address here; the clone
            // test expects it to read %IWS0.0, tied to this %IW0.0 input.
            cpu.AnalogInputsStatus.Add(new AnalogIoStatus(analogInput) { Index = 0 });
            cpu.HighSpeedCounters.Add(new HighSpeedCounter(2) { Index = 0, Address = "%HSC0", Type = HscTypeEnum.MainSinglePhaseModuloLoop, Preset = 500 });
            cpu.PulseTrainOutputs.Add(new PulseTrainOutput { Index = 0, Address = "%PLS0", Type = PtoTypeEnum.PLS, Preset = 1 });
            cpu.EthernetConfiguration.IpAddress = "10.0.0.5";
            // The load and clone tests read these exact numbers back (12, 4, 8 and 3) to show that
            // nested configuration objects are carried over.
            var technical = cpu.TechnicalConfiguration;
            technical.PtoMax = 2;
            technical.AnalogInputPrecision = 12;
            technical.PtoConfiguration.McPowerPtoMax = 4;
            technical.ComConfiguration.ReadVarBasicMax = 8;
            technical.DriveTechnicalConfiguration.McPowerAtvMax = 3;
            // Three mappings are added in this order; the load test expects their Type values to
            // read PTO, PLS, FREQGEN, and the clone test counts three.
            technical.PtoIoMappingCollection.PtoMappings.Add(new PtoMapping(0, -1) { RefInputMapping = new PropertyMapping { Mask = 0x10 } });
            technical.PtoIoMappingCollection.PtoMappings.Add(new PlsMapping(0, 0) { PlsOutputMapping = new PropertyMapping { Mask = 0x01 } });
            technical.PtoIoMappingCollection.PtoMappings.Add(new FreqGenMapping(0, 0) { FreqGenOutputMapping = new PropertyMapping { Mask = 0x02 } });
            plc.Cpu = cpu;
            // The cartridges are cleared, and a fresh serial line and CPU are set, so the PLC
            // holds only what this method adds.
            plc.Cartridge1 = null;
            plc.Cartridge2 = null;
            plc.SerialLineConfiguration = new SerialLineEntity();

            var module = new ModuleExtensionObject { Index = 1, Reference = "TM3AM6", Name = "Module 1" };
            module.AnalogInputs.Add(new AnalogIO { Index = 0, Address = "%IW1.0", IsInput = true });
            module.AnalogOutputs.Add(new AnalogIO { Index = 0, Address = "%QW1.0" });
            module.DigitalInputs.Add(new DiscretInput { Index = 0, Address = "%I1.0" });
            // Clearing first keeps the single module at Extensions[0], which the tests index into
            // and which Single() in the load test requires.
            plc.Extensions.Clear();
            plc.Extensions.Add(module);
        }
    }

    public class HardwareTests
    {
        [Fact]
        public void AnEditInTheLoadedHardwareMakesTheProjectDirtyUntilDeepClean()
        {
            // Loading applies the fill callback, and the project must start clean, so the fill
            // itself leaves nothing dirty.
            var project = Host.LoadProject(HardwareProject.Fill);
            Assert.False(Host.DirtyService.IsProjectDirty);

            // A change on the module's analog output, several levels below the root, has to reach
            // the project-wide flag.
            project.HardwareConfiguration.Plc.Extensions[0].AnalogOutputs[0].Minimum = -100;

            Assert.True(Host.DirtyService.IsProjectDirty);
            // Cleaning the hardware root resets the flags of every entity beneath it, down to this
            // analog output.
            project.HardwareConfiguration.SetDeepClean();
            Assert.False(project.HardwareConfiguration.IsDeepDirty());
        }

        /// <summary>
        /// Every entity reachable from the hardware root through its properties and collections.
        /// </summary>
        private static IEnumerable<BaseEntity> Entities(BaseEntity root)
        {
            // The visited set ends the walk on shared or circular references, since an entity can
            // be reached through more than one property.
            var seen = new HashSet<BaseEntity>();
            var pending = new Stack<BaseEntity>(new[] { root });
            while (pending.Count > 0)
            {
                BaseEntity entity = pending.Pop();
                if (!seen.Add(entity))
                {
                    continue;
                }
                // Each entity is yielded before its children are read, so the walk is lazy and
                // runs depth-first in stack order.
                yield return entity;
                // Non-public properties are read as well, so children kept behind internal or
                // private accessors are visited.
                foreach (PropertyInfo property in entity.GetType().GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
                {
                    Type type = property.PropertyType;
                    // Interface-typed properties are kept because their runtime value may be an
                    // entity or a collection; properties of other types cannot hold one.
                    bool holdsEntities = typeof(BaseEntity).IsAssignableFrom(type) || type.IsInterface || typeof(IEnumerable).IsAssignableFrom(type);
                    // Indexers are skipped because GetValue needs index arguments, and strings are
                    // skipped because they are IEnumerable of char.
                    if (!holdsEntities || property.GetIndexParameters().Length > 0 || type == typeof(string))
                    {
                        continue;
                    }
                    object value = property.GetValue(entity);
                    // A single value is wrapped in a one-element array so both cases go through
                    // one loop; a null value becomes an array holding null, which OfType drops.
                    IEnumerable items = value as IEnumerable ?? new[] { value };
                    foreach (BaseEntity child in items.OfType<BaseEntity>())
                    {
                        pending.Push(child);
                    }
                }
            }
        }

        [Fact]
        public void EveryEntityOfTheHardwareIsFollowedByDeepDirtyAndDeepClean()
        {
            // Beyond the base fill, this adds a cartridge, a network object and a serial-line I/O
            // scanner device with one channel, init request and module, so that their entity types
            // are in the walk as well.
            var project = Host.LoadProject(project2 =>
            {
                HardwareProject.Fill(project2);
                var plc = project2.HardwareConfiguration.Plc;
                plc.Cartridge1 = new CartridgeObject("TMC2") { AdditionalSerialLineConfiguration = new SerialLineEntity() };
                plc.Cpu.InputAssemblys.Add(new NetworkObject());
                var device = new SerialLineIoScannerDeviceEntity();
                device.Channels.Add(new SerialLineIoScannerChannelEntity());
                device.InitRequests.Add(new SerialLineIoScannerInitRequestEntity());
                device.ModulesExtensionObject.Add(new ModuleExtensionObject());
                plc.SerialLineConfiguration.IoScannerEntity.Devices.Add(device);
            });
            var root = project.HardwareConfiguration;
            var missed = new List<string>();
            // A property mapping of the catalogue is never changed, so it is no child of its mapping.
            foreach (BaseEntity entity in Entities(root).Where(e => !(e is PropertyMapping)).ToList())
            {
                // The walk was fully materialised with ToList, so raising events here cannot
                // change which entities are visited; each raise simulates an edit that must set
                // both the root's deep flag and its local flag.
                entity.RaisePropertyChanged("Edited");
                if (!root.IsDeepDirty() || !root.IsLocalDeepDirty())
                {
                    missed.Add("not seen dirty: " + entity.GetType().Name);
                }
                // Both levels are cleaned before the next entity so each one is judged on its own;
                // a flag left set on the entity means the root's clean does not reach it.
                root.SetDeepClean();
                root.SetLocalDeepClean();
                if (entity.Dirty || entity.LocalDirty)
                {
                    missed.Add("not cleaned: " + entity.GetType().Name);
                }
            }
            // Failures are collected and checked once, so a single run names every entity type
            // that is not tracked.
            Assert.Empty(missed);
        }

        [Fact]
        public void DirtyAndLocalDirtyAreTrackedApart()
        {
            var project = Host.LoadProject(HardwareProject.Fill);
            var hardware = project.HardwareConfiguration;
            var cpu = hardware.Plc.Cpu;

            // A symbol edit sets both the deep dirty flag and the local dirty flag; cleaning one
            // level leaves the other set.
            cpu.DigitalInputs[2].Symbol = "START";
            hardware.SetDeepClean();
            Assert.False(hardware.IsDeepDirty());
            Assert.True(hardware.IsLocalDeepDirty());
            hardware.SetLocalDeepClean();
            Assert.False(hardware.IsLocalDeepDirty());

            // With true, the deactivation suppresses only the local flag, so the change still
            // marks the hardware dirty; each StackDeactivation here is paired with an
            // UnStackDeactivation that takes the same argument.
            Host.DirtyService.StackDeactivation(true);
            cpu.DigitalOutputs[0].FallbackValue = true;
            Host.DirtyService.UnStackDeactivation(true);
            Assert.True(hardware.IsDeepDirty());
            Assert.False(hardware.IsLocalDeepDirty());
            hardware.SetDeepClean();

            // Without an argument, the deactivation suppresses both flags, so this change leaves
            // the hardware clean.
            Host.DirtyService.StackDeactivation();
            cpu.DigitalOutputs[1].FallbackValue = true;
            Host.DirtyService.UnStackDeactivation();
            Assert.False(hardware.IsDeepDirty());
        }

        [Fact]
        public void HardwareLoadedFromASourceTakesItsValuesIntoItsOwnConfiguration()
        {
            // The source configuration lives outside any project; Load copies it into the loaded
            // project's own configuration.
            var source = new HardwareConfiguration();
            HardwareProject.Fill(source.Plc);

            var project = Host.LoadProject(p => p.HardwareConfiguration.Load(source));

            var plc = project.HardwareConfiguration.Plc;
            var technical = plc.Cpu.TechnicalConfiguration;
            Assert.Equal("TM3AM6", plc.Extensions.Single().Reference);
            Assert.Equal("10.0.0.5", plc.Cpu.EthernetConfiguration.IpAddress);
            Assert.Equal(new[] { "%HSC0" }, plc.Cpu.HighSpeedCounters.Select(h => h.Address));
            Assert.Equal(12, technical.AnalogInputPrecision);
            Assert.Equal(4, technical.PtoConfiguration.McPowerPtoMax);
            Assert.Equal(8, technical.ComConfiguration.ReadVarBasicMax);
            Assert.Equal(3, technical.DriveTechnicalConfiguration.McPowerAtvMax);
            Assert.Equal(new[] { PtoTypeEnum.PTO, PtoTypeEnum.PLS, PtoTypeEnum.FREQGEN }, technical.PtoIoMappingCollection.PtoMappings.Select(m => m.Type).ToArray());

            // An XML round trip of the technical configuration must keep its nested PTO and
            // communication settings.
            var serializer = new XmlSerializer(typeof(TechnicalConfiguration));
            var xml = new StringWriter();
            serializer.Serialize(xml, technical);
            var read = (TechnicalConfiguration)serializer.Deserialize(new StringReader(xml.ToString()));
            Assert.Equal(4, read.PtoConfiguration.McPowerPtoMax);
            Assert.Equal(8, read.ComConfiguration.ReadVarBasicMax);

            // The source still reads 4 after the loaded value changes, so Load copied the nested
            // object instead of sharing it.
            technical.PtoConfiguration.McPowerPtoMax = 1;
            Assert.Equal(4, source.Plc.Cpu.TechnicalConfiguration.PtoConfiguration.McPowerPtoMax);
        }

        [Fact]
        public void AClonedPlcIsACleanIndependentCopy()
        {
            var project = Host.LoadProject(p =>
            {
                HardwareProject.Fill(p);
                p.HardwareConfiguration.Plc.Cartridge1 = new CartridgeObject("TMC2");
                // These layout values are set only here and are checked on the clone against 15,
                // 33 and 9 below.
                p.HardwareConfiguration.Plc.Cpu.AnaInTranslationX = 15;
                p.HardwareConfiguration.Plc.Cpu.Sl1SizeY = 33;
                p.HardwareConfiguration.Plc.Extensions[0].AnaOutTranslationX = 9;
            });
            var plc = project.HardwareConfiguration.Plc;

            // Clone returns a looser type, hence the cast; the copy is expected to start deep
            // clean.
            var clone = (PlcEntity)plc.Clone();

            Assert.False(clone.IsDeepDirty());
            Assert.Equal("TMC2", clone.Cartridge1.Reference);
            Assert.Equal("10.0.0.5", clone.Cpu.EthernetConfiguration.IpAddress);
            Assert.Equal(new[] { "%IWS0.0" }, clone.Cpu.AnalogInputsStatus.Select(s => s.Address));
            Assert.Equal(new[] { "%QW1.0" }, clone.Extensions.Single().AnalogOutputs.Select(a => a.Address));
            Assert.Equal(3, clone.Cpu.TechnicalConfiguration.PtoIoMappingCollection.PtoMappings.Count);
            Assert.Equal(3, clone.Cpu.TechnicalConfiguration.DriveTechnicalConfiguration.McPowerAtvMax);
            Assert.Equal(new[] { 15, 33, 9 }, new[] { clone.Cpu.AnaInTranslationX, clone.Cpu.Sl1SizeY, clone.Extensions[0].AnaOutTranslationX });

            // Edits to four nested parts of the clone must leave the original's values and its
            // clean state unchanged; 500u matches the unsigned preset set in Fill.
            clone.Cpu.TechnicalConfiguration.PtoConfiguration.McPowerPtoMax = 9;
            clone.Cpu.EthernetConfiguration.IpAddress = "10.0.0.9";
            clone.Cpu.HighSpeedCounters[0].Preset = 9;
            clone.Extensions[0].AnalogOutputs[0].Maximum = 9;
            Assert.Equal(4, plc.Cpu.TechnicalConfiguration.PtoConfiguration.McPowerPtoMax);
            Assert.Equal("10.0.0.5", plc.Cpu.EthernetConfiguration.IpAddress);
            Assert.Equal(500u, plc.Cpu.HighSpeedCounters[0].Preset);
            Assert.False(plc.IsDeepDirty());
        }
    }
}
