using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    /// <summary>
    /// Report data for key/value pair.
    /// </summary>
    public class KeyValueData :TableListData
    {
        #region Properties

        /// <summary>
        /// Gets the key.
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// Gets the value.
        /// </summary>
        public string Value { get; set; }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="KeyValueData"/> class.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        public KeyValueData(string key, string value)
        {
            // The key is stored with a colon appended, so callers pass the bare label. A key that
            // already ends in a colon may end up with two, depending on WithColon.
            Key = key.WithColon();
            Value = value;
        }

        #endregion Constructor
    }
}
