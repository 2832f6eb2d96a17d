using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    /// <summary>
    /// Report data for user function blocks
    /// </summary>
    public class ReportUserFunctionBlockPousData
    {
        #region Properties

        private string[][] PouList { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is empty.
        /// </summary>
        public bool IsEmpty { get { return PouList == null; } }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportUserFunctionBlockPousData" /> class.
        /// </summary>
        /// <param name="userFunctionPous">The user function pous.</param>
        public ReportUserFunctionBlockPousData(ObservableCollection<UserFunctionBlockPou> userFunctionPous)
        {
            // A null collection is not checked here, and the loop throws. An empty one leaves
            // PouList null, so IsEmpty is true.
            PouList = null;
            List<string[]> pouTemp = new List<string[]>();
            foreach (var pou in userFunctionPous)
            {
                // Only the first row carries the "POU list" label. The rows after it have an empty
                // key, so the block names are listed under one heading.
                pouTemp.Add(new[] { pouTemp.Count == 0 ? LocalizationResources.PouList : string.Empty, pou.Name });
            }

            if (pouTemp.Count == 0)
            {
                return;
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
            var listToReturn = new List<TableListData>();

            if (PouList != null)
            {
                // Each row becomes a key/value line. The empty keys on continuation rows still
                // pass through WithColon.
                listToReturn.AddRange(PouList.Select(item => new KeyValueData(item[0], item[1])));
            }

            return listToReturn;
        }

        #endregion Methods
    }
}
