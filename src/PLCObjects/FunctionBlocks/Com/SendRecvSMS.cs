/*
 * Models a function block for sending or receiving text messages in a PLC program. It has three
 * inputs, four outputs and eight parameters, created in the Build overrides, plus three 16-entry
 * text tables for messages, phone numbers and commands. The constructor sets the block's identity
 * and fills each table with blank indexed entries, and XML passes through array wrappers so that
 * loaded tables replace those defaults. Dirty tracking and default-configuration checks cover the
 * block and every table entry. LoadConfiguration copies another block's tables entry by entry, and
 * the block reports that it uses no memory objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.LanguageModel;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Validation;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com.Validation;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com
{
    /// <summary>
    /// XmlRoot gives the element name used when this block is the root of an XML document.
    /// </summary>
    [Serializable()]
    [XmlRoot("SendRecvSMS")]
    public class SendRecvSMS : FunctionBlockBase, IComFunctionBlock, IMonitorableObject, IMemoryObjectsConsumer
    {
        /// <summary>
        /// The constructor writes this into FbTypeId to identify the block type.
        /// </summary>
        private const string TypeId = "SendRecvSMS";
        /// <summary>
        /// The constructor writes this into AddressId.
        /// </summary>
        private const string AddressIdentifier = "SEND_RECV_SMS";
        private const ProgramElementTypes ProgramElement = ProgramElementTypes.SendRecvSMS;
        /// <summary>
        /// The fixed size of each of the three tables, so entries get indices 0 to 15, which is the
        /// same span the TableIndex parameter allows in BuildParameters.
        /// </summary>
        private const int StringsCountMax = 16;

        private FbInputElement _executeInput;
        /// <summary>
        /// As an input element for the function block, 
        /// <para> controls execution of the function block.</para>
        /// </summary>  
        public FbInputElement Execute
        {
            get
            {
                return _executeInput;
            }
            set
            {
                _executeInput = value;
            }
        }

        private FbInputElement _abortInput;
        /// <summary>
        /// As an input element for the function block,
        /// <para>When the value is 0 ( false ), the communication operation continues until Ex = 0.</para>
        /// <para>When the value is 1 (true), communication is interrupted.</para>
        /// </summary>
        public FbInputElement Abort
        {
            get
            {
                return _abortInput;
            }
            set
            {
                _abortInput = value;
            }
        }

        private FbInputElement _sendOrReceive;
        /// <summary>
        /// <para>As an input element for the function block,</para>
        /// <para>Send = 1 (true), the message is to be sent.</para>
        /// <para>Send = 0 (false), message is to be recevied.</para>
        /// </summary>
        public FbInputElement S
        {
            get
            {
                return _sendOrReceive;
            }
            set
            {
                _sendOrReceive = value;
            }
        }

        private FbOutputElement _doneOutput;
        /// <summary>
        /// As an output element for the function block,
        /// <para>Done = 1, communication terminates correctly.</para>
        /// </summary>
        public FbOutputElement Done
        {
            get
            {
                return _doneOutput;
            }
            set
            {
                _doneOutput = value;
            }
        }

        private FbOutputElement _busyOutput;
        /// <summary>
        /// <para>As an output element for the function block.</para>
        /// <para>Busy = 1 , communication is in progress.</para>
        /// </summary>
        public FbOutputElement Busy
        {
            get
            {
                return _busyOutput;
            }
            set
            {
                _busyOutput = value;
            }
        }

        private FbOutputElement _abortedOutput;
        /// <summary>
        /// As an output element for the function block,
        /// <para>TA = 1, communication is cut-off.</para>
        /// </summary>
        public FbOutputElement Aborted
        {
            get
            {
                return _abortedOutput;
            }
            set
            {
                _abortedOutput = value;
            }
        }

        private FbOutputElement _errorOutput;
        /// <summary>
        /// <para>As an output element for the function block,</para>
        /// <para>Error = 1, a communication error took place.</para>
        /// </summary>
        public FbOutputElement Error
        {
            get
            {
                return _errorOutput;
            }
            set
            {
                _errorOutput = value;
            }
        }

        private FbParameterElementBase<FBComLinkParameterEnums> _link;
        /// <summary>
        /// <para>As a parameter for the function block,</para>
        /// <para>It defines the serial port used in communication.</para>        
        /// </summary>
        public FbParameterElementBase<FBComLinkParameterEnums> Link
        {
            get
            {
                return _link;
            }
            set
            {
                _link = value;
            }
        }

        private FbParameterElementBase<Int32> _timeout;
        /// <summary>
        /// As an parameter for the function block,
        /// <para> It defines the waiting time until a communication can be terminated.</para>
        /// </summary>
        public FbParameterElementBase<Int32> Timeout
        {
            get
            {
                return _timeout;
            }
            set
            {
                _timeout = value;
            }
        }

        private FbParameterElementBase<Int32> _commError;
        /// <summary>
        /// As an parameter for the function block,
        /// <para>Return value in the event of a communication error.</para>
        /// </summary>
        public FbParameterElementBase<Int32> CommError
        {
            get
            {
                return _commError;
            }
            set
            {
                _commError = value;
            }
        }

        private FbParameterElementBase<Int32> _operError;
        /// <summary>
        /// <para>As a parameter for the function block,</para>
        /// <para>value for an error that has occurred (Operation error).</para>
        /// </summary>
        public FbParameterElementBase<Int32> OperError
        {
            get
            {
                return _operError;
            }
            set
            {
                _operError = value;
            }
        }

        private FbParameterElementBase<Int32> _tableIndex;
        /// <summary>
        /// As an parameter for the function block.
        /// </summary>
        public FbParameterElementBase<Int32> TableIndex
        {
            get
            {
                return _tableIndex;
            }
            set
            {
                _tableIndex = value;
            }
        }

        private FbParameterElementBase<Int32> _valueA;
        /// <summary>
        /// As an parameter for the function block.
        /// </summary>
        public FbParameterElementBase<Int32> ValueA
        {
            get
            {
                return _valueA;
            }
            set
            {
                _valueA = value;
            }
        }

        private FbParameterElementBase<Int32> _valueB;
        /// <summary>
        /// As an parameter for the function block.
        /// </summary>
        public FbParameterElementBase<Int32> ValueB
        {
            get
            {
                return _valueB;
            }
            set
            {
                _valueB = value;
            }
        }

        private FbParameterElementBase<Int32> _maskPhone;
        /// <summary>
        /// As an parameter for the function block.
        /// </summary>
        public FbParameterElementBase<Int32> MaskPhone
        {
            get
            {
                return _maskPhone;
            }
            set
            {
                _maskPhone = value;
            }
        }

        public const int MinValueAValue = Int32.MinValue;
        public const int MaxValueAValue = Int32.MaxValue;

        public const int MinValueBValue = Int32.MinValue;
        public const int MaxValueBValue = Int32.MaxValue;

        /// <summary>
        /// Each table holds 16 entries after construction; XmlIgnore keeps the list itself out of
        /// XML because the ForXml array property carries it.
        /// </summary>
        [XmlIgnore]
        public List<SendRecvSmsString> Messages { get; set; }

        [XmlIgnore]
        public List<SendRecvSmsString> PhoneNumbers { get; set; }

        [XmlIgnore]
        public List<SendRecvSmsString> Commands { get; set; }

        /// <summary>
        /// The three tables as XmlSerializer reads and writes them. XmlSerializer appends to a list
        /// it finds already filled, and the constructor fills each table, so the tables go through
        /// arrays, which the reader replaces.
        /// </summary>
        [XmlArray("Messages")]
        public SendRecvSmsString[] MessagesForXml
        {
            // ToArray returns a new array, so changing the returned array leaves the table
            // unchanged.
            get { return Messages.ToArray(); }
            // Assigning a fresh list drops every entry the table held before, including the
            // constructor's blanks.
            set { Messages = value.ToList(); }
        }

        [XmlArray("PhoneNumbers")]
        public SendRecvSmsString[] PhoneNumbersForXml
        {
            // Same copy-out and replace pattern as MessagesForXml, for the phone number table.
            get { return PhoneNumbers.ToArray(); }
            set { PhoneNumbers = value.ToList(); }
        }

        [XmlArray("Commands")]
        public SendRecvSmsString[] CommandsForXml
        {
            // Same copy-out and replace pattern as MessagesForXml, for the command table.
            get { return Commands.ToArray(); }
            set { Commands = value.ToList(); }
        }

        /// <summary>
        /// Sets the type id, address id and element type, then creates the three tables and fills
        /// each with 16 blank entries. The tables are assigned in this body, after base() returns,
        /// so until then Messages, PhoneNumbers and Commands are still null.
        /// </summary>
        public SendRecvSMS() : base()
        {
            this.FbTypeId = SendRecvSMS.TypeId;
            this.AddressId = SendRecvSMS.AddressIdentifier;
            this.ProgramElementType = JaldeMex.Automation.SoMachineBasic.Entities.Program.ProgramElementTypes.SendRecvSMS;

            Messages = new List<SendRecvSmsString>();
            PhoneNumbers = new List<SendRecvSmsString>();
            Commands = new List<SendRecvSmsString>();

            // Each call passes the property's own list instance, because the helper chooses the
            // entry type by reference identity.
            InitializeStringCollection(Messages);
            InitializeStringCollection(PhoneNumbers);
            InitializeStringCollection(Commands);
        }

        /// <summary>
        /// Appends StringsCountMax blank entries, with Index 0 to 15 and empty Content, to the
        /// given list. The entry type is Message, PhoneNumber or Command, chosen by comparing the
        /// list reference with the three tables; a list that is none of them receives nothing.
        /// </summary>
        private void InitializeStringCollection(List<SendRecvSmsString> listOfStrings)
        {
            for (int i = 0; i < StringsCountMax; i++)
            {
                // Starting from the constructor's empty list, Count goes 0, 1, … 15 across the
                // loop, so this check holds on every pass and all 16 entries are added.
                if (listOfStrings.Count <= StringsCountMax)
                {
                    if (listOfStrings == Messages)
                        listOfStrings.Add(new SendRecvSmsString { Index = i, Content = string.Empty, Type = SmsStringType.Message });
                    else if (listOfStrings == PhoneNumbers)
                        listOfStrings.Add(new SendRecvSmsString { Index = i, Content = string.Empty, Type = SmsStringType.PhoneNumber });
                    else if (listOfStrings == Commands)
                        listOfStrings.Add(new SendRecvSmsString { Index = i, Content = string.Empty, Type = SmsStringType.Command });
                }
            }
        }

        /// <summary>
        /// Returns true only when the base settings are default and every entry in all three tables
        /// has null or empty Content. An empty table counts as default, since All returns true when
        /// there are no elements. The tables are checked in the order messages, phone numbers,
        /// commands, stopping at the first entry with text.
        /// </summary>
        public override bool IsConfigurationByDefault()
        {
            if (base.IsConfigurationByDefault())
            {
                if (Messages.All(message => string.IsNullOrEmpty(message.Content)))
                {
                    if (PhoneNumbers.All(phone => string.IsNullOrEmpty(phone.Content)))
                    {
                        return Commands.All(command => string.IsNullOrEmpty(command.Content));
                    }
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Clears the block's own dirty state, then the deep dirty state of every entry in all
        /// three tables.
        /// </summary>
        public override void SetDeepClean()
        {
            SetClean();
            foreach (var message in this.Messages)
                message.SetDeepClean();
            foreach (var phone in this.PhoneNumbers)
                phone.SetDeepClean();
            foreach (var command in this.Commands)
                command.SetDeepClean();
        }

        /// <summary>
        /// Returns true if the block's Dirty flag is set or any table entry reports deep changes.
        /// Messages are scanned first, then phone numbers, then commands, and the scan stops at the
        /// first dirty entry found.
        /// </summary>
        public override bool IsDeepDirty()
        {
            bool hasModifiedChildElements = Messages.Any(message => message.IsDeepDirty());
            if (!hasModifiedChildElements)
            {
                hasModifiedChildElements = PhoneNumbers.Any(p => p.IsDeepDirty());
                if (!hasModifiedChildElements)
                    hasModifiedChildElements = Commands.Any(p => p.IsDeepDirty());
            }

            return this.Dirty || hasModifiedChildElements;
        }

        /// <summary>
        /// Mirrors IsDeepDirty but reads the local flags: the block's LocalDirty and each entry's
        /// IsLocalDeepDirty.
        /// </summary>
        public override bool IsLocalDeepDirty()
        {
            bool hasModifiedChildElements = Messages.Any(message => message.IsLocalDeepDirty());
            if (!hasModifiedChildElements)
            {
                hasModifiedChildElements = PhoneNumbers.Any(p => p.IsLocalDeepDirty());
                if (!hasModifiedChildElements)
                    hasModifiedChildElements = Commands.Any(p => p.IsLocalDeepDirty());
            }

            return this.LocalDirty || hasModifiedChildElements;
        }

        /// <summary>
        /// Local counterpart of SetDeepClean: it clears local dirty state on the block and on every
        /// table entry.
        /// </summary>
        public override void SetLocalDeepClean()
        {
            SetLocalClean();
            foreach (var message in this.Messages)
                message.SetLocalDeepClean();
            foreach (var phone in this.PhoneNumbers)
                phone.SetLocalDeepClean();
            foreach (var command in this.Commands)
                command.SetLocalDeepClean();
        }

        /// <summary>
        /// Creates the three inputs, each named by its ComFunctionBlockInputs member name and the
        /// string StringEnum gives for that member. Execute is built with the final flag true,
        /// while Abort and S get false.
        /// </summary>
        protected override void BuildInputs()
        {
            Execute = new FbInputElement(Enum.GetName(typeof(ComFunctionBlockInputs), ComFunctionBlockInputs.EX), StringEnum.GetStringValue(ComFunctionBlockInputs.EX), true);
            Abort = new FbInputElement(Enum.GetName(typeof(ComFunctionBlockInputs), ComFunctionBlockInputs.AB), StringEnum.GetStringValue(ComFunctionBlockInputs.AB), false);
            S = new FbInputElement(Enum.GetName(typeof(ComFunctionBlockInputs), ComFunctionBlockInputs.SR), StringEnum.GetStringValue(ComFunctionBlockInputs.SR), false);
        }

        /// <summary>
        /// Creates the four outputs, using the same enum-name and string-value naming as the
        /// inputs.
        /// </summary>
        protected override void BuildOutputs()
        {
            Done = new FbOutputElement(Enum.GetName(typeof(ComFunctionBlockOutputs), ComFunctionBlockOutputs.Done), StringEnum.GetStringValue(ComFunctionBlockOutputs.Done));
            Busy = new FbOutputElement(Enum.GetName(typeof(ComFunctionBlockOutputs), ComFunctionBlockOutputs.Busy), StringEnum.GetStringValue(ComFunctionBlockOutputs.Busy));
            Aborted = new FbOutputElement(Enum.GetName(typeof(ComFunctionBlockOutputs), ComFunctionBlockOutputs.Aborted), StringEnum.GetStringValue(ComFunctionBlockOutputs.Aborted));
            Error = new FbOutputElement(Enum.GetName(typeof(ComFunctionBlockOutputs), ComFunctionBlockOutputs.Error), StringEnum.GetStringValue(ComFunctionBlockOutputs.Error));
        }

        /// <summary>
        /// Creates the eight parameters through ParameterFactory. Each uses an attribute giving
        /// element kind, PLC type, labels, two access rights, a flag, then default, minimum and
        /// maximum, and finally an optional validator. Only Link passes a validator; every other
        /// parameter passes null.
        /// </summary>
        protected override void BuildParameters()
        {
            // Link is an enumeration that defaults to SerialLine1; both bounds are the enum's
            // default value, so checking is left to IsValidLink.
            FunctionBlockParameterAttribute<FBComLinkParameterEnums> linkAttribute = new FunctionBlockParameterAttribute<FBComLinkParameterEnums>(FbParameterElementType.Enumeration, TypeClass.INT,
                                                                                                        String.Empty,
                                                                                                        String.Empty,
                                                                                                        String.Empty,
                                                                                                        AccessRight.ReadWrite,
                                                                                                        AccessRight.ReadWrite,
                                                                                                        true,
                                                                                                        FBComLinkParameterEnums.SerialLine1,
                                                                                                        default(FBComLinkParameterEnums),
                                                                                                        default(FBComLinkParameterEnums), false, ComFbParameterValidation.IsValidLink);
            this.Link = ParameterFactory.Create<FBComLinkParameterEnums>("Link", linkAttribute);

            // Timeout defaults to 100, within the range 0 to 255.
            FunctionBlockParameterAttribute<Int32> timeoutAttribute = new FunctionBlockParameterAttribute<Int32>(FbParameterElementType.Range, TypeClass.INT,
                                                                                                  String.Empty,
                                                                                                  String.Empty, String.Empty, AccessRight.ReadWrite,
                                                                                                  AccessRight.ReadWrite,
                                                                                                  true,
                                                                                                  100,
                                                                                                  0,
                                                                                                  255,
                                                                                                  false, null);
            this.Timeout = ParameterFactory.Create<Int32>("Timeout", timeoutAttribute);

            // CommError and OperError have Read in both access positions, unlike the ReadWrite
            // parameters. CommError spans 0 to 255 with default 0.
            FunctionBlockParameterAttribute<Int32> wrongCommAttribute = new FunctionBlockParameterAttribute<Int32>(FbParameterElementType.Range, TypeClass.UINT,
                                                                                                String.Empty, String.Empty, string.Empty, AccessRight.Read, AccessRight.Read,
                                                                                                true, 0, 0, 255, false, null);
            this.CommError = ParameterFactory.Create<Int32>("CommError", wrongCommAttribute);

            // OperError is typed UDINT but stored as Int32, so its maximum is Int32.MaxValue
            // rather than the full unsigned range.
            FunctionBlockParameterAttribute<Int32> operationError = new FunctionBlockParameterAttribute<Int32>(FbParameterElementType.Range, TypeClass.UDINT,
                                                                                                String.Empty, String.Empty, string.Empty, AccessRight.Read, AccessRight.Read,
                                                                                                true, 0, 0, Int32.MaxValue, false, null);
            this.OperError = ParameterFactory.Create<Int32>("OperError", operationError);

            // TableIndex runs from 0 to 15, one value for each entry of the 16-entry tables.
            FunctionBlockParameterAttribute<Int32> tableIndex = new FunctionBlockParameterAttribute<Int32>(FbParameterElementType.Range, TypeClass.INT,
                                                                                                "Index", String.Empty, string.Empty, AccessRight.ReadWrite, AccessRight.ReadWrite,
                                                                                                true, 0, 0, 15, false, null);
            this.TableIndex = ParameterFactory.Create<Int32>("TableIndex", tableIndex);

            // ValueA and ValueB take their bounds from the Int32.MinValue and Int32.MaxValue
            // constants above, so any Int32 passes the range, with default 0.
            FunctionBlockParameterAttribute<Int32> valueA = new FunctionBlockParameterAttribute<Int32>(FbParameterElementType.Range, TypeClass.DINT,
                                                                                                "VAD", String.Empty, String.Empty, AccessRight.ReadWrite, AccessRight.ReadWrite,
                                                                                                true, 0, MinValueAValue, MaxValueAValue, false, null);
            this.ValueA = ParameterFactory.Create<Int32>("ValueA", valueA);

            FunctionBlockParameterAttribute<Int32> valueB = new FunctionBlockParameterAttribute<Int32>(FbParameterElementType.Range, TypeClass.DINT,
                                                                                                "VBD", String.Empty, string.Empty, AccessRight.ReadWrite, AccessRight.ReadWrite,
                                                                                                true, 0, MinValueBValue, MaxValueBValue, false, null);
            this.ValueB = ParameterFactory.Create<Int32>("ValueB", valueB);

            // MaskPhone is UINT with range 0 to UInt16.MaxValue, which is 65535, and default 0.
            FunctionBlockParameterAttribute<Int32> maskPhone = new FunctionBlockParameterAttribute<Int32>(FbParameterElementType.Range, TypeClass.UINT,
                                                                                                "MaskPhone", String.Empty, String.Empty, AccessRight.ReadWrite, AccessRight.ReadWrite,
                                                                                                true, 0, 0, UInt16.MaxValue, false, null);
            this.MaskPhone = ParameterFactory.Create<Int32>("MaskPhone", maskPhone);
        }

        public override string GetLocalizedName()
        {
            return LocalizationResources.tooltipSendRecvSMS;
        }

        /// <summary>
        /// Loads the base settings from another block. If that block is also a SendRecvSMS, all
        /// three tables are replaced with copies of its entries. The copies are new
        /// SendRecvSmsString objects built from Index, Content and Type, so the two blocks never
        /// share entry objects. For any other block type the tables keep their current entries.
        /// </summary>
        public override void LoadConfiguration(BasePlcObject functionBlock)
        {
            base.LoadConfiguration(functionBlock);
            var fb = functionBlock as SendRecvSMS;
            if (fb != null)
            {
                // Clearing first is required: without it, the constructor's 16 blank entries would
                // stay ahead of the copied ones.
                this.Messages.Clear();
                this.PhoneNumbers.Clear();
                this.Commands.Clear();

                foreach (var message in fb.Messages)
                {
                    this.Messages.Add(new SendRecvSmsString { Index = message.Index, Content = message.Content, Type = message.Type });
                }

                foreach (var phone in fb.PhoneNumbers)
                {
                    this.PhoneNumbers.Add(new SendRecvSmsString { Index = phone.Index, Content = phone.Content, Type = phone.Type });
                }

                foreach (var command in fb.Commands)
                {
                    this.Commands.Add(new SendRecvSmsString { Index = command.Index, Content = command.Content, Type = command.Type });
                }
            }
        }
        #region IMemoryObjectsConsumer

        [XmlIgnore]
        public IConsumedMemoryObjectDescription[] UsedMemoryObjects
        {
            // Returns a new empty array on every read, because this block reports no consumed
            // memory objects.
            get { return new IConsumedMemoryObjectDescription[0]; }
        }

        /// <summary>
        /// Forwards to the overload with the shared context's PlcObjects; the result is an empty
        /// array either way.
        /// </summary>
        public IConsumedMemoryObjectDescription[] UpdateMemoryObjectsUsage()
        {
            return UpdateMemoryObjectsUsage(SoMachineBasicContext.Instance.PlcObjects);
        }

        /// <summary>
        /// Ignores plcObjects and returns an empty array, which matches UsedMemoryObjects.
        /// </summary>
        public IConsumedMemoryObjectDescription[] UpdateMemoryObjectsUsage(PlcObjects plcObjects)
        {
            return new IConsumedMemoryObjectDescription[0];
        }

        /// <summary>
        /// Has nothing to release, because no memory-object usage is recorded.
        /// </summary>
        public void CleanMemoryObjectsUsage()
        {
        }

        #endregion IMemoryObjectsConsumer

    }
}
