/*
 * Report view of an SMS send/receive block, built directly on ReportBasePlcObject rather than the
 * communication base, so it copies link and timeout itself. Scalar settings become strings;
 * message, command and phone texts are kept as raw arrays and exposed as ValueData rows with blank
 * entries dropped.
 */
using System;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    public class ReportComSendRecvSms : ReportBasePlcObject
    {
        public string TableIndex { get; private set; }
        public string ValueA { get; private set; }
        public string ValueB { get; private set; }
        public string MaskPhone { get; private set; }
        public string Timeout { get; private set; }
        public string Link { get; private set; }
        /// <summary>
        /// Rebuilt on each read; e.g. contents {"A", "", null, "B"} yield two rows, A and B.
        /// </summary>
        public ValueData[] Messages { get { return _messages.Where(elt => !String.IsNullOrEmpty(elt)).Select(it => new ValueData{Value = it}).ToArray(); } }
        public ValueData[] Commands { get { return _commands.Where(elt => !String.IsNullOrEmpty(elt)).Select(it => new ValueData { Value = it }).ToArray(); } }
        public ValueData[] Phones { get { return _phones.Where(elt => !String.IsNullOrEmpty(elt)).Select(it => new ValueData{Value = it}).ToArray(); } }

        /// <summary>
        /// When the block is null these arrays stay empty, so Messages, Commands and Phones
        /// read as empty lists.
        /// </summary>
        private readonly string[] _messages = new string[0];
        private readonly string[] _phones = new string[0];
        private readonly string[] _commands = new string[0];

        internal ReportComSendRecvSms(SendRecvSMS com)
            : base(com)
        {
            if (com != null)
            {
                TableIndex = com.TableIndex.Value.ToString();
                ValueA = com.ValueA.Value.ToString();
                ValueB = com.ValueB.Value.ToString();
                MaskPhone = com.MaskPhone.Value.ToString();
                // Link goes through SearchInResources to get localized text, while the other
                // values use plain ToString.
                Link = com.Link.Value.SearchInResources();
                Timeout = com.Timeout.Value.ToString();
                // These replace the empty defaults; any entry's Content may be null or empty, and
                // the getters filter those out.
                _messages = com.Messages.Select(it => it.Content).ToArray();
                _commands = com.Commands.Select(it => it.Content).ToArray();
                _phones = com.PhoneNumbers.Select(it => it.Content).ToArray();
            }
        }
    }
}
