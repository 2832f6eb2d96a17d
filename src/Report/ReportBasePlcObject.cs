/*
 * Base report row for a PLC object. The constructor copies address, symbol, comment, usage list,
 * index and the two usage flags from a BasePlcObject, and the flags are shown as "X" or blank
 * cells. IsAllocated uses the usage list to decide whether the object is worth reporting, and
 * subclasses widen that test. GetEnumValue gives derived rows a display string for enum members.
 */
#region Using Directives
using System;
using System.Linq;

using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
#endregion

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    public abstract class ReportBasePlcObject : TableListData
    {
        public string Address { get; private set; }
        public string Symbol { get; private set; }
        public string Comment { get; private set; }
        public string[] Usages { get; private set; }
        public string Used
        {
            get { return _used.ToXValue(); }
        }
        public string EquUsed
        {
            get { return _eqused.ToXValue(); }
        }
        public int Index { get; private set; }

        /// <summary>
        /// Raw flags are kept alongside the display strings so IsAllocated overrides can test them;
        /// _used is also readable inside the assembly.
        /// </summary>
        protected internal readonly bool _used;
        protected readonly bool _eqused;

        protected ReportBasePlcObject(BasePlcObject baseObj)
        {
            // With no source object, every property keeps its default value, including Usages.
            if (baseObj == null)
            {
                return;
            }

            _used = baseObj.Used;
            _eqused = baseObj.EqUsed;

            // Null or empty text becomes an empty string.
            Address = !string.IsNullOrEmpty(baseObj.Address) ? baseObj.Address : string.Empty;
            Symbol = !string.IsNullOrEmpty(baseObj.Symbol) ? baseObj.Symbol : string.Empty;
            Comment = !string.IsNullOrEmpty(baseObj.Comment) ? baseObj.Comment : string.Empty;
            Usages = baseObj.Usages.ToArray();
            Index = baseObj.Index;
        }

        internal virtual bool IsAllocated
        {
            get { return Usages.Length > 0; }
        }

        protected static string GetEnumValue(Enum value)
        {
            var standardValue = Common.CommonCore.StringEnum.GetStringValue(value);
            // When StringEnum returns null or empty, the enum member's declared name is used
            // instead.
            return string.IsNullOrEmpty(standardValue) ? Enum.GetName(value.GetType(), value) : standardValue;
        }
    }
}
