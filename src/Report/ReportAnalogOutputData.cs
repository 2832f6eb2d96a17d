namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    using System.Globalization;
    using PLCObjects.IOObjects;
    using Common.CommonResources.Helpers;

    /// <summary>
    /// Specialization of the TableListData type used to report analog output data.
    /// </summary>
    public class ReportAnalogOutputData : TableListData
    {
        /// <summary>
        /// Gets a value indicating whether the object is used or not.
        /// </summary>
        public string IsUsed { get; private set; }

        /// <summary>
        /// Gets the associated address.
        /// </summary>
        public string Address { get; private set; }
        
        /// <summary>
        /// Gets the analog output object type.
        /// </summary>
        public string Type { get; private set; }
        
        /// <summary>
        /// Gets the analog output object scope.
        /// </summary>
        public string Scope { get; private set; }
        
        /// <summary>
        /// Gets the analog output object range.
        /// </summary>
        public string Range { get; private set; }

        /// <summary>
        /// Gets the analog output object's fall back value.
        /// </summary>
        public string FallbackValue { get; private set; }

        /// <summary>
        /// Gets the analog output object units.
        /// </summary>
        public string Units { get; private set; }

        public ReportAnalogOutputData(AnalogIO input)
        {
            // An "X" marks a used output; unused outputs get an empty cell, not a negative word.
            this.IsUsed = (input.Used) ? "X" : string.Empty;
            this.Address = input.Address;
            this.Type = EnumLocalizationHelper.GetDynamiqueEnumMemberLocalization(input.Type);
            this.Scope = EnumLocalizationHelper.GetDynamiqueEnumMemberLocalization(input.Scope);
            // Minimum and maximum are joined by a hyphen and formatted with the current culture.
            // For example, 0 and 10 give "0-10", and -10 and 10 give "-10-10".
            this.Range = string.Format("{0}-{1}", input.Minimum, input.Maximum);
            // The invariant culture keeps the fallback value's format the same whatever the
            // display language is.
            this.FallbackValue = input.FallbackValue.ToString(CultureInfo.InvariantCulture);
            this.Units = input.Units;
        }
    }
}
