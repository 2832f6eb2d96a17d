/*
 * Report rows for memory words, double words and floats, and for constant words, double words and
 * floats. Each overrides IsAllocated so that an object with an empty usage list is still reported
 * when its equation flag is set. Constants also count when their value is nonzero, and constant
 * rows expose that value as text.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    internal class ReportMemoryWordData : ReportBasePlcObject
    {
        public ReportMemoryWordData(MemoryWord word) : base(word)
        {
        }

        /// <summary>
        /// Allocated when at least one usage is listed or the equation flag is set.
        /// </summary>
        internal override bool IsAllocated
        {
            get { return base.IsAllocated || _eqused; }
        }
    }

    internal class ReportMemoryDoubleWordData : ReportBasePlcObject
    {
        public ReportMemoryDoubleWordData(MemoryDoubleWord doubleWord) : base(doubleWord)
        {
        }

        internal override bool IsAllocated
        {
            get { return base.IsAllocated || _eqused; }
        }
    }

    public class ReportMemoryFloatData : ReportBasePlcObject
    {
        public ReportMemoryFloatData(MemoryFloat f) : base(f)
        {
        }

        internal override bool IsAllocated
        {
            get { return base.IsAllocated || _eqused; }
        }
    }

    internal class ReportConstantWordData : ReportBasePlcObject
    {
        private readonly short _value;

        public string Value
        {
            get { return _value.ToString(); }
        }

        public ReportConstantWordData(ConstantWord word) : base(word)
        {
            _value = word.Value;
        }

        internal override bool IsAllocated
        {
            // For example, value 5 with no usages and no equation flag gives true, while value 0
            // under the same conditions gives false.
            get { return _eqused || base.IsAllocated || _value != 0; }
        }
    }

    internal class ReportConstantDoubleWordData : ReportBasePlcObject
    {
        private readonly int _value;

        public string Value
        {
            get { return _value.ToString(); }
        }

        public ReportConstantDoubleWordData(ConstantDoubleWord doubleWord)
            : base(doubleWord)
        {
            _value = doubleWord.Value;
        }

        internal override bool IsAllocated
        {
            get { return _eqused || base.IsAllocated || _value != 0; }
        }
    }

    internal class ReportConstantFloatData : ReportBasePlcObject
    {
        private readonly float _value;

        public string Value
        {
            // Invariant culture makes the decimal separator a dot.
            get { return _value.ToString(System.Globalization.CultureInfo.InvariantCulture); }
        }

        public ReportConstantFloatData(ConstantFloat f) : base(f)
        {
            _value = f.Value;
        }

        internal override bool IsAllocated
        {
            // Negative zero compares equal to 0.0F, so it does not count as allocated.
            get { return _eqused || base.IsAllocated || _value != 0.0F; }
        }
    }
}
