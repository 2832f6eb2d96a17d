using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    /// <summary>
    /// Report data for two key/value pair. You must use it in case of each pair must be in the same column.
    /// </summary>
    public class DoubleKeyValueData : TableListData
    {
        #region Properties

        /// <summary>
        /// Gets the key1.
        /// </summary>
        /// <value>
        /// The key1.
        /// </value>
        public string Key1 { get; set; }

        /// <summary>
        /// Gets the value1.
        /// </summary>
        /// <value>
        /// The value1.
        /// </value>
        public string Value1{ get; set; }

        /// <summary>
        /// Gets the key2.
        /// </summary>
        /// <value>
        /// The key2.
        /// </value>
        public string Key2 { get; set; }

        /// <summary>
        /// Gets the value2.
        /// </summary>
        /// <value>
        /// The value2.
        /// </value>
        public string Value2 { get; set; }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DoubleKeyValueData"/> class.
        /// </summary>
        /// <param name="key1">The key1.</param>
        /// <param name="value1">The value1.</param>
        /// <param name="key2">The key2.</param>
        /// <param name="value2">The value2.</param>
        /// <param name="withColon">Automatically add colon or not</param>
        public DoubleKeyValueData(string key1, string value1, string key2, string value2, bool withColon = true)
        {
            // The colon is added to each key separately. Passing withColon false leaves both keys
            // exactly as given, for labels that must not end in a colon.
            Key1 = withColon ? key1.WithColon() : key1;
            Value1 = value1;
            Key2 = withColon ? key2.WithColon() : key2;
            Value2 = value2;
        }

        #endregion Constructor
    }
}
