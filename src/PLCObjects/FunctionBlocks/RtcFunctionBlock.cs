/*
 * Defines the real-time clock function block: its type id, its "RTC" address identifier and its
 * program element type, plus the inputs, outputs and date and time parameters it exposes. The
 * three Build overrides create the element objects and store them in the backing fields behind the
 * public properties. The six date and time parameters are read-write DINT ranges, and the last
 * value of each is the calendar limit. DayOfWeek and ErrorId are read-only. The block always
 * reports that it can be edited online, and its display name comes from a localized resource.
 */
using System;
using System.Xml.Serialization;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums;
using JaldeMex.Automation.SoMachineBasic.LanguageModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    [Serializable]
    [XmlRoot("RtcFunctionBlock")]
    public class RtcFunctionBlock : FunctionBlockBase
    {
        #region Constants
        /// <summary>
        /// Public, so other code can identify this block type. The constructor copies it into
        /// FbTypeId.
        /// </summary>
        public const string TypeId = "RtcFunctionBlock";
        /// <summary>
        /// Set as AddressId in the constructor.
        /// </summary>
        private const string AddressIdentifier = "RTC";
        private const ProgramElementTypes ProgramElement = ProgramElementTypes.RtcFunctionBlock;
        #endregion

        #region Inputs
        private FbInputElement _enable;
        private FbInputElement _write;
        private FbInputElement _read;
        #endregion

        #region Outputs
        private FbOutputElement _done;
        private FbOutputElement _error;
        #endregion

        #region Parameters
        private FbParameterElementBase<int> _day;
        private FbParameterElementBase<int> _month;
        private FbParameterElementBase<int> _year;
        private FbParameterElementBase<int> _hours;
        private FbParameterElementBase<int> _minutes;
        private FbParameterElementBase<int> _seconds;
        private FbParameterElementBase<int> _dayOfWeek;
        private FbParameterElementBase<RtcErrorId> _errorId;
        #endregion

        #region Properties
        /// <summary>
        /// Always true, whatever the block's state.
        /// </summary>
        public override bool IsEditableOnline
        {
            get
            {
                return true;
            }
        }

        public FbInputElement Enable
        {
            get { return _enable; }
            set { _enable = value; }
        }

        public FbInputElement Write
        {
            get { return _write; }
            set { _write = value; }
        }

        public FbInputElement Read
        {
            get { return _read; }
            set { _read = value; }
        }

        public FbOutputElement Done
        {
            get { return _done; }
            set { _done = value; }
        }

        public FbOutputElement Error
        {
            get { return _error; }
            set { _error = value; }
        }

        public FbParameterElementBase<int> Day
        {
            get { return _day; }
            set { _day = value; }
        }

        public FbParameterElementBase<int> Month
        {
            get { return _month; }
            set { _month = value; }
        }

        public FbParameterElementBase<int> Year
        {
            get { return _year; }
            set { _year = value; }
        }

        public FbParameterElementBase<int> Hours
        {
            get { return _hours; }
            set { _hours = value; }
        }

        public FbParameterElementBase<int> Minutes
        {
            get { return _minutes; }
            set { _minutes = value; }
        }

        public FbParameterElementBase<int> Seconds
        {
            get { return _seconds; }
            set { _seconds = value; }
        }

        public FbParameterElementBase<int> DayOfWeek
        {
            get { return _dayOfWeek; }
            set { _dayOfWeek = value; }
        }

        public FbParameterElementBase<RtcErrorId> ErrorId
        {
            get { return _errorId; }
            set { _errorId = value; }
        }
        #endregion

        /// <summary>
        /// Only sets the three identity values. The inputs, outputs and parameters come from the
        /// Build overrides below.
        /// </summary>
        public RtcFunctionBlock()
        {
            FbTypeId = TypeId;
            AddressId = AddressIdentifier;
            ProgramElementType = ProgramElement;
        }

        protected override void BuildInputs()
        {
            // Enable uses literal names and passes true as its third argument. Write and Read take
            // their name from the FunctionBlockInputs enum and their display text from
            // GetStringValue, and both pass false.
            Enable = new FbInputElement("Enable", "Enable", true);
            Write = new FbInputElement(Enum.GetName(typeof(FunctionBlockInputs), FunctionBlockInputs.Write), FunctionBlockInputs.Write.GetStringValue(),false);
            Read = new FbInputElement(Enum.GetName(typeof(FunctionBlockInputs), FunctionBlockInputs.Read), FunctionBlockInputs.Read.GetStringValue(),false);
        }

        protected override void BuildOutputs()
        {
            // Done and Error take their names from the PtoFunctionBlockOutputs enum, so renaming
            // those enum members also changes this block's outputs.
            Done = new FbOutputElement(Enum.GetName(typeof(PtoFunctionBlockOutputs), PtoFunctionBlockOutputs.Done), PtoFunctionBlockOutputs.Done.GetStringValue());
            Error = new FbOutputElement(Enum.GetName(typeof(PtoFunctionBlockOutputs), PtoFunctionBlockOutputs.Error), PtoFunctionBlockOutputs.Error.GetStringValue());
        }

        protected override void BuildParameters()
        {
            // Shared by the six date and time parameters: each one is a Range element of type DINT
            // with read-write access on both rights.
            const FbParameterElementType model = FbParameterElementType.Range;
            const TypeClass modelType = TypeClass.DINT;

            // The trailing values here are 1, 1 and 31. Across the date and time parameters, the
            // first two values are equal and the last is the calendar maximum, for example 1, 1,
            // 12 for Month and 0, 0, 23 for Hours.
            Day = ParameterFactory.Create<int>(
                "Day",
                new FunctionBlockParameterAttribute<int>(model,
                    modelType,
                    "Day",
                    string.Empty,
                    string.Empty,
                    AccessRight.ReadWrite,
                    AccessRight.ReadWrite,
                    true,
                    1,
                    1,
                    31));

            Month = ParameterFactory.Create<int>(
                "Month",
                new FunctionBlockParameterAttribute<int>(model,
                    modelType,
                    "Month",
                    string.Empty,
                    string.Empty,
                    AccessRight.ReadWrite,
                    AccessRight.ReadWrite,
                    true,
                    1,
                    1,
                    12));

            // Year does not follow the calendar pattern: its trailing values are 2000, 2000 and
            // 32767.
            Year = ParameterFactory.Create<int>(
                "Year",
                new FunctionBlockParameterAttribute<int>(model,
                    modelType,
                    "Year",
                    string.Empty,
                    string.Empty,
                    AccessRight.ReadWrite,
                    AccessRight.ReadWrite,
                    true,
                    2000,
                    2000,
                    32767));

            Hours = ParameterFactory.Create<int>(
                "Hours",
                new FunctionBlockParameterAttribute<int>(model,
                    modelType,
                    "Hours",
                    string.Empty,
                    string.Empty,
                    AccessRight.ReadWrite,
                    AccessRight.ReadWrite,
                    true,
                    0,
                    0,
                    23));

            Minutes = ParameterFactory.Create<int>(
                "Minutes",
                new FunctionBlockParameterAttribute<int>(model,
                    modelType,
                    "Minutes",
                    string.Empty,
                    string.Empty,
                    AccessRight.ReadWrite,
                    AccessRight.ReadWrite,
                    true,
                    0,
                    0,
                    59));

            Seconds = ParameterFactory.Create<int>(
                "Seconds",
                new FunctionBlockParameterAttribute<int>(model,
                    modelType,
                    "Seconds",
                    string.Empty,
                    string.Empty,
                    AccessRight.ReadWrite,
                    AccessRight.ReadWrite,
                    true,
                    0,
                    0,
                    59));

            // DayOfWeek uses model None, an empty label, Read access on both rights and 0 for all
            // three trailing values. It is the only integer parameter that is not a Range element.
            DayOfWeek = ParameterFactory.Create<int>(
                "DayOfWeek",
                new FunctionBlockParameterAttribute<int>(FbParameterElementType.None,
                    modelType,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    AccessRight.Read,
                    AccessRight.Read,
                    true,
                    0,
                    0,
                    0));

            // ErrorId is an Enumeration element of RtcErrorId with Read access and NoError as each
            // trailing value, yet it still passes DINT as its type class.
            ErrorId = ParameterFactory.Create<RtcErrorId>(
                "ErrorId",
                new FunctionBlockParameterAttribute<RtcErrorId>(FbParameterElementType.Enumeration,
                    modelType,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    AccessRight.Read,
                    AccessRight.Read,
                    true,
                    RtcErrorId.NoError,
                    RtcErrorId.NoError,
                    RtcErrorId.NoError));
        }

        public override string GetLocalizedName()
        {
            // The display name is the localized RTC tooltip string from LocalizationResources.
            return LocalizationResources.tooltipRtcFunctionBlock;
        }
    }
}
