using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.LanguageModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.DataLogging
{
	/// <summary>
	/// DataLoggingErrorId
	/// </summary>
	public enum DataLoggingErrorId
	{
		/// <summary>
		/// No error
		/// </summary>
		[StringEnumValue("DataLoggingErrorIdNoError")]
		NoError=0,

		/// <summary>
		/// write error
		/// </summary>
		[StringEnumValue("DataLoggingErrorIdWriteError")]
		WriteError=2,

		/// <summary>
		/// Create backup error
		/// </summary>
		[StringEnumValue("DataLoggingErrorIdCreatBakError")]
		CreatBakError=3,

		/// <summary>
		/// Filling queue error
		/// </summary>
		[StringEnumValue("DataLoggingErrorIdQueueFullError")]
		QueueFullError=4,

		/// <summary>
		/// Extract memory card error
		/// </summary>
		[StringEnumValue("DataLoggingErrorIdExtractCardError")]
		ExtractCardError=10,

		/// <summary>
		/// No memory card is inserted
		/// </summary>
		[StringEnumValue("DataLoggingErrorIdNoCardError")]
		NoCardError=11,

		/// <summary>
		/// Memory card is write protected
		/// </summary>
		[StringEnumValue("DataLoggingErrorIdWriteProtectedError")]
		WriteProtectedError=12,

		/// <summary>
		/// Memory card is Full
		/// </summary>
		[StringEnumValue("DataLoggingErrorIdCardFullError")]
		CardFullError=13,

		/// <summary>
		/// File system error
		/// </summary>
		[StringEnumValue("DataLoggingErrorIdFileSystemError")]
		FileSystemError = 50,

		/// <summary>
		/// Open file error
		/// </summary>
		[StringEnumValue("DataLoggingErrorIdOpenFileError")]
		OpenFileError = 51,

		/// <summary>
		/// Internal error
		/// </summary>
		[StringEnumValue("DataLoggingErrorIdInternalError")]
		InternalError=99,
	}

	/// <summary>
	/// DataLoggingFileStatus
	/// </summary>
	public enum DataLoggingFileStatus
	{
		/// <summary>
		/// None
		/// </summary>
		[StringEnumValue("DataLoggingFileStatusNone")]
		None=0
	}

    /// <summary>
    /// Logging type enumeration.
    /// </summary>
    public enum DataLoggingType : ushort
    {
        /// <summary>
        /// Historical data.
        /// </summary>
        HistoricalData = 0x0001,

        /// <summary>
        /// Event log.
        /// </summary>
        EventLog = 0x0002
    }
}
