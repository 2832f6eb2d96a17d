using System;
using System.Reflection;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore
{
    /// <summary>
    /// Gives an enum member a string value, read back by <see cref="StringEnum.GetStringValue"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class StringEnumValueAttribute : Attribute
    {
        public StringEnumValueAttribute(string value)
        {
            Value = value;
        }

        public string Value { get; private set; }
    }

    public static class StringEnum
    {
        /// <summary>
        /// Returns the <see cref="StringEnumValueAttribute"/> value of an enum member, or null
        /// when the member carries none.
        /// </summary>
        public static string GetStringValue(this Enum value)
        {
            if (value == null)
            {
                return null;
            }
            FieldInfo field = value.GetType().GetField(value.ToString());
            if (field == null)
            {
                return null;
            }
            var attribute = (StringEnumValueAttribute)Attribute.GetCustomAttribute(field, typeof(StringEnumValueAttribute));
            return attribute == null ? null : attribute.Value;
        }
    }
}
