/*
 * Describes the send/receive message block and works out which %MW words its two buffers occupy.
 * The constructor sets its type, address and program-element identifiers. BuildParameters does not
 * call the base implementation. It creates Link, RemoteDeviceId, Timeout, CommError and OperError
 * here, alongside the five buffer parameters. UpdateMemoryObjectsUsage scans the send buffer first
 * and the receive buffer second, halving each quantity to get a word count. Each existing word
 * gets the block's Address added to its usage once, with a record tied to the parameter pair that
 * placed it. The records end up in UsedMemoryObjects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com.Validation;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.LanguageModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com
{
    #region SendRecvMsgBasic

    /// <summary>
    /// Standard function block to drive the RS-232 or RS-485 serial line of the Controller in mode Modbus Master.
    /// </summary>
    [Serializable]
    [XmlRoot("SendRecvMsgBasic")]
    public class SendRecvMsgBasic : ComFunctionBlockBase
    {
        #region private constants

        /// <summary>
        /// The constructor copies these three constants into FbTypeId, AddressId and
        /// ProgramElementType.
        /// </summary>
        private const string TypeId = "SendRecvMsg";
        private const string AddressIdentifier = "SEND_RECV_MSG";
        private const ProgramElementTypes ProgramElement = ProgramElementTypes.SendRecvMsgBasic;

        #endregion

        #region Private members

        /// <summary>
        /// Backing fields for the five buffer parameters. BuildParameters fills them, and
        /// UpdateMemoryObjectsUsage reads the Value of all except QuantityRecv.
        /// </summary>
        private FbParameterElementBase<int> _quantityToSend;

        private FbParameterElementBase<int> _bufferToSend;

        private FbParameterElementBase<int> _sizeRecvBuffer;

        private FbParameterElementBase<int> _bufferToRecv;

        private FbParameterElementBase<int> _quantityRecv;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SendRecvMsgBasic" /> class.
        /// </summary>
        public SendRecvMsgBasic()
        {
            FbTypeId = TypeId;
            AddressId = AddressIdentifier;
            ProgramElementType = ProgramElement;
        }

        #endregion

        #region public Properties

        /// <summary>
        /// Quantity of word of data to send.
        /// </summary>
        public FbParameterElementBase<int> QuantityToSend
        {
            get
            {
                return _quantityToSend;
            }
            set
            {
                _quantityToSend = value;
            }
        }

        /// <summary>
        /// Index of the first Buffer variable to send.
        /// </summary>
        public FbParameterElementBase<int> BufferToSend
        {
            get
            {
                return _bufferToSend;
            }
            set
            {
                _bufferToSend = value;
            }
        }

        /// <summary>
        /// Maximum Size of the Recv Buffer variable.
        /// </summary>
        public FbParameterElementBase<int> SizeRecvBuffer
        {
            get
            {
                return _sizeRecvBuffer;
            }
            set
            {
                _sizeRecvBuffer = value;
            }
        }

        /// <summary>
        /// Index of the first Buffer variable to receive.
        /// </summary>
        public FbParameterElementBase<int> BufferToRecv
        {
            get
            {
                return _bufferToRecv;
            }
            set
            {
                _bufferToRecv = value;
            }
        }

        /// <summary>
        /// Quantity of word of data received.
        /// </summary>
        public FbParameterElementBase<int> QuantityRecv
        {
            get
            {
                return _quantityRecv;
            }
            set
            {
                _quantityRecv = value;
            }
        }

        #endregion

        #region PrivateMethods

        /// <summary>
        /// Create each parameters 
        /// </summary>
        protected override void BuildParameters()
        {
            // Link is an Enumeration-kind parameter over FBComLinkParameterEnums and is checked by
            // IsValidLink.
            FunctionBlockParameterAttribute<FBComLinkParameterEnums> linkParamAttribute = new FunctionBlockParameterAttribute<FBComLinkParameterEnums>(
                FbParameterElementType.Enumeration, TypeClass.TINT, "", "", "",
                AccessRight.ReadWrite, AccessRight.ReadWrite, true,
                FBComLinkParameterEnums.SerialLine1, default(FBComLinkParameterEnums), default(FBComLinkParameterEnums),
                false, ComFbParameterValidation.IsValidLink);
            Link = ParameterFactory.Create("Link", linkParamAttribute);

            // RemoteDeviceId is created as a None-kind parameter with AccessRight.None for both
            // access arguments, false where the others pass true, and no validation method.
            FunctionBlockParameterAttribute<int> remoteDeviceIdParamAttribute = new FunctionBlockParameterAttribute<int>(
                FbParameterElementType.None, TypeClass.TINT, "Id", "", "",
                AccessRight.None, AccessRight.None, false,
                0, 0, 0,
                false, null);
            RemoteDeviceId = ParameterFactory.Create("RemoteDeviceId", remoteDeviceIdParamAttribute);

            // Timeout is a Range-kind parameter with read-write access and no validation method.
            FunctionBlockParameterAttribute<int> timeoutParamAttribute = new FunctionBlockParameterAttribute<int>(
                FbParameterElementType.Range, TypeClass.TINT, "", "", "",
                AccessRight.ReadWrite, AccessRight.ReadWrite, true,
                100, 0, 255,
                false, null);
            Timeout = ParameterFactory.Create("Timeout", timeoutParamAttribute);

            // CommError and OperError are given AccessRight.Read for both access arguments, unlike
            // the read-write inputs. OperError also uses TypeClass.TWORD.
            FunctionBlockParameterAttribute<int> commErrorParamAttribute = new FunctionBlockParameterAttribute<int>(
                FbParameterElementType.Range, TypeClass.TINT, "", "", "",
                AccessRight.Read, AccessRight.Read, true,
                0, 0, 255,
                false, null);
            CommError = ParameterFactory.Create("CommError", commErrorParamAttribute);

            FunctionBlockParameterAttribute<int> operErrorParamAttribute = new FunctionBlockParameterAttribute<int>(
                FbParameterElementType.Range, TypeClass.TWORD, "", "", "",
                AccessRight.Read, AccessRight.Read, true,
                0, 0, 15,
                false, null);
            OperError = ParameterFactory.Create("OperError", operErrorParamAttribute);

            // QuantityRecv is read-only and not used in the memory-usage scan. Only SizeRecvBuffer
            // sets the length of the receive buffer.
            FunctionBlockParameterAttribute<int> quantityRecvParamAttribute = new FunctionBlockParameterAttribute<int>(
                FbParameterElementType.Range, TypeClass.TUINT, "", "", "",
                AccessRight.Read, AccessRight.Read, true,
                0, 0, 65535,
                false, null);
            QuantityRecv = ParameterFactory.Create("QuantityRecv", quantityRecvParamAttribute);

            // BufferToRecv and BufferToSend share the IsValidBufferIndex check and are the
            // starting %MW indexes of the two scans.
            FunctionBlockParameterAttribute<int> bufferToRecvParamAttribute = new FunctionBlockParameterAttribute<int>(
                FbParameterElementType.Range, TypeClass.TUINT, "", "", "",
                AccessRight.ReadWrite, AccessRight.ReadWrite, true,
                0, 0, 65535,
                false, ComFbParameterValidation.IsValidBufferIndex);
            BufferToRecv = ParameterFactory.Create("BufferToRecv", bufferToRecvParamAttribute);

            // SizeRecvBuffer and QuantityToSend share IsValidQuantityForSendRecvMsg. Each one is
            // halved, rounding up, to give the number of words its buffer spans.
            FunctionBlockParameterAttribute<int> sizeRecvBufferParamAttribute = new FunctionBlockParameterAttribute<int>(
                FbParameterElementType.Range, TypeClass.TINT, "", "", "",
                AccessRight.ReadWrite, AccessRight.ReadWrite, true,
                1, 0, 255,
                false, ComFbParameterValidation.IsValidQuantityForSendRecvMsg);
            SizeRecvBuffer = ParameterFactory.Create("SizeRecvBuffer", sizeRecvBufferParamAttribute);

            FunctionBlockParameterAttribute<int> bufferToSendParamAttribute = new FunctionBlockParameterAttribute<int>(
                FbParameterElementType.Range, TypeClass.TUINT, "", "", "",
                AccessRight.ReadWrite, AccessRight.ReadWrite, true,
                0, 0, 65535,
                false, ComFbParameterValidation.IsValidBufferIndex);
            BufferToSend = ParameterFactory.Create("BufferToSend", bufferToSendParamAttribute);

            FunctionBlockParameterAttribute<int> quantityToSendParamAttribute = new FunctionBlockParameterAttribute<int>(
                FbParameterElementType.Range, TypeClass.TINT, "", "", "",
                AccessRight.ReadWrite, AccessRight.ReadWrite, true,
                1, 0, 255,
                false, ComFbParameterValidation.IsValidQuantityForSendRecvMsg);
            QuantityToSend = ParameterFactory.Create("QuantityToSend", quantityToSendParamAttribute);
        }

        #endregion

        #region Overrides of FunctionBlockBase

        /// <param name="plcObjects">Refers to SoMachine Entities PLCObjectFlatList</param>
        /// <returns>Memory objects description used by a function block instance.</returns>
        public override IConsumedMemoryObjectDescription[] UpdateMemoryObjectsUsage(PlcObjects plcObjects)
        {
            Dictionary<string, IConsumedMemoryObjectDescription> usedMemoryObjects = new Dictionary<string, IConsumedMemoryObjectDescription>();

            // A block that is not Used reports no words and returns an empty array. It leaves
            // UsedMemoryObjects and every object's usage unchanged.
            if (!Used)
            {
                return usedMemoryObjects.Values.ToArray();
            }

            // Each buffer has its own parameter pair, so a usage record points back to the start
            // index and size that placed that word.
            IFunctionBlockParameterElement[] bufferParameters1 = new IFunctionBlockParameterElement[]
            {
                BufferToSend, QuantityToSend
            };

            IFunctionBlockParameterElement[] bufferParameters2 = new IFunctionBlockParameterElement[]
            {
                BufferToRecv, SizeRecvBuffer
            };

            // The send buffer spans (QuantityToSend + 1) / 2 words, which puts two units in each
            // %MW. For example, BufferToSend 10 with quantity 5 covers %MW10 to %MW12, quantity 4
            // covers %MW10 and %MW11, and quantity 0 covers nothing.
            for (int i = BufferToSend.Value; i < BufferToSend.Value + (QuantityToSend.Value + 1) / 2; i++)
            {
                string address = string.Format("%MW{0}", i);
                BasePlcObject plcObject = plcObjects.GetPlcObject(address, false, true);
                // Missing PLC objects are skipped. The key check keeps Dictionary.Add from
                // throwing and AddUsage from running twice for the same word.
                if ((plcObject != null) && !usedMemoryObjects.ContainsKey(address))
                {
                    plcObject.AddUsage(Address);
                    usedMemoryObjects.Add(address, new MemoryObjectUsedByFbCom(plcObject, bufferParameters1));
                }
            }

            // The receive buffer uses the same halving on SizeRecvBuffer. It runs after the send
            // scan, so where the two buffers overlap, the shared words keep their send-side record
            // and are not added again.
            for (int i = BufferToRecv.Value; i < BufferToRecv.Value + (SizeRecvBuffer.Value + 1) / 2; i++)
            {
                string address = string.Format("%MW{0}", i);
                BasePlcObject plcObject = plcObjects.GetPlcObject(address, false, true);
                if ((plcObject != null) && !usedMemoryObjects.ContainsKey(address))
                {
                    plcObject.AddUsage(Address);
                    usedMemoryObjects.Add(address, new MemoryObjectUsedByFbCom(plcObject, bufferParameters2));
                }
            }

            // The stored array is rebuilt on every call for a used block. Its order follows the
            // dictionary's insertion order, send words first.
            UsedMemoryObjects = usedMemoryObjects.Values.ToArray();
            return UsedMemoryObjects;
        }

        #region Overrides of FunctionBlockBase

        /// <summary>
        /// Gets the localized name.
        /// </summary>
        /// <returns></returns>
        public override string GetLocalizedName()
        {
            // Returns the localized tooltip text from the resources, not the TypeId constant.
            return LocalizationResources.tooltipSendRecvMsgBasic;
        }

        #endregion

        #endregion
    }
    #endregion
}
