/*
 * Report view of a send/receive message block: it turns the send quantity, send buffer, receive
 * buffer size and receive buffer into strings and adds them to the shared link, device and timeout
 * fields.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    public class ReportComSendRecvMsgBasic : ReportComFunctionBlockBase
    {
        public string QuantityToSend { get; private set; }
        public string BufferToSend { get; private set; }
        public string SizeRecvBuffer { get; private set; }
        public string BufferToRecv { get; private set; }

        internal ReportComSendRecvMsgBasic(SendRecvMsgBasic com)
            : base(com)
        {
            // A null block leaves all four strings null.
            if (com != null)
            {
                QuantityToSend = com.QuantityToSend.Value.ToString();
                BufferToSend = com.BufferToSend.Value.ToString();
                SizeRecvBuffer = com.SizeRecvBuffer.Value.ToString();
                BufferToRecv = com.BufferToRecv.Value.ToString();
            } 
        }
    }
}
