using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// True when every character fits in one byte (ASCII or its extended range).
        /// </summary>
        public static bool IsAsciiOrExtended(this string value)
        {
            return value == null || value.All(c => c <= 0xFF);
        }
    }

    public static class AssemblyExtensions
    {
        /// <summary>
        /// The types of an assembly that could be loaded; those that fail to load are left out.
        /// </summary>
        public static IEnumerable<Type> GetLoadedTypes(this Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }
    }
}
