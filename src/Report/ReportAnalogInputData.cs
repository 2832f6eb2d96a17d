using System;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources.Helpers;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    /// <summary>
    /// Report data for analog input.
    /// </summary>
    public class ReportAnalogInputData: TableListData
    {
        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether the analog input is configured to be used in the application.
        /// It is a string to display directly 'Using' or 'Not using'.
        /// </summary>
        public string IsUsed { get; private set; }

        /// <summary>
        /// Gets the address.
        /// </summary>
        /// <value>The address.</value>
        public string Address { get; private set; }

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>The type.</value>
        public string Type { get; private set; }

        /// <summary>
        /// Gets the scope.
        /// </summary>
        /// <value>The scope.</value>
        public string Scope { get; private set; }

        /// <summary>
        /// Gets the range.
        /// </summary>
        /// <value>The range.</value>
        public string Range { get; private set; }

        /// <summary>
        /// Gets the inputFilter.
        /// </summary>
        /// <value>The InputFilter.</value>
        public string Filter { get; private set; }

        /// <summary>
        /// Gets the samplingPeriodValue.
        /// </summary>
        /// <value>The Sampling.</value>
        public string Sampling { get; private set; }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportAnalogInputData"/> class.
        /// </summary>
        /// <param name="input">The input.</param>
        public ReportAnalogInputData(AnalogIO input)
        {
            // Unlike the "Using" text described above, a used input is shown as "X" and an unused
            // one as an empty string.
            IsUsed = input.Used ? "X" : string.Empty;
            Address = input.Address;
            Type = EnumLocalizationHelper.GetDynamiqueEnumMemberLocalization(input.Type);
            Scope = EnumLocalizationHelper.GetDynamiqueEnumMemberLocalization(input.Scope);
            // This is shown as "minimum-maximum", for example 0 and 10 give "0-10". A negative
            // minimum gives a second dash, for example "-10-10".
            Range = String.Format("{0}-{1}", input.Minimum, input.Maximum);
            // Unlike Type, Scope and Sampling, the filter is shown with its raw ToString and is
            // not localized.
            Filter = input.InputFilter.ToString();
            Sampling = EnumLocalizationHelper.GetDynamiqueEnumMemberLocalization(input.Sampling);
        }

        #endregion Constructor
    }
}
