/*
 * Holds the text names of communication function-block properties as public string constants;
 * every value equals the ParameterNames entry for the same concept except RemoteDeviceId.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com.Constants
{	
	public static class PropertyNames
	{
		public const string Link = "Link";
		/// <summary>
		/// Unlike the parameter-side value "Id", the property name carries the full words.
		/// </summary>
		public const string RemoteDeviceId = "RemoteDeviceId";
		public const string Timeout = "Timeout";
		public const string CommunicationError = "CommError";
		public const string OperationError = "OperError";
		/// <summary>
		/// Some member names spell words out, such as ObjectType, FirstObject and BufferToReceive,
		/// while their values keep short forms like "ObjType", so any text comparison sees only the
		/// short form.
		/// </summary>
		public const string ObjectType = "ObjType";
		public const string IndexData = "IndexData";
		public const string Quantity = "Quantity";
		public const string FirstObject = "FirstObj";
		public const string QuantityReceived = "QuantityRecv";
		public const string BufferToReceive = "BufferToRecv";
		public const string SizeReceiveBuffer = "SizeRecvBuffer";
		public const string BufferToSend = "BufferToSend";
		public const string QuantityToSend = "QuantityToSend";
		public const string ReadQuantity = "ReadQuantity";
		public const string WriteQuantity = "WriteQuantity";
		public const string FirstReadObject = "FirstReadObj";
        public const string FirstWriteObject = "FirstWriteObj";
        public const string IndexDataIn = "IndexDataIn";
        public const string IndexDataOut = "IndexDataOut";
        public const string TableIndex = "TableIndex";
        public const string ValueA = "ValueA";
        public const string ValueB = "ValueB";
        public const string MaskPhone = "MaskPhone";
    }
}
