/*
 * Builds the master task section of a report from the task's scan configuration and its list of
 * program organization units. The constructor stores the period and scan mode, then turns each POU
 * into a two-column row through PouDisplayedName, which joins PouPrefix and PouSuffix. ToValues
 * then turns that stored state into KeyValueData rows. The scan mode row comes first, the period
 * row appears only in periodic mode, and the POU rows follow in collection order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    /// <summary>
    /// Report data for master task
    /// </summary>
    public class ReportMasterTaskData
    {
        #region Properties

        /// <summary>
        /// Each entry is a two-element row holding the label column and then the POU's displayed
        /// name. It stays null when no POUs were given.
        /// </summary>
        private string[][] PouList { get; set; }

        private bool ScanMode { get; set; }

        private string Period { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is empty.
        /// </summary>
        public bool IsEmpty { get { return PouList == null && (ScanMode && string.IsNullOrEmpty(Period)); } }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportMasterTaskData" /> class.
        /// </summary>
        /// <param name="masterTaskConfig">The master task configuration.</param>
        /// <param name="pous">The pous configured for the application.</param>
        public ReportMasterTaskData(MastTaskConfiguration masterTaskConfig, ObservableCollection<ProgramOrganizationUnits> pous)
        {
            // Period and scan mode are stored before the empty check, so they still reach the
            // report when there are no POUs.
            Period = masterTaskConfig.PeriodScan.ToString();
            ScanMode = masterTaskConfig.UsePeriodScanMode;
            PouList = null;
            if (pous == null || pous.Count <= 0)
            {
                return;
            }

            List<string[]> pouTemp = new List<string[]>();
            foreach (var pou in pous)
            {
                // Only the first row carries the list label and later rows get an empty key. Three
                // POUs A, B and C give [label, A], ["", B] and ["", C], so the label shows once.
                pouTemp.Add(pouTemp.Count == 0 ? new[] { LocalizationResources.PouList, PouDisplayedName(pou) } : new[] { string.Empty, PouDisplayedName(pou) });
            }

            PouList = pouTemp.ToArray();
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Converts to tableListData.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<TableListData> ToValues()
        {
            var values = new List<KeyValueData>
            {
                new KeyValueData(LocalizationResources.ScanMode, ScanMode ? LocalizationResources.Periodic : LocalizationResources.FreeWheeling)
            };

            // The period row is added only in periodic mode; in free-wheeling mode only the scan
            // mode row is written.
            if (ScanMode)
            {
                values.Add(new KeyValueData(LocalizationResources.Period, string.Format("{0} {1}", Period, LocalizationResources.UnitMilliseconds)));
            }

            if (PouList != null)
            {
                foreach (var pouSet in PouList)
                {
                    values.Add(new KeyValueData(pouSet[0], pouSet[1]));
                }
            }

            return values.ToArray();
        }

        private string PouDisplayedName(ProgramOrganizationUnits programOrganizationUnits)
        {
            return string.Format(CultureInfo.CurrentUICulture, LocalizationResources.DisplayedNameTemplate, PouPrefix(programOrganizationUnits), programOrganizationUnits.Name, PouSuffix(programOrganizationUnits));
        }

        private string PouPrefix(ProgramOrganizationUnits programOrganizationUnits)
        {
            // Subroutines get no index prefix. string.Format writes a null argument as empty text,
            // so the displayed-name template still formats.
            if (programOrganizationUnits is Subroutine)
            {
                return null;
            }

            // Picks the index template according to whether the POU has a name.
            return string.IsNullOrEmpty(programOrganizationUnits.Name) ? string.Format(CultureInfo.CurrentUICulture, LocalizationResources.PouIndexWithoutNameTemplate, programOrganizationUnits.PouIndex) : string.Format(CultureInfo.CurrentUICulture, LocalizationResources.PouIndexTemplate, programOrganizationUnits.PouIndex);
        }

        private string PouSuffix(ProgramOrganizationUnits programOrganizationUnits)
        {
            var subroutine = programOrganizationUnits as Subroutine;
            if (subroutine == null)
            {
                // Only subroutines get a suffix, so a displayed name carries the index prefix or
                // the subroutine number, never both.
                return null;
            }

            // The number is formatted with the invariant culture and wrapped in parentheses, while
            // the prefix follows the current UI culture.
            return string.Format(CultureInfo.InvariantCulture, LocalizationResources.SrNumberTemplate, subroutine.Number).InsideParenthesis();
        }

        #endregion Methods
    }
}
