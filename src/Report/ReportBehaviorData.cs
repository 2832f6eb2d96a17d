/*
 * Collects the functional level and CPU behavior settings as localized strings and turns them into
 * label/value rows for the report. The constructor reads every value once, and ToValues pairs each
 * stored string with its localized label.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    using Common.CommonCore.ManagementLevel;
    using Common.CommonResources;
    using Common.CommonResources.Helpers;

    using PLCObjects.PlcBehavior;

    using Program;

    /// <summary>
    /// Type used to report CPU behavior data.
    /// </summary>
    public class ReportBehaviorData
    {
        private string FunctionalLevel { get; set; }
        private string Startup { get; set; }
        private string Watchdog { get; set; }
        private string Fallback { get; set; }
        private string StringEndChar { get; set; }

        public ReportBehaviorData(ManagementLevel managementLevel, CpuBehaviorConfiguration cpuBehavior)
        {
            this.FunctionalLevel = EnumLocalizationHelper.GetEnumMemberLocalization(managementLevel);
            this.Startup = EnumLocalizationHelper.GetEnumMemberLocalization(cpuBehavior.StartingMode);
            // Formatted with the invariant culture so the number doesn't vary with the machine's
            // locale; the unit is only added in ToValues.
            this.Watchdog = cpuBehavior.WatchdogPeriod.ToString(CultureInfo.InvariantCulture);
            // Shows either the maintain label or the fallback label depending on
            // MaintainOnFallback; the raw flag itself is not reported.
            this.Fallback = (cpuBehavior.MaintainOnFallback) ? LocalizationResources.MaintainValue : LocalizationResources.FallbackValue;
            this.StringEndChar = EnumLocalizationHelper.GetEnumMemberLocalization(cpuBehavior.StringEndChar);
        }

        public bool IsEmpty
        {
            // True only if every one of the five strings is null or empty.
            get { return string.IsNullOrEmpty(this.FunctionalLevel) && string.IsNullOrEmpty(this.Startup) && string.IsNullOrEmpty(this.Watchdog) && string.IsNullOrEmpty(this.Fallback) && string.IsNullOrEmpty(this.StringEndChar); }
        }

        /// <summary>
        /// Always returns the same five rows in this fixed order, whether or not IsEmpty is true; a
        /// watchdog of 250 becomes "250 " followed by the localized milliseconds text.
        /// </summary>
        public IEnumerable<TableListData> ToValues()
        {
            return new KeyValueData[]
            {
                new KeyValueData(LocalizationResources.FunctionnalLevel, this.FunctionalLevel),
                new KeyValueData(LocalizationResources.StartingMode, this.Startup),
                new KeyValueData(LocalizationResources.Watchdog, string.Format("{0} {1}", this.Watchdog, LocalizationResources.UnitMilliseconds)),
                new KeyValueData(LocalizationResources.FallbackHeader, this.Fallback),
                new KeyValueData(LocalizationResources.StringEndChar, this.StringEndChar)
            };
        }
    }
}
