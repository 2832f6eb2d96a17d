/*
 * Checks the live values that monitoring writes into PLC objects. MonitorableValueHelper writes a
 * value string into an object's monitored field or property, GetRuntimeValue reads it back as a
 * string, and ResetRuntimeValues clears it. A descriptor such as %HSC0.P picks which monitored
 * member receives the value, and the read returns the matching extension. The tests also require
 * that these runtime writes mark neither an object nor the project dirty, and they check every
 * monitored property of each constructible PLC object type by reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects;
using JaldeMex.Automation.SoMachineBasic.Example;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Tests
{
    public class MonitoringTests
    {
        [Fact]
        public void LiveValuesOfTheHardwareAreWrittenReadAndResetWithoutDirtyingTheProject()
        {
            // The project comes from the hardware fill, so %HSC0 and %PLS0 exist for the
            // descriptors used below.
            var project = Host.LoadProject(HardwareProject.Fill);
            var cpu = project.HardwareConfiguration.Plc.Cpu;
            var input = cpu.DigitalInputs[1];
            var counter = cpu.HighSpeedCounters[0];
            var pulses = cpu.PulseTrainOutputs[0];
            string extension;

            Assert.True(MonitorableValueHelper.SetMonitorableFieldValue(input, "1"));
            // The .P suffix routes the value to RuntimePreset, and GetRuntimeValue hands back P as
            // the extension.
            Assert.True(MonitorableValueHelper.SetMonitorableFieldValue(counter, "%HSC0.P", "300"));
            Assert.True(MonitorableValueHelper.SetMonitorablePropertyValue(pulses, "%PLS0.Q", "1"));
            Assert.Equal("1", input.GetRuntimeValue());
            Assert.Equal("300", counter.GetRuntimeValue("RuntimePreset", out extension));
            Assert.Equal("P", extension);
            Assert.Equal("1", pulses.GetRuntimeValue("Current", out extension));

            input.ResetRuntimeValues();
            // The counter is reset by extension, and the preset written above must come back null.
            counter.ResetRuntimeValues(".P");
            pulses.ResetRuntimeValues();
            Assert.Null(input.Value);
            Assert.Null(counter.RuntimePreset);
            Assert.Null(pulses.Current);
            // Live values are runtime state, so writing and clearing them leaves the project
            // clean.
            Assert.False(Host.DirtyService.IsProjectDirty);
        }

        public static IEnumerable<object[]> FieldValues()
        {
            // xUnit enumerates member data apart from running the theory, and the objects below
            // are constructed during that enumeration, so the host is started here as well.
            Host.Start();
            yield return new object[] { new DiscretOutput { Address = "%Q0.1" }, "1", "1" };                     // BOOL, no extension
            yield return new object[] { new AnalogIO { Address = "%IW0.0" }, "-123", "-123" };                  // INT, no extension
            yield return new object[] { new MemoryDoubleWord { Address = "%MD1" }, "70000", "70000" };          // DINT
            yield return new object[] { new MemoryFloat { Address = "%MF1" }, "1065353216", "1065353216" };     // REAL as its bit pattern
        }

        [Theory]
        [MemberData(nameof(FieldValues))]
        public void AValueWrittenToTheMonitoredFieldIsReadBackAndReset(BasePlcObject plcObject, string written, string read)
        {
            // Every object in FieldValues must implement IMonitorableSingleObject, or this cast
            // throws.
            var monitored = (IMonitorableSingleObject)plcObject;

            Assert.True(MonitorableValueHelper.SetMonitorableFieldValue(plcObject, written));
            Assert.Equal(read, monitored.GetRuntimeValue());

            monitored.ResetRuntimeValues();
            // The monitored member is found through the name the object reports, so the same check
            // works for every type in the data.
            Assert.Null(plcObject.GetType().GetProperty(monitored.MonitorableObjectPropertyName).GetValue(plcObject));
        }

        [Fact]
        public void TheMonitoredPropertyTakesValuesByItsTypeAndDoubleWordMode()
        {
            Host.Start();
            var word = new MemoryWord { Address = "%MW1" };
            var counter = new HighSpeedCounter(2) { Address = "%HSC0" };
            var timer = new TimerTM { Address = "%TM0" };
            string extension;

            // A word arrives as its unsigned 16-bit pattern.
            Assert.True(MonitorableValueHelper.SetMonitorablePropertyValue(word, "65531"));
            // 65531 is read back as a signed word: 65531 − 65536 = −5.
            Assert.Equal("-5", word.GetRuntimeValue());
            // A copy, even made through the base type, takes no live value.
            Assert.Null(((MemoryWord)((BasePlcObject)word).Clone()).Value);
            // Only the property whose extension ends the descriptor is written.
            Assert.True(MonitorableValueHelper.SetMonitorablePropertyValue(timer, "%TM0.Q", "1"));
            Assert.Equal("1", timer.GetRuntimeValue("Done", out extension));
            // Value was never written, and a member that was never written reads as an empty
            // string, not null.
            Assert.Equal(string.Empty, timer.GetRuntimeValue("Value", out extension));
            // A counter in word mode refuses more than 16 bits; in double-word mode it takes them.
            Assert.Throws<OverflowException>(() => MonitorableValueHelper.SetMonitorablePropertyValue(counter, "%HSC0.VD", "70000"));
            counter.UseDoubleWord = true;
            Assert.True(MonitorableValueHelper.SetMonitorablePropertyValue(counter, "%HSC0.VD", "70000"));
            Assert.Equal(70000u, counter.ValueDouble);
        }

        [Fact]
        public void WritingAndClearingEveryMonitoredValueLeavesItsObjectClean()
        {
            Host.Start();
            var dirtied = new List<string>();
            // Only concrete BasePlcObject types with a public parameterless constructor are
            // instantiated, so types that need arguments are not covered.
            var types = typeof(BaseEntity).Assembly.GetTypes()
                .Where(type => !type.IsAbstract && typeof(BasePlcObject).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null);
            foreach (Type type in types)
            {
                var plcObject = (BasePlcObject)Activator.CreateInstance(type);
                // DeclaredOnly limits the check to the properties that each type declares itself,
                // and each one needs a public setter.
                var monitored = type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                    .Where(p => p.IsDefined(typeof(MonitorableValueAttribute), false) && p.GetSetMethod() != null);
                foreach (PropertyInfo property in monitored)
                {
                    // The object is cleaned before each property so that a flag left by one
                    // property is not blamed on the next.
                    plcObject.SetDeepClean();
                    Type valueType = Nullable.GetUnderlyingType(property.PropertyType);
                    // A bool property gets true and any other type gets the number 1 converted to
                    // it; null then clears it again.
                    property.SetValue(plcObject, valueType == typeof(bool) ? (object)true : Convert.ChangeType(1, valueType));
                    property.SetValue(plcObject, null);
                    if (plcObject.Dirty)
                    {
                        dirtied.Add(type.Name + "." + property.Name);
                    }
                }
            }
            Assert.Empty(dirtied);
        }
    }
}
