/*
 * Holds the text names of communication function-block parameters as public string constants,
 * giving callers one shared spelling for each name instead of repeated literals.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com.Constants
{	
	public static class ParameterNames
	{
		/// <summary>
		/// As const fields these values are copied into compiled callers, so a changed value
		/// reaches another assembly only when that assembly is rebuilt.
		/// </summary>
		public const string Link = "Link";
		/// <summary>
		/// Its value is the short "Id", while PropertyNames.RemoteDeviceId is "RemoteDeviceId"; no
		/// other entry differs in text between the two classes.
		/// </summary>
		public const string RemoteDeviceId = "Id";
		public const string Timeout = "Timeout";
		public const string CommunicationError = "CommError";
		public const string OperationError = "OperError";
		public const string ObjType = "ObjType";
		public const string IndexData = "IndexData";
		public const string Quantity = "Quantity";
		public const string FirstObj = "FirstObj";
		public const string QuantityReceived = "QuantityRecv";
		public const string BufferToRecv = "BufferToRecv";
		public const string SizeRecvBuffer = "SizeRecvBuffer";
		public const string BufferToSend = "BufferToSend";
		public const string QuantityToSend = "QuantityToSend";
		public const string ReadQuantity = "ReadQuantity";
		public const string WriteQuantity = "WriteQuantity";
		public const string FirstReadObj = "FirstReadObj";
        public const string FirstWriteObj = "FirstWriteObj";
        public const string IndexDataIn = "IndexDataIn";
        public const string IndexDataOut = "IndexDataOut";
        public const string TableIndex = "TableIndex";
        public const string ValueA = "ValueA";
        public const string ValueB = "ValueB";
        public const string MaskPhone = "MaskPhone";
    }
}
