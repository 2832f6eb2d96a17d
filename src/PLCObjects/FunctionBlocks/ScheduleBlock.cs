/*
 * Models a schedule function block of a PLC program. It keeps two separate sets of state: a
 * configuration (an enabled flag, an output bit name, start and end dates, and one flag per
 * weekday) and nullable runtime values that monitoring reads from or writes to the controller.
 * Configuration moves between instances through Load, RestoreFromMetadatas, LoadConfiguration and
 * Clone. The runtime values are found through attributes that MonitorableValueHelper resolves by
 * property name. The block builds its addressable names by prefixing its Address to a fixed list
 * of extension suffixes.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;
    using JaldeMex.Automation.SoMachineBasic.Entities.Program;
    using JaldeMex.Automation.SoMachineBasic.LanguageModel;

    /// <summary>
    /// Marked Serializable, so its fields go through serialization unless excluded, and that
    /// includes the runtime monitoring fields declared further down.
    /// </summary>
    [Serializable]
    public class ScheduleBlock : BasePlcObject, IMonitorableFunctionBlock, IAllocatedManually, IOtherFunctionBlock, ICopyableFunctionBlock, IConfigurableObject
    {
        #region Fields

        /// <summary>
        /// Configuration state, edited through the public properties below; LoadConfiguration and
        /// Clone copy every one of these fields.
        /// </summary>
        private bool _configured;
        private string _outputBit;
        private bool _monday;
        private bool _tuesday;
        private bool _wednesday;
        private bool _thursday;
        private bool _friday;
        private bool _saturday;
        private bool _sunday;
        /// <summary>
        /// Start and end begin at the same fixed timestamp, so a fresh block has a zero-length date
        /// range until it is configured.
        /// </summary>
        private DateTime _startDate = new DateTime(2012, 1, 1, 0, 0, 0);
        private DateTime _endDate = new DateTime(2012, 1, 1, 0, 0, 0);

        #endregion

        #region Public Properties
        
        /// <summary>
        /// Read-only alias of Configured; it has no field of its own, which is why the Configured
        /// setter also raises a change for this name.
        /// </summary>
        public bool IsConfigured
        {
            get { return Configured; }
        }

        [DefaultValue(false)]
        public bool Configured
        {
            get
            {
                return this._configured;
            }

            set
            {
                // The value is stored without comparing it to the old one, so assigning the same
                // value still raises both notifications.
                this._configured = value;
                this.RaisePropertyChanged("Configured");
                this.RaisePropertyChanged("IsConfigured");
            }
        }

        /// <summary>
        /// The field starts as null even though the declared default is an empty string;
        /// IsConfigurationByDefault treats null and empty as the same.
        /// </summary>
        [DefaultValue("")]
        public string OutputBit
        {
            get
            {
                return this._outputBit;
            }

            set
            {
                this._outputBit = value;
                this.RaisePropertyChanged("OutputBit");
            }
        }

        public DateTime StartDate
        {
            get
            {
                return this._startDate;
            }

            set
            {
                this._startDate = value;
                this.RaisePropertyChanged("StartDate");
            }
        }

        public DateTime EndDate
        {
            get
            {
                return this._endDate;
            }

            set
            {
                this._endDate = value;
                this.RaisePropertyChanged("EndDate");
            }
        }

        /// <summary>
        /// The seven weekday flags are independent, so any combination is allowed, including none
        /// at all; none set is one of the conditions for the default configuration.
        /// </summary>
        [DefaultValue(false)]
        public bool Monday
        {
            get
            {
                return this._monday;
            }

            set
            {
                this._monday = value;
                this.RaisePropertyChanged("Monday");
            }
        }

        [DefaultValue(false)]
        public bool Tuesday
        {
            get
            {
                return this._tuesday;
            }

            set
            {
                this._tuesday = value;
                this.RaisePropertyChanged("Tuesday");
            }
        }

        [DefaultValue(false)]
        public bool Wednesday
        {
            get
            {
                return this._wednesday;
            }

            set
            {
                this._wednesday = value;
                this.RaisePropertyChanged("Wednesday");
            }
        }

        [DefaultValue(false)]
        public bool Thursday
        {
            get
            {
                return this._thursday;
            }

            set
            {
                this._thursday = value;
                this.RaisePropertyChanged("Thursday");
            }
        }

        [DefaultValue(false)]
        public bool Friday
        {
            get
            {
                return this._friday;
            }

            set
            {
                this._friday = value;
                this.RaisePropertyChanged("Friday");
            }
        }

        [DefaultValue(false)]
        public bool Saturday
        {
            get
            {
                return this._saturday;
            }

            set
            {
                this._saturday = value;
                this.RaisePropertyChanged("Saturday");
            }
        }

        [DefaultValue(false)]
        public bool Sunday
        {
            get
            {
                return this._sunday;
            }

            set
            {
                this._sunday = value;
                this.RaisePropertyChanged("Sunday");
            }
        }

        #endregion

        #region Dirty

        /// <summary>
        /// The block owns no child entities, so each deep dirty/clean operation forwards to the
        /// block's own flag.
        /// </summary>
        public override void SetDeepClean()
        {
            this.SetClean();
        }

        public override bool IsDeepDirty()
        {
            return Dirty;
        }

        public override bool IsLocalDeepDirty()
        {
            return LocalDirty;
        }

        public override void SetLocalDeepClean()
        {
            this.SetLocalClean();
        }

        #endregion

        #region Load From

        /// <summary>
        /// Goes through SpecificLoad, the same path RestoreFromMetadatas uses, so both kinds of
        /// load copy exactly the same data.
        /// </summary>
        public override void Load(BaseEntity source)
        {
            this.SpecificLoad(source);
        }

        private void SpecificLoad(BaseEntity source)
        {
            // The type check makes the call do nothing for any other source type: neither the base
            // properties nor the configuration are loaded, and no error is raised.
            var scheduleBlock = source as ScheduleBlock;
            if (scheduleBlock != null)
            {
                // Base properties are loaded first, then the schedule configuration; the runtime
                // monitoring values are not copied.
                base.Load(scheduleBlock);
                this.LoadConfiguration(scheduleBlock);
            }
        }
        
        /// <summary>
        /// Metadata only has an effect when the object passed in is itself a ScheduleBlock, because
        /// it goes through the same type-checked path.
        /// </summary>
        public override void RestoreFromMetadatas(BasePlcObject metadatas)
        {
            this.SpecificLoad(metadatas);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Returns true only when the block is not configured, OutputBit is null or empty and no
        /// weekday flag is set. For example, setting Friday alone is enough to make it false.
        /// </summary>
        public override bool IsConfigurationByDefault()
        {
            return this.Configured.Equals(false)
                   && string.IsNullOrEmpty(this.OutputBit)
                   && this.Monday.Equals(false) && this.Tuesday.Equals(false) && this.Wednesday.Equals(false)
                   && this.Thursday.Equals(false) && this.Friday.Equals(false) && this.Saturday.Equals(false)
                   && this.Sunday.Equals(false) && this.StartDate.Equals(_startDate) && this.EndDate.Equals(_endDate);
        }

        /// <summary>
        /// Always false, so this block never counts as default at this level, whatever its
        /// settings.
        /// </summary>
        public override bool IsConfigurationByDefaultLevel1()
        {
            return false;
        }

        /// <summary>
        /// The copy takes the base identity (Address, Comment, Index, Symbol) and every
        /// configuration field. The runtime monitoring values are not copied, so in the clone they
        /// start as null.
        /// </summary>
        public override object Clone()
        {
            // The object initializer goes through the public setters, so each assignment raises a
            // property-changed notification on the new instance; the SetClean call afterwards
            // leaves the copy clean whatever those setters recorded.
            var newBlock = new ScheduleBlock
            {
                // base properties
                Address = this.Address,
                Comment = this.Comment,
                Index = this.Index,
                Symbol = this.Symbol,
                Configured = this._configured,
                OutputBit = this._outputBit,
                StartDate = this._startDate,
                EndDate = this._endDate,
                Monday = this._monday,
                Tuesday = this._tuesday,
                Wednesday = this._wednesday,
                Thursday = this._thursday,
                Friday = this._friday,
                Saturday = this._saturday,
                Sunday = this._sunday
            }; 
            
            // clean clone
            newBlock.SetClean();
            
            // The copy is returned as object, so callers must cast it back to ScheduleBlock.
            return newBlock;
        }
        #endregion

        #region Monitoring

        /// <summary>
        /// Each constant matches the name of the property it belongs to; the same string is used in
        /// that property's monitoring attributes and in its change notification, so renaming a
        /// property means changing its constant too.
        /// </summary>
        private const string StartDayPropertyName = "StartDay";
        private const string StartMonthPropertyName = "StartMonth";
        private const string StartHoursPropertyName = "StartHour";
        private const string StartMinutesPropertyName = "StartMin";
        private const string EndDayPropertyName = "EndDay";
        private const string EndMonthPropertyName = "EndMonth";
        private const string EndTimePropertyName = "EndTime";
        private const string EndHoursPropertyName = "EndHour";
        private const string EndMinutesPropertyName = "EndMin";
        private const string DaysOfWeekPropertyName = "DaysOfWeek";

        /// <summary>
        /// Every runtime field carries two attributes: read-only when monitored from the program
        /// view and read-write from the watchlist. Both use the same property name and the
        /// extension suffix that also appears in ScheduleBlockExtensions. The public property
        /// repeats the same pair.
        /// </summary>
        [MonitorableField(MonitoredItem.Program, AccessRight.Read, StartDayPropertyName, "STARTDAY", TypeClass.UINT)]
        [MonitorableField(MonitoredItem.Watchlist, AccessRight.ReadWrite, StartDayPropertyName, "STARTDAY", TypeClass.UINT)]
        private ushort? _startDay;

        [MonitorableValue(MonitoredItem.Watchlist, AccessRight.ReadWrite, StartDayPropertyName, "STARTDAY", TypeClass.UINT)]
        [MonitorableValue(MonitoredItem.Program, AccessRight.Read, StartDayPropertyName, "STARTDAY", TypeClass.UINT)]
        public ushort? StartDay
        {
            get { return this._startDay; }
            // Unlike the configuration setters, this one compares before assigning, so writing an
            // unchanged value raises nothing. A move between null and a number counts as a change,
            // because lifted != treats null and 5 as different.
            set
            {
                if (this._startDay != value)
                {
                    this._startDay = value;
                    this.RaisePropertyChanged(StartDayPropertyName, false);
                }
            }
        }

        [MonitorableField(MonitoredItem.Watchlist, AccessRight.ReadWrite, StartMonthPropertyName, "STARTMONTH", TypeClass.UINT)]
        [MonitorableField(MonitoredItem.Program, AccessRight.Read, StartMonthPropertyName, "STARTMONTH", TypeClass.UINT)]
        private ushort? _startMonth;

        [MonitorableValue(MonitoredItem.Watchlist, AccessRight.ReadWrite, StartMonthPropertyName, "STARTMONTH", TypeClass.UINT)]
        [MonitorableValue(MonitoredItem.Program, AccessRight.Read, StartMonthPropertyName, "STARTMONTH", TypeClass.UINT)]
        public ushort? StartMonth
        {
            get { return this._startMonth; }
            set
            {
                if (this._startMonth != value)
                {
                    this._startMonth = value;
                    this.RaisePropertyChanged(StartMonthPropertyName, false);
                }
            }
        }

        /// <summary>
        /// The constant name says Hours but its value is StartHour, which matches the property
        /// below and the name the monitoring attributes use.
        /// </summary>
        [MonitorableField(MonitoredItem.Watchlist, AccessRight.ReadWrite, StartHoursPropertyName, "STARTHOUR", TypeClass.UINT)]
        [MonitorableField(MonitoredItem.Program, AccessRight.Read, StartHoursPropertyName, "STARTHOUR", TypeClass.UINT)]
        private ushort? _startHour;

        [MonitorableValue(MonitoredItem.Watchlist, AccessRight.ReadWrite, StartHoursPropertyName, "STARTHOUR", TypeClass.UINT)]
        [MonitorableValue(MonitoredItem.Program, AccessRight.Read, StartHoursPropertyName, "STARTHOUR", TypeClass.UINT)]
        public ushort? StartHour
        {
            get { return this._startHour; }
            set
            {
                if (this._startHour != value)
                {
                    this._startHour = value;
                    this.RaisePropertyChanged(StartHoursPropertyName, false);
                }
            }
        }

        [MonitorableField(MonitoredItem.Watchlist, AccessRight.ReadWrite, StartMinutesPropertyName, "STARTMIN", TypeClass.UINT)]
        [MonitorableField(MonitoredItem.Program, AccessRight.Read, StartMinutesPropertyName, "STARTMIN", TypeClass.UINT)]
        private ushort? _startMin;

        [MonitorableValue(MonitoredItem.Watchlist, AccessRight.ReadWrite, StartMinutesPropertyName, "STARTMIN", TypeClass.UINT)]
        [MonitorableValue(MonitoredItem.Program, AccessRight.Read, StartMinutesPropertyName, "STARTMIN", TypeClass.UINT)]
        public ushort? StartMin
        {
            get { return this._startMin; }
            set
            {
                if (this._startMin != value)
                {
                    this._startMin = value;
                    this.RaisePropertyChanged(StartMinutesPropertyName, false);
                }
            }
        }
        
        /// <summary>
        /// The end fields follow the same pattern as the start fields: day, month, hour and minute
        /// as separate UINT values, each null until a value has been assigned.
        /// </summary>
        [MonitorableField(MonitoredItem.Watchlist, AccessRight.ReadWrite, EndDayPropertyName, "ENDDAY", TypeClass.UINT)]
        [MonitorableField(MonitoredItem.Program, AccessRight.Read, EndDayPropertyName, "ENDDAY", TypeClass.UINT)]
        private ushort? _endDay;

        [MonitorableValue(MonitoredItem.Watchlist, AccessRight.ReadWrite, EndDayPropertyName, "ENDDAY", TypeClass.UINT)]
        [MonitorableValue(MonitoredItem.Program, AccessRight.Read, EndDayPropertyName, "ENDDAY", TypeClass.UINT)]
        public ushort? EndDay
        {
            get { return this._endDay; }
            set
            {
                if (this._endDay != value)
                {
                    this._endDay = value;
                    this.RaisePropertyChanged(EndDayPropertyName, false);
                }
            }
        }

        [MonitorableField(MonitoredItem.Watchlist, AccessRight.ReadWrite, EndMonthPropertyName, "ENDMONTH", TypeClass.UINT)]
        [MonitorableField(MonitoredItem.Program, AccessRight.Read, EndMonthPropertyName, "ENDMONTH", TypeClass.UINT)]
        private ushort? _endMonth;

        [MonitorableValue(MonitoredItem.Watchlist, AccessRight.ReadWrite, EndMonthPropertyName, "ENDMONTH", TypeClass.UINT)]
        [MonitorableValue(MonitoredItem.Program, AccessRight.Read, EndMonthPropertyName, "ENDMONTH", TypeClass.UINT)]
        public ushort? EndMonth
        {
            get { return this._endMonth; }
            set
            {
                // Same compare-then-notify rule as the other runtime setters, so repeated polling
                // with an unchanged month raises no notification.
                if (this._endMonth != value) 
                {
                    this._endMonth = value;
                    this.RaisePropertyChanged(EndMonthPropertyName, false);
                }
            }
        }

        [MonitorableField(MonitoredItem.Watchlist, AccessRight.ReadWrite, EndHoursPropertyName, "ENDHOUR", TypeClass.UINT)]
        [MonitorableField(MonitoredItem.Program, AccessRight.Read, EndHoursPropertyName, "ENDHOUR", TypeClass.UINT)]
        private ushort? _endHour;

        [MonitorableValue(MonitoredItem.Watchlist, AccessRight.ReadWrite, EndHoursPropertyName, "ENDHOUR", TypeClass.UINT)]
        [MonitorableValue(MonitoredItem.Program, AccessRight.Read, EndHoursPropertyName, "ENDHOUR", TypeClass.UINT)]
        public ushort? EndHour
        {
            get { return this._endHour; }
            set
            {
                if (this._endHour != value)
                {
                    this._endHour = value;
                    this.RaisePropertyChanged(EndHoursPropertyName, false);
                }
            }
        }

        [MonitorableField(MonitoredItem.Watchlist, AccessRight.ReadWrite, EndMinutesPropertyName, "ENDMIN", TypeClass.UINT)]
        [MonitorableField(MonitoredItem.Program, AccessRight.Read, EndMinutesPropertyName, "ENDMIN", TypeClass.UINT)]
        private ushort? _endMin;

        [MonitorableValue(MonitoredItem.Watchlist, AccessRight.ReadWrite, EndMinutesPropertyName, "ENDMIN", TypeClass.UINT)]
        [MonitorableValue(MonitoredItem.Program, AccessRight.Read, EndMinutesPropertyName, "ENDMIN", TypeClass.UINT)]
        public ushort? EndMin
        {
            get { return this._endMin; }
            set
            {
                if (this._endMin != value)
                {
                    this._endMin = value;
                    this.RaisePropertyChanged(EndMinutesPropertyName, false);
                }
            }
        }
        
        /// <summary>
        /// The days of the week travel as one UINT under the DOW suffix, apart from the seven bool
        /// configuration flags; no code in this class converts between the two forms.
        /// </summary>
        [MonitorableField(MonitoredItem.Watchlist, AccessRight.ReadWrite, DaysOfWeekPropertyName, "DOW", TypeClass.UINT)]
        [MonitorableField(MonitoredItem.Program, AccessRight.Read, DaysOfWeekPropertyName, "DOW", TypeClass.UINT)]
        private ushort? _daysOfWeek;

        [MonitorableValue(MonitoredItem.Watchlist, AccessRight.ReadWrite, DaysOfWeekPropertyName, "DOW", TypeClass.UINT)]
        [MonitorableValue(MonitoredItem.Program, AccessRight.Read, DaysOfWeekPropertyName, "DOW", TypeClass.UINT)]
        public ushort? DaysOfWeek
        {
            get { return this._daysOfWeek; }
            set
            {
                if (this._daysOfWeek != value)
                {
                    this._daysOfWeek = value;
                    this.RaisePropertyChanged(DaysOfWeekPropertyName, false);
                }
            }
        }

        /// <summary>
        /// Clearing is left to MonitorableValueHelper, which works through the attributes above;
        /// the optional argument is passed on unchanged, and null is its default.
        /// </summary>
        public void ResetRuntimeValues(string param = null)
        {
            MonitorableValueHelper.ResetMonitorableValues(this, param);
        }

        /// <summary>
        /// The helper finds the attributed member by propertyName and returns its value as text;
        /// functionBlockExtension is filled through the out parameter by the helper.
        /// </summary>
        public string GetRuntimeValue(string propertyName, out string functionBlockExtension)
        {
            return MonitorableValueHelper.GetMonitorableValue(this, propertyName, out functionBlockExtension);
        }

        #endregion

        #region Configuration

        /// <summary>
        /// Copies only the configuration fields. Address, Symbol and the other base properties, as
        /// well as the runtime values, stay untouched; an argument of any other type leaves this
        /// block as it was.
        /// </summary>
        public void LoadConfiguration(BasePlcObject functionBlock)
        {
            var scheduleBlock = functionBlock as ScheduleBlock;
            if (scheduleBlock != null)
            {
                // Every assignment goes through a setter, so loading raises one notification per
                // property, two for Configured, even when a value has not changed.
                this.Configured = scheduleBlock.Configured;
                this.OutputBit = scheduleBlock.OutputBit;
                this.StartDate = scheduleBlock.StartDate;
                this.EndDate = scheduleBlock.EndDate;
                this.Monday = scheduleBlock.Monday;
                this.Tuesday = scheduleBlock.Tuesday;
                this.Wednesday = scheduleBlock.Wednesday;
                this.Thursday = scheduleBlock.Thursday;
                this.Friday = scheduleBlock.Friday;
                this.Saturday = scheduleBlock.Saturday;
                this.Sunday = scheduleBlock.Sunday;
            }
        }
        #endregion
        #region Function block types

        /// <summary>
        /// Gets the type of the function block.
        /// </summary>
        /// <value>
        /// The type of the function block.
        /// </value>
        public ProgramElementTypes FunctionBlockType
        {
            get
            {
                // A fixed value; every ScheduleBlock reports the same element type whatever its
                // configuration.
                return ProgramElementTypes.ScheduleBlock;
            }
        }

        /// <summary>
        /// Both lists are empty, so the input and output name properties below always produce empty
        /// lists.
        /// </summary>
        public static readonly List<String> ScheduleBlockInputs = new List<string> { };
        public static readonly List<String> ScheduleBlockOutputs = new List<string> { };
        /// <summary>
        /// The nine suffixes are the same extension strings used in the monitoring attributes, in
        /// the same start-then-end order with DOW last.
        /// </summary>
        private static readonly List<String> ScheduleBlockExtensions = new List<String> {"STARTDAY", 
                                                                                         "STARTMONTH",
                                                                                         "STARTHOUR",
                                                                                         "STARTMIN",
                                                                                         "ENDDAY",
                                                                                         "ENDMONTH",
                                                                                         "ENDHOUR",
                                                                                         "ENDMIN",
                                                                                         "DOW"};
        /// <summary>
        /// Gets the inputs.
        /// </summary>
        /// <value>
        /// The inputs.
        /// </value>
        public IEnumerable<string> GetFunctionBlockInputs
        {
            get
            {
                // Builds a new list on each access; with no inputs declared, the result is always
                // empty.
                return ScheduleBlockInputs.Select(input => String.Format(CultureInfo.InvariantCulture, "{0}.{1}", Address, input).ToUpperInvariant()).ToList();
            }
        }

        /// <summary>
        /// Gets the outputs.
        /// </summary>
        /// <value>
        /// The outputs.
        /// </value>
        public IEnumerable<string> GetFunctionBlockOutputs
        {
            get
            {
                // Same formatting as the inputs; the outputs list is empty too, so the result is
                // always empty.
                return ScheduleBlockOutputs.Select(output => String.Format(CultureInfo.InvariantCulture, "{0}.{1}", Address, output).ToUpperInvariant()).ToList();
            }
        }

        /// <summary>
        /// Gets the extensions.
        /// </summary>
        /// <value>
        /// The extensions.
        /// </value>
        public IEnumerable<string> GetFunctionBlockExtensions
        {
            get
            {
                // Each suffix gets the block Address as a prefix and the whole string is
                // uppercased. For example, Address "sch2" gives nine names from "SCH2.STARTDAY" to
                // "SCH2.DOW". A null Address formats as empty, giving ".STARTDAY".
                return ScheduleBlockExtensions.Select(parameter => String.Format(CultureInfo.InvariantCulture, "{0}.{1}", Address, parameter).ToUpperInvariant()).ToList();
            }
        }

        public IEnumerable<string> GetFunctionBlockReadableOutputs
        {
            // Forwards to the output names, so the readable outputs are also an empty list.
            get { return this.GetFunctionBlockOutputs; }
        }

        #endregion
    }
}
