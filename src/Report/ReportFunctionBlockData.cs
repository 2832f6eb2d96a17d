/*
 * Builds report rows for PLC function blocks. Timer, counter, register and schedule rows extend
 * the shared PLC object row with block-specific columns copied from the source block at
 * construction. Message, shift-bit and step-counter rows use only the shared columns. A drum row
 * wraps one ReportFbBits row per drum bit, each showing the bit name, its output symbol and up to
 * eight step cells as "1" or "0"; its IsEmpty and ToValues let a caller skip or expand the drum.
 * The schedule row shows day flags as "X" columns and its output and time range as key-value rows.
 */
#region Using Directives

using System.Linq;
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources.Helpers;
using System.Globalization;

#endregion

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    internal class ReportFbTimer : ReportBasePlcObject
    {
        public string Type { get; private set; }

        public string Base { get; private set; }

        public string IsRetentive { get; private set; }

        public string IsDynamicPreset { get; private set; }

        public string Preset { get; private set; }

        /// <summary>
        /// A null timer still reaches the base constructor, which leaves the shared columns at
        /// their defaults; the timer columns then stay null too.
        /// </summary>
        public ReportFbTimer(TimerTM timer) : base(timer)
        {
            if(timer != null)
            {
                // Enum members are shown through the localization helper rather than by their raw
                // names.
                Type = EnumLocalizationHelper.GetEnumMemberLocalization(timer.Type);
                Base = EnumLocalizationHelper.GetEnumMemberLocalization(timer.Base);
                IsRetentive = timer.IsRetentive.ToXValue();
                IsDynamicPreset = timer.IsDynamicPreset.ToXValue();
                // Invariant culture keeps the preset independent of the machine's number format.
                Preset = timer.Preset.ToString(CultureInfo.InvariantCulture);
            }
        }
    }

    internal class ReportFbCounter : ReportBasePlcObject
    {
        public string Preset { get; private set; }

        public ReportFbCounter(Counter counter) : base(counter)
        {
            // Without a counter, Preset stays null.
            if (counter != null)
                Preset = counter.Preset.ToString();
        }
    }

    internal class ReportFbMsg : ReportBasePlcObject
    {
        /// <summary>
        /// Adds no columns: a message block row shows only the shared address, symbol, comment and
        /// usage columns.
        /// </summary>
        public ReportFbMsg(MessageBlock msg) : base(msg)
        {
        }
    }

    internal class ReportFbRegister : ReportBasePlcObject
    {
        public string Type { get; private set; }

        public ReportFbRegister(Register register) : base(register)
        {
            if(register != null)
            {
                // The register type is shown as its localized enum name; it stays null when there
                // is no register.
                Type = EnumLocalizationHelper.GetEnumMemberLocalization(register.Type);
            }
        }
    }

    /// <summary>
    /// An object having, in particular, a collection of the bits of this drum register
    /// </summary>
    public class ReportFbDrumRegister : ReportBasePlcObject
    {

        /// <summary>
        /// Get the Steps number of the drum.
        /// </summary>
        public ushort StepsNumber { get; private set; }

        /// <summary>
        /// A collection of the bits of this drum register
        /// </summary>
        public HashSet<ReportFbBits> Bits { get; private set; }

        /// <summary>
        /// Returns true if all of the bits are empty, it means that the bits are no used at all.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                // All is true for an empty set, so a drum without bits counts as empty, and a
                // single nonempty bit makes the whole drum nonempty.
                return Bits.All(elt => elt.IsEmpty);
            }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public ReportFbDrumRegister(Drum drum) : base(drum)
        {
            if (drum != null)
            {
                StepsNumber = drum.StepsNumber;

                // ReportFbBits does not override equality, so each new row is a distinct set entry
                // and none is dropped.
                Bits = new HashSet<ReportFbBits>();
                if (drum.Bits != null)
                {
                    foreach (var deviceBit in drum.Bits)
                    {
                        Bits.Add(new ReportFbBits(deviceBit));
                    }
                }
            }
        }

        /// <summary>
        /// Convert the drum register to a collection of Report Data objects
        /// </summary>
        public IEnumerable<TableListData> ToValues()
        {
            // Copies the bit rows into an array so callers get them as plain report rows.
            return Bits.ToArray();
        }
    }

    /// <summary>
    /// An object having the index of the bit consumed, an Outputs bit and the Steps of this bit.
    /// </summary>
    public class ReportFbBits : TableListData
    {
        private readonly uint _bit;
        private readonly string[] _steps;

        internal ReportFbBits(BitForDrum bit)
        {
            if (bit != null)
            {
                _bit = bit.Index;
                Outputs = bit.Outputs;
                // One cell per source step, in order: "1" when the step is used, "0" otherwise.
                _steps = bit.Steps.Select(s => s.Used ? "1" : "0").ToArray();
            }
        }

        private string StepValue(int index)
        {
            // Returns blank for a step the drum does not have; with three steps, for example,
            // index 5 meets 3 < 6 and gives an empty cell.
            if (_steps.Length < index + 1)
            {
                return string.Empty;
            }
            return _steps[index];
        }

        /// <summary>
        /// Name of the Bit
        /// </summary>
        public string Bit
        {
            // Index 4 gives "Bit4".
            get { return string.Format("Bit{0}", _bit); }
        }

        /// <summary>
        /// Output symbol.
        /// </summary>
        public string Outputs { get; private set; }

        /// <summary>
        /// Step 0 value
        /// </summary>
        public string Step0
        {
            // Only eight step columns exist, so steps past index 7 never reach the report.
            get { return StepValue(0); }
        }

        /// <summary>
        /// Step 1 value
        /// </summary>
        public string Step1
        {
            get { return StepValue(1); }
        }

        /// <summary>
        /// Step 2 value
        /// </summary>
        public string Step2
        {
            get { return StepValue(2); }
        }

        /// <summary>
        /// Step 3 value
        /// </summary>
        public string Step3
        {
            get { return StepValue(3); }
        }

        /// <summary>
        /// Step 4 value
        /// </summary>
        public string Step4
        {
            get { return StepValue(4); }
        }

        /// <summary>
        /// Step 5 value
        /// </summary>
        public string Step5
        {
            get { return StepValue(5); }
        }

        /// <summary>
        /// Step 6 value
        /// </summary>
        public string Step6
        {
            get { return StepValue(6); }
        }

        /// <summary>
        /// Step 7 value
        /// </summary>
        public string Step7
        {
            get { return StepValue(7); }
        }

        /// <summary>
        /// True if this bit is empty (no steps, no outputs symbols)
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                // Empty means no step is "1" and there is no output symbol; a bit whose steps are
                // all "0" but which has an output symbol is not empty.
                return _steps.All(step => step == "0") && string.IsNullOrEmpty(Outputs);
            }
        }
    }

    /// <summary>
    /// Shift-bit register rows carry only the shared columns.
    /// </summary>
    internal class ReportFbShiftBitRegister : ReportBasePlcObject
    {
        public ReportFbShiftBitRegister(ShiftBitRegister shift) : base(shift)
        {
        }
    }

    internal class ReportFbStepCounter : ReportBasePlcObject
    {
        public ReportFbStepCounter(StepCounter counter)
            :
                base(counter)
        {
        }
    }

    public class ReportFbScheduleBlock : ReportBasePlcObject
    {
        /// <summary>
        /// Values are copied once at construction, so later changes to the source block do not
        /// reach this row.
        /// </summary>
        private readonly bool _configured;
        private readonly string _output;
        private readonly string _startTime;
        private readonly string _endTime;
        private readonly bool _monday;
        private readonly bool _tuesday;
        private readonly bool _wednesday;
        private readonly bool _thursday;
        private readonly bool _friday;
        private readonly bool _saturday;
        private readonly bool _sunday;

        /// <summary>
        /// Text form for the report cell; Configured gives the same flag as a bool for callers that
        /// filter rows.
        /// </summary>
        public string ConfiguredStr
        {
            get { return _configured.ToXValue(); }
        }

        public bool Configured
        { 
            get { return _configured; } 
        }

        public ReportFbScheduleBlock(ScheduleBlock scheduleBlock) : base(scheduleBlock)
        {
            // Day, full month name and 24-hour time; the month name follows the current culture,
            // e.g. "05 March 14:07" under English.
            const string dateFormat = "dd MMMM HH:mm";

            _configured = scheduleBlock.Configured;
            _output = scheduleBlock.OutputBit;
            _startTime = scheduleBlock.StartDate.ToString(dateFormat);
            _endTime = scheduleBlock.EndDate.ToString(dateFormat);
            _monday = scheduleBlock.Monday;
            _tuesday = scheduleBlock.Tuesday;
            _wednesday = scheduleBlock.Wednesday;
            _thursday = scheduleBlock.Thursday;
            _friday = scheduleBlock.Friday;
            _saturday = scheduleBlock.Saturday;
            _sunday = scheduleBlock.Sunday;
        }

        /// <summary>
        /// Returns output bit, start time and end time as three labelled key-value rows, in that
        /// order; the day flags stay as separate columns.
        /// </summary>
        public IEnumerable<TableListData> ToValues()
        {
            return new TableListData[] 
            {
                new KeyValueData(
                    JaldeMex.Automation.SoMachineBasic.Common.CommonResources.LocalizationResources.headerOutputBit,
                    _output),
                new KeyValueData(
                    JaldeMex.Automation.SoMachineBasic.Common.CommonResources.LocalizationResources.headerStartTime,
                    _startTime),
                new KeyValueData(
                    JaldeMex.Automation.SoMachineBasic.Common.CommonResources.LocalizationResources.headerEndTime,
                    _endTime)
            };
        }

        public string Monday
        {
            get { return _monday.ToXValue(); }
        }

        public string Tuesday
        {
            get { return _tuesday.ToXValue(); }
        }

        public string Wednesday
        {
            get { return _wednesday.ToXValue(); }
        }

        public string Thursday
        {
            get { return _thursday.ToXValue(); }
        }

        public string Friday
        {
            get { return _friday.ToXValue(); }
        }

        public string Saturday
        {
            get { return _saturday.ToXValue(); }
        }

        public string Sunday
        {
            get { return _sunday.ToXValue(); }
        }
    }
}
