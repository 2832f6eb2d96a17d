using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    /// <summary>
    /// Report Data for user Function Pous
    /// </summary>
    public class ReportUserFunctionPousData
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
        /// Initializes a new instance of the <see cref="ReportUserFunctionPousData" /> class.
        /// </summary>
        /// <param name="userFunctionPous">The user function pous.</param>
        public ReportUserFunctionPousData(ObservableCollection<UserFunctionPou> userFunctionPous)
        {
            // Unlike the master task data, a null collection is not checked here, and the loop
            // would throw. An empty collection leaves PouList null, so IsEmpty is true.
            PouList = null;
            List<string[]> pouTemp = new List<string[]>();
            foreach (var pou in userFunctionPous)
            {
                // Only the first row carries the "POU list" label, and the rows after it have an
                // empty key, so all names appear under one label.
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
                // The empty keys of the rows after the first still get a colon from KeyValueData.
                listToReturn.AddRange(PouList.Select(item => new KeyValueData(item[0], item[1])));
            }

            return listToReturn;
        }

        #endregion Methods
    }
}
