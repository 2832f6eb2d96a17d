using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    /// <summary>
    /// Report data for an HSC.
    /// </summary>
    public class ReportHighSpeedCounterData : TableListData
    {
        #region Properties

        /// <summary>
        /// Gets or sets the hsc type.
        /// </summary>
        public HscTypeEnum HscType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the HSC is configured to be used in the application.
        /// It is a string to display directly 'Using' or 'Not using'.
        /// </summary>
        public string IsUsed { get; set; }

        /// <summary>
        /// Gets or sets the address.
        /// </summary>
        /// <value>The address.</value>
        public string Address { get; set; }

        /// <summary>
        /// Gets or sets the complete type.
        /// </summary>
        /// <value>The complete type.</value>
        public string CompleteType { get; set; }

        /// <summary>
        /// Gets or sets the HSC Type.
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Gets or sets the HSC Mode.
        /// </summary>
        public string Mode { get; set; }

        /// <summary>
        /// Gets or sets the HSC Dual Type.
        /// </summary>
        public string DualType { get; set; }

        /// <summary>
        /// Gets or sets the HSC double word.
        /// </summary>
        public string DoubleWord { get; set; }

        /// <summary>
        /// Gets or sets the HSC time window.
        /// </summary>
        public string TimeWindow { get; set; }

        /// <summary>
        /// Gets or sets the HSC frequency meter pulse input.
        /// </summary>
        public string FrequencyMeterPulseInput { get; set; }

        /// <summary>
        /// Gets or sets the thresholds.
        /// </summary>
        /// <value>
        /// The thresholds.
        /// </value>
        public HashSet<TableListData> Thresholds { get; set; }

        /// <summary>
        /// Gets or sets the inputs.
        /// </summary>
        /// <value>
        /// The inputs.
        /// </value>
        public HashSet<TableListData> Inputs { get; set; }

        /// <summary>
        /// Gets or sets the outputs.
        /// </summary>
        /// <value>
        /// The outputs.
        /// </value>
        public HashSet<TableListData> Outputs { get; set; }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportHighSpeedCounterData"/> class.
        /// </summary>
        public ReportHighSpeedCounterData()
        {
            // The three sets start empty and are never null after construction, so callers can add
            // rows without checking first.
            Thresholds = new HashSet<TableListData>();
            Inputs = new HashSet<TableListData>();
            Outputs = new HashSet<TableListData>();
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Gets the general properties.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<TableListData> GetGeneralProperties()
        {
            // Each counter type shows only the rows that apply to it, so the table length depends
            // on HscType. Every row's key gets a trailing colon from KeyValueData.
            switch (HscType)
            {
                // A simple counter has a mode and a double-word setting but no dual type or time
                // window.
                case HscTypeEnum.SimpleCounter:
                    return new[] { new KeyValueData(LocalizationResources.lblTypeOfHSC, Type), new KeyValueData(LocalizationResources.lblHscMode, Mode), new KeyValueData(LocalizationResources.lblDoubleWord, DoubleWord) };
                // A frequency meter has no mode. It shows the time window in place of the mode.
                case HscTypeEnum.FrequencyMeter:
                    return new[] { new KeyValueData(LocalizationResources.lblTypeOfHSC, Type), new KeyValueData(LocalizationResources.lblDoubleWord, DoubleWord), new KeyValueData(LocalizationResources.lblTimeWindow, TimeWindow) };
                // Any other counter type falls through here and shows mode and dual type, but no
                // time window. A new enum member lands here unless it gets a case of its own.
                default:
                    return new[] { new KeyValueData(LocalizationResources.lblTypeOfHSC, Type), new KeyValueData(LocalizationResources.lblHscMode, Mode), new KeyValueData(LocalizationResources.lblHscDualType, DualType), new KeyValueData(LocalizationResources.lblDoubleWord, DoubleWord) };
            }
        }

        #endregion Methods

        #region Nested type: HscInput

        /// <summary>
        /// Report data for HSC input.
        /// </summary>
        public class HscInput : TableListData
        {
            /// <summary>
            /// Gets or sets the name.
            /// </summary>
            public string Name { get; set; }

            /// <summary>
            /// Gets or sets the address.
            /// </summary>
            public string Address { get; set; }
        }

        #endregion Nested type: HscInput

        #region Nested type: HscOutput

        /// <summary>
        /// Report data for HSC output.
        /// </summary>
        public class HscOutput: TableListData
        {

            /// <summary>
            /// Gets or sets the name.
            /// </summary>
            public string Name { get; set; }

            /// <summary>
            /// Gets or sets the address.
            /// </summary>
            public string Address { get; set; }

            /// <summary>
            /// Gets or sets the less than S0.
            /// </summary>
            public string LessThanS0 { get; set; }

            /// <summary>
            /// Gets or sets the greater or equal than S0.
            /// </summary>
            public string GreaterOrEqualThanS0 { get; set; }

            /// <summary>
            /// Gets or sets the greater or equal than S1.
            /// </summary>
            public string GreaterOrEqualThanS1 { get; set; }
        }

        #endregion Nested type: HscOutput

        #region Nested type: HscThreshold

        /// <summary>
        /// Report data for an HSC threshold.
        /// </summary>
        public class HscThreshold : TableListData
        {
            /// <summary>
            /// Gets or sets the name.
            /// </summary>
            public string Name { get; set; }

            /// <summary>
            /// Gets or sets the value.
            /// </summary>
            public string Value { get; set; }

            /// <summary>
            /// Gets or sets the event.
            /// </summary>
            public string Event { get; set; }

            /// <summary>
            /// Gets or sets the trigger.
            /// </summary>
            public string Trigger { get; set; }

            /// <summary>
            /// Gets or sets the priority.
            /// </summary>
            public string Priority { get; set; }

            /// <summary>
            /// Gets or sets the subroutine.
            /// </summary>
            public string Subroutine { get; set; }
        }

        #endregion Nested type: HscThreshold
    }
}
