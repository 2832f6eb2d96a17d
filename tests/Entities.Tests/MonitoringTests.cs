using System;
using System.Collections.Generic;
using System.Linq;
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
        public static IEnumerable<object[]> Singles()
        {
            Host.Start();
            yield return new object[] { "DI", new DiscretInput { Address = "%I0.1" }, "1", "1" };
            yield return new object[] { "DO", new DiscretOutput { Address = "%Q0.1" }, "1", "1" };
            yield return new object[] { "AI", new AnalogIO { Address = "%IW0.0" }, "123", "123" };
            yield return new object[] { "AIS", new AnalogIoStatus { Address = "%IWS0.0" }, "5", "5" };
            yield return new object[] { "MB", new MemoryBit { Address = "%M1" }, "1", "1" };
            yield return new object[] { "MW", new MemoryWord { Address = "%MW1" }, "-5", "-5" };
            yield return new object[] { "MD", new MemoryDoubleWord { Address = "%MD1" }, "70000", "70000" };
            yield return new object[] { "MF", new MemoryFloat { Address = "%MF1" }, "1065353216", "1065353216" };
            yield return new object[] { "SW", new SystemWord { Address = "%SW1" }, "9", "9" };
        }

        [Theory]
        [MemberData(nameof(Singles))]
        public void Explore_FieldSetGetReset(string name, BasePlcObject obj, string value, string expected)
        {
            Host.Start();
            var e1 = Record.Exception(() => MonitorableValueHelper.SetMonitorableFieldValue(obj, value));
            Assert.True(e1 == null, name + " field " + e1);
            var single = (IMonitorableSingleObject)obj;
            Assert.Equal(expected, single.GetRuntimeValue());
            single.ResetRuntimeValues();
            Assert.True(string.IsNullOrEmpty(single.GetRuntimeValue()) || single.GetRuntimeValue() == "0", name + " reset " + single.GetRuntimeValue());
        }

        [Theory]
        [MemberData(nameof(Singles))]
        public void Explore_PropertySetGet(string name, BasePlcObject obj, string value, string expected)
        {
            Host.Start();
            var e1 = Record.Exception(() => MonitorableValueHelper.SetMonitorablePropertyValue(obj, value));
            Assert.True(e1 == null, name + " prop " + e1);
            Assert.Equal(expected, ((IMonitorableSingleObject)obj).GetRuntimeValue());
        }

        [Fact]
        public void Explore_Hsc()
        {
            Host.Start();
            var hsc = new HighSpeedCounter(2) { Address = "%HSC0" };
            Assert.True(MonitorableValueHelper.SetMonitorableFieldValue(hsc, "%HSC0.P", "300"));
            string ext;
            Assert.Equal("300", hsc.GetRuntimeValue("RuntimePreset", out ext));
            Assert.Equal("P", ext);
            hsc.ResetRuntimeValues(".P");
            Assert.Equal("", hsc.GetRuntimeValue("RuntimePreset", out ext));
            var tm = new TimerTM { Address = "%TM0" };
            Assert.True(MonitorableValueHelper.SetMonitorableFieldValue(tm, "%TM0.V", "12"));
            Assert.Equal("12", tm.GetRuntimeValue("Value", out ext));
            Assert.True(MonitorableValueHelper.SetMonitorableFieldValue(tm, "%TM0.Q", "1"));
            Assert.Equal("1", tm.GetRuntimeValue("Done", out ext));
            tm.ResetRuntimeValues();
            Assert.Equal("", tm.GetRuntimeValue("Value", out ext));
            Assert.Equal("0", tm.GetRuntimeValue("Done", out ext));
        }
    }
}
namespace JaldeMex.Automation.SoMachineBasic.Entities.Tests
{
    public class MonitoringExplore2
    {
        [Fact]
        public void Explore_NotDirty()
        {
            var project = Host.LoadProject(p => { HardwareProject.Fill(p); p.SoftwareConfiguration.MemoryWords.Add(new MemoryWord { Index = 0, Address = "%MW0" }); });
            var pto = project.HardwareConfiguration.Plc.Cpu.PulseTrainOutputs[0];
            Assert.True(MonitorableValueHelper.SetMonitorableFieldValue(pto, "%PLS0.Q", "1"));
            Assert.False(Host.DirtyService.IsProjectDirty, "field");
            pto.ResetRuntimeValues();
            Assert.False(Host.DirtyService.IsProjectDirty, "reset pto");
            var mw = project.SoftwareConfiguration.MemoryWords[0];
            MonitorableValueHelper.SetMonitorableFieldValue(mw, "5");
            mw.ResetRuntimeValues();
            Assert.False(Host.DirtyService.IsProjectDirty, "reset mw");
        }
    }
}
namespace JaldeMex.Automation.SoMachineBasic.Entities.Tests
{
    using System.Reflection;
    public class MonitoringExplore3
    {
        [Fact]
        public void Explore_AllMonitoredSettersClean()
        {
            Host.Start();
            var fails = new List<string>();
            foreach (var t in typeof(BaseEntity).Assembly.GetTypes().Where(t => !t.IsAbstract && typeof(BasePlcObject).IsAssignableFrom(t)))
            {
                var props = t.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Where(p => p.GetCustomAttributes(typeof(MonitorableValueAttribute), false).Any() && p.GetSetMethod() != null).ToList();
                if (!props.Any()) continue;
                if (t.GetConstructor(Type.EmptyTypes) == null) { fails.Add("noctor " + t.Name); continue; }
                BasePlcObject o;
                try { o = (BasePlcObject)Activator.CreateInstance(t); } catch (Exception e) { fails.Add("ctor " + t.Name + e.InnerException?.Message); continue; }
                foreach (var p in props)
                {
                    o.SetDeepClean();
                    var ut = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                    object v = ut == typeof(bool) ? (object)true : Convert.ChangeType(1, ut);
                    try { p.SetValue(o, v); p.SetValue(o, null); } catch (Exception e) { fails.Add("set " + t.Name + "." + p.Name + " " + e.Message); continue; }
                    if (o.Dirty) fails.Add("dirty " + t.Name + "." + p.Name);
                }
            }
            Assert.True(fails.Count == 0, string.Join("\n", fails));
        }
    }
}
