using System;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore
{
    /// <summary>
    /// Marks a property as copied when its container is cloned.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class CloneableAttribute : Attribute
    {
        public CloneableAttribute()
        {
            Cloneable = true;
        }

        public bool Cloneable { get; set; }
    }

    /// <summary>
    /// Names a property by the identifier of the parameter it holds.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PropertyIdentifierAttribute : Attribute
    {
        public PropertyIdentifierAttribute(string identifier)
        {
            Identifier = identifier;
        }

        public string Identifier { get; private set; }
    }

    /// <summary>
    /// The range a numeric property accepts.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class RangeValueAttribute : Attribute
    {
        public RangeValueAttribute(uint min, uint max)
        {
            Min = min;
            Max = max;
        }

        public uint Min { get; private set; }

        public uint Max { get; private set; }
    }
}
