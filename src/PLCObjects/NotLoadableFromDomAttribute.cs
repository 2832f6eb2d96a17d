using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    /// <summary>
    /// Marks a property that is not read back when the object is loaded from its document.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class NotLoadableFromDomAttribute : Attribute
    {
    }
}
