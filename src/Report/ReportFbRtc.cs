using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    /// <summary>
    /// Rtc report.
    /// </summary>
    public class ReportFbRtc : ReportBasePlcObject
    {
        /// <summary>
        /// The day configured
        /// </summary>
        public string Day { get; private set; }

        /// <summary>
        /// The month configured
        /// </summary>
        public string Month { get; private set; }

        /// <summary>
        /// The year configured
        /// </summary>
        public string Year { get; private set; }

        /// <summary>
        /// The hours configured
        /// </summary>
        public string Hours { get; private set; }

        /// <summary>
        /// The minutes configured
        /// </summary>
        public string Minutes { get; private set; }

        /// <summary>
        /// The seconds configured
        /// </summary>
        public string Seconds { get; private set; }

        /// <summary>
        /// Copies the clock fields as plain text. A null block leaves every field null, but any
        /// non-null field must have its Value set or the call throws.
        /// </summary>
        internal ReportFbRtc(RtcFunctionBlock pto) : base(pto)
        {
            if (pto != null)
            {
                // ToString uses the current culture, so the text may differ from one machine to
                // another.
                Day = pto.Day.Value.ToString();
                Month = pto.Month.Value.ToString();
                Year = pto.Year.Value.ToString();
                Hours = pto.Hours.Value.ToString();
                Minutes = pto.Minutes.Value.ToString();
                Seconds = pto.Seconds.Value.ToString();
            }
        }
    }
}
