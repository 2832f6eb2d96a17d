using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Xml.Serialization;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;
using JaldeMex.Automation.SoMachineBasic.Example;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Tests
{
    public class PropertiesTests
    {
        private static void Fill(object o, int seed)
        {
            foreach (var p in o.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (p.GetSetMethod() == null || p.GetIndexParameters().Length > 0) continue;
                if (p.PropertyType == typeof(int)) p.SetValue(o, seed++);
                else if (p.PropertyType == typeof(bool)) p.SetValue(o, !(bool)p.GetValue(o));
                else if (p.PropertyType == typeof(string)) p.SetValue(o, "s" + seed++);
                else if (p.PropertyType.IsEnum) { var vals = Enum.GetValues(p.PropertyType); p.SetValue(o, vals.GetValue(vals.Length - 1)); }
            }
        }

        private static IEnumerable<string> Diff(object a, object b, string path)
        {
            foreach (var p in a.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (p.GetIndexParameters().Length > 0 || p.Name == "Dirty" || p.Name == "LocalDirty") continue;
                var va = p.GetValue(a); var vb = p.GetValue(b);
                if (p.PropertyType.IsPrimitive || p.PropertyType.IsEnum || p.PropertyType == typeof(string))
                {
                    if (!Equals(va, vb)) yield return path + "." + p.Name + " " + va + " != " + vb;
                }
                else if (va is BaseEntity && vb is BaseEntity)
                {
                    foreach (var d in Diff(va, vb, path + "." + p.Name)) yield return d;
                }
            }
        }

        private static GlobalProperties Filled()
        {
            var gp = new GlobalProperties();
            Fill(gp.UserInformations, 1); Fill(gp.CompanyInformations, 20); Fill(gp.ProjectInformations, 40);
            Fill(gp.ProjectProtection, 60); Fill(gp.ApplicationProtection, 70); Fill(gp.DownloadSettings, 80);
            gp.KeepModbusParameters = true; gp.UnitId = "7";
            gp.RemoteIpAddresses.IpAddresses.Add("10.0.0.1");
            var modem = new SerialLineConfigurationEntity(); Fill(modem, 90);
            gp.ModemConfigurations.ModemConfigurationEntities.Add(modem);
            var pw = new SecureString(); pw.AppendChar('x');
            gp.ProjectProtection.Password = pw;
            return gp;
        }

        [Fact]
        public void Explore_LoadAll()
        {
            Host.Start();
            var gp = Filled();
            var copy = new GlobalProperties();
            copy.Load(gp);
            var diffs = Diff(gp, copy, "gp").ToList();
            Assert.True(diffs.Count == 0, string.Join("\n", diffs));
            Assert.Equal(1, copy.ModemConfigurations.ModemConfigurationEntities.Count);
        }

        [Fact]
        public void Explore_Xml()
        {
            Host.Start();
            var gp = Filled();
            var ser = new XmlSerializer(typeof(GlobalProperties));
            var ms = new MemoryStream();
            ser.Serialize(ms, gp);
            ms.Position = 0;
            var copy = (GlobalProperties)ser.Deserialize(ms);
            var diffs = Diff(gp, copy, "gp").ToList();
            Assert.True(diffs.Count == 0, string.Join("\n", diffs) + "\n" + System.Text.Encoding.UTF8.GetString(ms.ToArray()));
        }

        [Fact]
        public void Explore_Dirty()
        {
            Host.Start();
            var gp = Filled();
            gp.SetDeepClean();
            Assert.False(gp.IsDeepDirty());
            gp.ModemConfigurations.ModemConfigurationEntities[0].ResponseTime = 77;
            Assert.True(gp.IsDeepDirty());
        }

        [Fact]
        public void Explore_Tasks()
        {
            Host.Start();
            foreach (var t in new BaseEntity[] { new MastTaskConfiguration(), new FastTaskConfiguration(), new CpuBehaviorConfiguration() })
            {
                Fill(t, 5);
                var c = (BaseEntity)Activator.CreateInstance(t.GetType());
                c.Load(t);
                var diffs = Diff(t, c, t.GetType().Name).ToList();
                Assert.True(diffs.Count == 0, string.Join("\n", diffs));
            }
        }

        [Fact]
        public void Explore_UserSettings()
        {
            Host.Start();
            var names = new List<string>();
            UserSettings.Instance.GetType().GetEvent("PropertyChanged").AddEventHandler(UserSettings.Instance, new System.ComponentModel.PropertyChangedEventHandler((s, e) => names.Add(e.PropertyName)));
            UserSettings.Instance.GlobalModems.Add(new SerialLineConfigurationEntity());
            UserSettings.Instance.GlobalModemsUpdated();
            UserSettings.Instance.GlobalIpsUpdated();
            Assert.Equal(new[] { "GlobalModems", "GlobalIps" }, names);
        }
    }
}
