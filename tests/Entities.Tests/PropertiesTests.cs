/*
 * Checks that project properties round-trip through XML and track their dirty state. FillIn gives
 * every settable text, number, flag and enumeration a value away from its default. After
 * serialization and Load into a new instance, Values flattens both objects into sorted
 * "path=value" strings so they compare line by line. The second test follows how changes in child
 * sets and modem entries mark the properties deep dirty and local dirty, and how each clean call
 * resets only its own kind.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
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
        /// <summary>
        /// Gives every settable text, number, flag and enumeration of the object a value other
        /// than its default.
        /// </summary>
        private static void FillIn(object settings, int seed)
        {
            // Only properties with a public setter are filled, and properties of any other type
            // are left untouched.
            foreach (PropertyInfo property in settings.GetType().GetProperties().Where(p => p.GetSetMethod() != null))
            {
                Type type = property.PropertyType;
                if (type == typeof(string))
                {
                    // The seed grows with each text or number, so values differ within a set; with
                    // seed 20, the first string is "text20" and the next int is 21.
                    property.SetValue(settings, "text" + seed++);
                }
                else if (type == typeof(int))
                {
                    property.SetValue(settings, seed++);
                }
                else if (type == typeof(bool))
                {
                    // Flags are inverted, so they always move away from their current value.
                    property.SetValue(settings, !(bool)property.GetValue(settings));
                }
                else if (type.IsEnum)
                {
                    // Enumerations take their last declared value.
                    property.SetValue(settings, Enum.GetValues(type).Cast<object>().Last());
                }
            }
        }

        /// <summary>
        /// The texts, numbers, flags and enumerations of the object and its child entities.
        /// </summary>
        private static IEnumerable<string> Values(object settings, string path)
        {
            // Indexed properties are skipped, and ordering by name makes both objects list their
            // values in the same order.
            foreach (PropertyInfo property in settings.GetType().GetProperties().Where(p => p.GetIndexParameters().Length == 0).OrderBy(p => p.Name))
            {
                Type type = property.PropertyType;
                object value = property.GetValue(settings);
                // The dirty flags are skipped because they differ between the filled object and
                // the reloaded one.
                if (property.Name == "Dirty" || property.Name == "LocalDirty")
                {
                    continue;
                }
                if (type.IsPrimitive || type.IsEnum || type == typeof(string))
                {
                    yield return path + property.Name + "=" + value;
                }
                else if (value is BaseEntity)
                {
                    // Child entities recurse with a dotted path, giving lines such as
                    // "CompanyInformations.Logo=logo".
                    foreach (string child in Values(value, path + property.Name + "."))
                    {
                        yield return child;
                    }
                }
            }
        }

        [Fact]
        public void EachPropertySetIsWrittenReadAndLoadedBack()
        {
            Host.Start();
            var properties = new GlobalProperties();
            // Each set gets its own seed range, so a value copied into the wrong set would not
            // compare equal.
            FillIn(properties.UserInformations, 1);
            FillIn(properties.CompanyInformations, 20);
            FillIn(properties.ProjectInformations, 40);
            FillIn(properties.ProjectProtection, 60);
            FillIn(properties.ApplicationProtection, 70);
            FillIn(properties.DownloadSettings, 80);
            properties.KeepModbusParameters = true;
            properties.UnitId = "7";
            properties.RemoteIpAddresses.IpAddresses.Add("10.0.0.1");
            var modem = new SerialLineConfigurationEntity { ModemReference = "MODEM1", ResponseTime = 30 };
            // The modem goes into the shared user settings and is removed at the end of the test,
            // since that instance is shared across tests.
            UserSettings.Instance.GlobalModems.Add(modem);
            var notified = new List<string>();
            UserSettings.Instance.PropertyChanged += (sender, e) => notified.Add(e.PropertyName);
            // This call must raise exactly one notification, "GlobalModems", which is asserted
            // below.
            UserSettings.Instance.GlobalModemsUpdated();
            properties.ModemConfigurations.ModemConfigurationEntities.Add(UserSettings.Instance.GlobalModems.Last());

            var serializer = new XmlSerializer(typeof(GlobalProperties));
            var stream = new MemoryStream();
            serializer.Serialize(stream, properties);
            stream.Position = 0;
            var reloaded = new GlobalProperties();
            // Load copies the deserialized properties into a fresh instance, so the comparison
            // covers Load as well as the serializer.
            reloaded.Load((GlobalProperties)serializer.Deserialize(stream));

            Assert.Equal(Values(properties, string.Empty), Values(reloaded, string.Empty));
            Assert.Equal(new[] { "10.0.0.1" }, reloaded.RemoteIpAddresses.IpAddresses);
            Assert.Equal(new[] { "MODEM1" }, reloaded.ModemConfigurations.ModemConfigurationEntities.Select(m => m.ModemReference));
            Assert.Equal(new[] { "GlobalModems" }, notified);
            UserSettings.Instance.GlobalModems.Remove(modem);
        }

        [Fact]
        public void PropertiesFollowTheirSetsAndModemEntriesForDirtyAndClean()
        {
            Host.Start();
            var properties = new GlobalProperties();
            properties.ModemConfigurations.ModemConfigurationEntities.Add(new SerialLineConfigurationEntity());
            // Both kinds of dirty state are cleared first, so only the two changes below count.
            properties.SetDeepClean();
            properties.SetLocalDeepClean();

            // One change is made in a modem entry and one in the company set, and both must make
            // the properties deep dirty.
            properties.ModemConfigurations.ModemConfigurationEntities[0].ResponseTime = 77;
            properties.CompanyInformations.Logo = "logo";

            Assert.True(properties.IsDeepDirty());
            Assert.True(properties.IsLocalDeepDirty());
            properties.SetDeepClean();
            Assert.False(properties.IsDeepDirty());
            // The logo is no local change, so only the modem entry is left local dirty.
            Assert.True(properties.IsLocalDeepDirty());
            properties.SetLocalDeepClean();
            Assert.False(properties.IsLocalDeepDirty());
        }
    }
}
