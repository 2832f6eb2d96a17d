/*
 * Turns an application's software configuration into report sections, each holding label/value
 * rows for a task or a group of POUs. Each section constructor flattens its POU collection into
 * two-column string rows and stores null instead of an empty array when nothing qualifies. In
 * every row only the first one carries the localized POU-list label. IsEmpty and ToValues both
 * test for that null, and ToValues wraps each row in a KeyValueData for the report table.
 * ReportApplicationStructureData builds all the sections from one SoftwareConfiguration when it is
 * constructed.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Common.CommonResources;

    using Program.Pou;

    /// <summary>
    /// Type used to report period task data.
    /// </summary>
    public class ReportPeriodicTaskData
    {
        /// <summary>
        /// Rows of two strings, label then POU name; null when no periodic POU matched the fast
        /// task.
        /// </summary>
        protected string[][] PouList { get; set; }
        private string Period { get; set; }

        /// <summary>
        /// Only periodic POUs whose Name equals the fast task's FastTaskSubroutine are kept, so
        /// several POUs with that name each give a row and no match leaves the list null.
        /// </summary>
        public ReportPeriodicTaskData(FastTaskConfiguration fastTask, System.Collections.ObjectModel.ObservableCollection<PeriodicPou> periodicPous)
        {
            // No culture is passed here, so the period text follows the current culture's
            // formatting.
            this.Period = fastTask.Period.ToString();
            this.PouList = null;
            List<string[]> pouList = new List<string[]>();

            foreach (var periodicPou in periodicPous)
            {
                Subroutine pou = null;
                if (periodicPou.Name == fastTask.FastTaskSubroutine)
                {
                    pou = periodicPou;
                }

                if (pou != null)
                {
                    // The label goes only on the first row: with matches A and B the rows are
                    // [PouList label, A] and [empty, B], so the label appears once above a column
                    // of names.
                    pouList.Add(new[] { pouList.Count == 0 ? LocalizationResources.PouList : string.Empty, pou.Name });
                }
            }

            // Left null rather than set to an empty array, because IsEmpty and ToValues test for
            // null.
            if (pouList.Count > 0)
            {
                this.PouList = pouList.ToArray();
            }
        }

        public bool IsEmpty
        {
            // Counts as empty only when both the period text and the POU rows are missing.
            get { return string.IsNullOrEmpty(this.Period) && this.PouList == null; }
        }

        public IEnumerable<TableListData> ToValues()
        {
            List<TableListData> result = new List<TableListData>();
            if (!string.IsNullOrEmpty(this.Period))
            {
                // The unit is appended to the period, so a period of 10 becomes "10 " followed by
                // the localized milliseconds text.
                result.Add(new KeyValueData(LocalizationResources.Period, string.Format("{0} {1}", this.Period, LocalizationResources.UnitMilliseconds)));
            }

            if (this.PouList != null)
            {
                result.AddRange(this.PouList.Select(item => new KeyValueData(item[0], item[1])));
            }

            return result;
        }
    }
    /// <summary>
    /// Type used to report event data.
    /// </summary>
    public class ReportEventsData
    {
        /// <summary>
        /// Same row layout as the periodic task, but every event POU is listed, in collection
        /// order; null when there are none.
        /// </summary>
        private string[][] PouList { get; set; }

        public ReportEventsData(System.Collections.ObjectModel.ObservableCollection<EventPou> eventPous)
        {
            this.PouList = null;
            List<string[]> pouList = new List<string[]>();

            foreach (EventPou pou in eventPous)
            {
                pouList.Add(new[] { pouList.Count == 0 ? LocalizationResources.PouList : string.Empty, pou.Name });
            }

            if (pouList.Count > 0)
            {
                this.PouList = pouList.ToArray();
            }
        }

        public bool IsEmpty
        {
            // There is no period here, so emptiness depends only on the POU rows.
            get { return this.PouList == null; }
        }

        public IEnumerable<TableListData> ToValues()
        {
            List<TableListData> result = new List<TableListData>();
            if (this.PouList != null)
            {
                result.AddRange(this.PouList.Select(item => new KeyValueData(item[0], item[1])));
            }

            return result;
        }
    }
    /// <summary>
    /// Type used to report free pou data.
    /// </summary>
    public class ReportFreePousData
    {
        /// <summary>
        /// Every free POU gives a row, with the label on the first row only; null when the
        /// collection is empty.
        /// </summary>
        private string[][] PouList { get; set; }

        public ReportFreePousData(System.Collections.ObjectModel.ObservableCollection<FreePou> freePous)
        {
            this.PouList = null;
            List<string[]> pouList = new List<string[]>();

            foreach (FreePou pou in freePous)
            {
                pouList.Add(new[] { pouList.Count == 0 ? LocalizationResources.PouList : string.Empty, pou.Name });
            }

            if (pouList.Count > 0)
            {
                this.PouList = pouList.ToArray();
            }
        }

        public bool IsEmpty
        {
            get { return this.PouList == null; }
        }

        /// <summary>
        /// Returns an empty list, not null, when there are no rows.
        /// </summary>
        public IEnumerable<TableListData> ToValues()
        {
            List<TableListData> result = new List<TableListData>();
            if (this.PouList != null)
            {
                result.AddRange(this.PouList.Select(item => new KeyValueData(item[0], item[1])));
            }

            return result;
        }
    }

    /// <summary>
    /// Type used to report application structure data.
    /// </summary>
    public class ReportApplicationStructureData
    {
        public ReportMasterTaskData MasterTask { get; private set; }
        public ReportPeriodicTaskData PeriodicTask { get; private set; }
        public ReportEventsData Events { get; private set; }
        public ReportFreePousData FreePous { get; private set; }
        public ReportUserFunctionPousData UserFunctionPous { get; private set; }
        public ReportUserFunctionBlockPousData UserFunctionBlockPous { get; private set; }

        /// <summary>
        /// Each section reads only its own task and POU collection from the configuration, and all
        /// six are built at once.
        /// </summary>
        public ReportApplicationStructureData(SoftwareConfiguration softwareConfiguration)
        {
            this.MasterTask = new ReportMasterTaskData(softwareConfiguration.MastTask, softwareConfiguration.MastPous);
            this.PeriodicTask = new ReportPeriodicTaskData(softwareConfiguration.FastTask, softwareConfiguration.PeriodicPous);
            this.Events = new ReportEventsData(softwareConfiguration.EventPous);
            this.FreePous = new ReportFreePousData(softwareConfiguration.FreePous);
            this.UserFunctionPous = new ReportUserFunctionPousData(softwareConfiguration.UserFunctionPous);
            this.UserFunctionBlockPous = new ReportUserFunctionBlockPousData(softwareConfiguration.UserFunctionBlockPous);
        }
    }
}
