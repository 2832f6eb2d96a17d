namespace JaldeMex.Automation.SoMachineBasic.Entities.Metadatas
{
    /// <summary>
    /// Class Buscoupler Module Extension Metadata
    /// </summary>
    public class BuscouplerModuleExtensionMetadata
    {

        #region Nested type(s)
        /// <summary>
        /// Represents type of entry
        /// </summary>
        public enum EntryType
        {
            /// <summary>
            /// Digital input
            /// </summary>
            DigitalInput = 0,
            /// <summary>
            /// Digital output
            /// </summary>
            DigitalOutput = 1,
            /// <summary>
            /// Analog input
            /// </summary>
            AnalogInput = 2,
            /// <summary>
            /// Analog output
            /// </summary>
            AnalogOutput = 3,
            /// <summary>
            /// Analog input status
            /// </summary>
            AnalogInputStatus = 4,
            /// <summary>
            /// Analog output status
            /// </summary>
            AnalogOutputStatus = 5
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the entry.
        /// </summary>
        /// <value>
        /// The entry.
        /// </value>
        public BuscouplerModuleExtensionMetadata.EntryType Entry { get; set; }

        /// <summary>
        /// Gets or sets the address buscoupler.
        /// </summary>
        /// <value>
        /// The address buscoupler.
        /// </value>
        public short AddressBC { get; set; }

        /// <summary>
        /// Gets or sets the address device.
        /// </summary>
        /// <value>
        /// The address device.
        /// </value>
        public short AddressDevice { get; set; }

        /// <summary>
        /// Gets or sets the address module extension.
        /// </summary>
        /// <value>
        /// The address module extension.
        /// </value>
        public short AddressModuleExtension { get; set; }

        /// <summary>
        /// Gets or sets the address field.
        /// </summary>
        /// <value>
        /// The address field.
        /// </value>
        public short AddressField { get; set; }

        /// <summary>
        /// Gets or sets the symbol.
        /// </summary>
        /// <value>
        /// The symbol.
        /// </value>
        public string Symbol { get; set; }

        /// <summary>
        /// Gets or sets the comment.
        /// </summary>
        /// <value>
        /// The comment.
        /// </value>
        public string Comment { get; set; }
        #endregion
    }
}
