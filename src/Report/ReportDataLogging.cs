/*
 * Builds the report view of a data-logging block. The constructor turns the block's add-date flag,
 * maximum file size and type into display strings, and wraps each of its records in a
 * ReportDataLoggingRecord. Each record looks up its address in the PLC object list reached through
 * the service locator, so that it can show a symbol and a comment. ToValues returns three
 * key-value rows, and ToArray returns the record rows for a single table.
 */
using System.Collections.Generic;
using System.Linq;
using CommonServiceLocator;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources.Helpers;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.DataLogging;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    /// <summary>
    /// Datalogging Report.
    /// </summary>
    public class ReportDataLogging : ReportBasePlcObject
    {
        /// <summary>
        /// The Records
        /// </summary>
        public HashSet<ReportDataLoggingRecord> Records { get; private set; }

        /// <summary>
        /// The Add Date
        /// </summary>
        public string AddDateTime { get; private set; }

        /// <summary>
        /// The Max file size
        /// </summary>
        public string MaxFileSize { get; private set; }

        /// <summary>
        /// Datalogging Type
        /// </summary>
        public string DataLoggingType { get; private set; }

        internal ReportDataLogging(DataLoggingBlock dataLogging) : base(dataLogging)
        {
            // The set is created before the null check, so Records is never null; with a null
            // block it stays empty and the three strings stay null.
            Records = new HashSet<ReportDataLoggingRecord>();
            if (dataLogging != null)
            {
                // The boolean flag becomes the localized Yes or No text rather than True or False.
                AddDateTime = dataLogging.AddDateTime ? LocalizationResources.Yes : LocalizationResources.No;
                MaxFileSize = dataLogging.MaxFileSize.ToString();
                DataLoggingType = EnumLocalizationHelper.GetEnumMemberLocalization(dataLogging.DataLoggingType);
                // HashSet enumeration order is not defined, so the record rows may not keep the
                // block's record order.
                foreach (var r in dataLogging.Records)
                {
                    Records.Add(new ReportDataLoggingRecord(r));
                }
            }
        }

        /// <summary>
        /// TableListdata for key-value columns.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<TableListData> ToValues()
        {
            // The first two labels come from LocalizationResources, while the third is the fixed
            // text "DataLoggingType".
            return new[]
            {
                new KeyValueData(LocalizationResources.lblAddDate, AddDateTime),
                new KeyValueData(LocalizationResources.lblMaxFileSize, MaxFileSize),
                new KeyValueData("DataLoggingType", DataLoggingType)
            };
        }

        /// <summary>
        /// TableListdata for Record monotable.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<TableListData> ToArray()
        {
            // Takes a snapshot of the set at call time; the array order follows the set's
            // enumeration order.
            return Records.ToArray();
        }
    }

    /// <summary>
    /// Datalogging Record Report.
    /// </summary>
    public class ReportDataLoggingRecord : TableListData
    {
        /// <summary>
        /// The address
        /// </summary>
        public string Address { get; private set; }

        /// <summary>
        /// The index
        /// </summary>
        public string Index { get; private set; }

        /// <summary>
        /// The symbol
        /// </summary>
        public string Symbol { get; private set; }

        /// <summary>
        /// The comment
        /// </summary>
        public string Comment { get; private set; }


        /// <summary>
        /// The record passed in is dereferenced directly, so it must not be null.
        /// </summary>
        public ReportDataLoggingRecord(DataLoggingRecord dataLoggingRecord)
        {
            Index = dataLoggingRecord.Index.ToString();
            Address = dataLoggingRecord.Value;
            // Needs ServiceLocator.Current to be configured with an ISoMachineBasicContext, or
            // this line fails.
            var po = ServiceLocator.Current.GetInstance<ISoMachineBasicContext>().PlcObjects.GetPlcObject(Address, false, true);
            // When no PLC object matches the address, Symbol and Comment stay null and only Index
            // and Address are shown.
            if (po != null)
            {
                Symbol = po.Symbol;
                Comment = po.Comment;
            }
        }
    }
}
