/*
 * Saves device objects to metadata and restores them from it, the way a host would. Save keeps the
 * objects in each I/O list that are off their defaults or carry a symbol or comment, and an XML
 * round trip stands in for storing them. Restore then matches each saved object to an object of a
 * freshly loaded device by address and copies its values onto that object. The test changes a
 * spread of settings on the CPU and an extension module, and checks that each change survives.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using JaldeMex.Automation.SoMachineBasic.Entities.Metadatas;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Example;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Tests
{
    public class MetadataTests
    {
        /// <summary>
        /// The stream is rewound before deserializing, since writing leaves it at its end.
        /// </summary>
        private static T RoundTrip<T>(T value)
        {
            var serializer = new XmlSerializer(typeof(T));
            using (var stream = new MemoryStream())
            {
                serializer.Serialize(stream, value);
                stream.Position = 0;
                return (T)serializer.Deserialize(stream);
            }
        }

        /// <summary>
        /// What the host saves of a device: each object that is not at its default, or only its
        /// symbol and comment.
        /// </summary>
        private static DeviceMetadata Save(DeviceObject device)
        {
            // The metadata's analog lists are named AnalogInput and AnalogOutput, and they receive
            // the device's AnalogInputs and AnalogOutputs.
            var metadata = new DeviceMetadata { Name = device.Name };
            metadata.DigitalInputs.AddRange(Kept(device.DigitalInputs));
            metadata.DigitalOutputs.AddRange(Kept(device.DigitalOutputs));
            metadata.AnalogInput.AddRange(Kept(device.AnalogInputs));
            metadata.AnalogOutput.AddRange(Kept(device.AnalogOutputs));
            metadata.HighSpeedCounters.AddRange(Kept(device.HighSpeedCounters));
            metadata.PulseTrainOutputs.AddRange(Kept(device.PulseTrainOutputs));
            return metadata;
        }

        private static IEnumerable<T> Kept<T>(IEnumerable<T> objects) where T : BasePlcObject
        {
            // An object is kept when either metadata test is true; ToList runs the filter once, at
            // save time.
            return objects.Where(o => o.SetObjectInMetadata() || o.SetSymbolAndCommentInMetadata()).ToList();
        }

        private static void Restore(DeviceObject device, DeviceMetadata metadata)
        {
            // All the I/O lists of the device are flattened into one list, so a saved object is
            // found by its address alone, whatever its list.
            var objects = device.DigitalInputs.Cast<BasePlcObject>().Concat(device.DigitalOutputs).Concat(device.AnalogInputs)
                .Concat(device.AnalogOutputs).Concat(device.HighSpeedCounters).Concat(device.PulseTrainOutputs).ToList();
            var saved = metadata.DigitalInputs.Cast<BasePlcObject>().Concat(metadata.DigitalOutputs).Concat(metadata.AnalogInput)
                .Concat(metadata.AnalogOutput).Concat(metadata.HighSpeedCounters).Concat(metadata.PulseTrainOutputs);
            foreach (BasePlcObject item in saved)
            {
                // Single throws when no object or more than one object has the saved address, so
                // every saved address must be unique in the device.
                objects.Single(o => o.Address == item.Address).RestoreFromMetadatas(item);
            }
        }

        [Fact]
        public void DeviceConfigurationSymbolsAndCommentsComeBackFromMetadata()
        {
            var project = Host.LoadProject(HardwareProject.Fill);
            var cpu = project.HardwareConfiguration.Plc.Cpu;
            var module = project.HardwareConfiguration.Plc.Extensions[0];
            // Each line changes a different kind of setting: run/stop, symbol and comment, analog
            // limits, counter preset, and pulse output type and time base.
            cpu.DigitalInputs[2].RunStop = true;
            cpu.DigitalOutputs[1].Symbol = "PUMP";
            cpu.DigitalOutputs[1].Comment = "main pump";
            module.AnalogOutputs[0].Minimum = -50;
            module.AnalogOutputs[0].FallbackValue = 7;
            cpu.HighSpeedCounters[0].Symbol = "ENCODER";
            cpu.HighSpeedCounters[0].Preset = 700;
            cpu.PulseTrainOutputs[0].Type = PtoTypeEnum.PWM;
            cpu.PulseTrainOutputs[0].TimeBase = PtoTimeBaseEnum.OneMilliSeconds;
            var changed = new List<string>();
            module.DigitalInputs[0].PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
            cpu.DigitalInputs[3].PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
            // These two changes must raise PropertyChanged with the property names, which the two
            // assertions below check.
            module.DigitalInputs[0].DIFiltering = DIFilterings.DIFilterings12ms;
            cpu.DigitalInputs[3].DILatch = DILatch.DILatchRisingEdge;
            Assert.Contains("DIFiltering", changed);
            Assert.Contains("DILatch", changed);

            var saved = new MetaDataEntity();
            saved.Devices.Add(Save(cpu));
            saved.Devices.Add(Save(module));
            // The saved metadata goes through XML, so only what serializes can come back.
            saved = RoundTrip(saved);
            var cpuMetadata = saved.Devices[0];
            var moduleMetadata = saved.Devices[1];
            // Only inputs 2 and 3 differ from their defaults, so they are the only CPU inputs
            // saved.
            Assert.Equal(new[] { "%I0.2", "%I0.3" }, cpuMetadata.DigitalInputs.Select(i => i.Address));

            // A fresh project is loaded, so every value checked below comes from the metadata and
            // not from the earlier objects.
            project = Host.LoadProject(HardwareProject.Fill);
            cpu = project.HardwareConfiguration.Plc.Cpu;
            module = project.HardwareConfiguration.Plc.Extensions[0];
            Restore(cpu, cpuMetadata);
            Restore(module, moduleMetadata);

            Assert.True(cpu.DigitalInputs[2].RunStop);
            Assert.Equal("PUMP", cpu.DigitalOutputs[1].Symbol);
            Assert.Equal("main pump", cpu.DigitalOutputs[1].Comment);
            Assert.Equal(-50, module.AnalogOutputs[0].Minimum);
            Assert.Equal(7, module.AnalogOutputs[0].FallbackValue);
            Assert.Equal("ENCODER", cpu.HighSpeedCounters[0].Symbol);
            // The test never set the counter type; this is the value the counter holds after its
            // restore.
            Assert.Equal(HscTypeEnum.MainSinglePhaseModuloLoop, cpu.HighSpeedCounters[0].Type);
            Assert.Equal(700u, cpu.HighSpeedCounters[0].Preset);
            Assert.Equal(PtoTypeEnum.PWM, cpu.PulseTrainOutputs[0].Type);
            Assert.Equal(PtoTimeBaseEnum.OneMilliSeconds, cpu.PulseTrainOutputs[0].TimeBase);
            Assert.Equal(DIFilterings.DIFilterings12ms, module.DigitalInputs[0].DIFiltering);
            Assert.Equal(DILatch.DILatchRisingEdge, cpu.DigitalInputs[3].DILatch);
        }
    }
}
