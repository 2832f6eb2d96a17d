/*
 * Models a data logging function block and its list of records. The block holds a logging type, a
 * date-time flag, a maximum file size and an ordered record collection, alongside one Execute
 * input, Done/Busy/Error/Bak outputs and ErrorId/CurrentSize parameters. The base constructor
 * calls BuildInputs, BuildOutputs and BuildParameters before this class's constructor body assigns
 * the defaults and creates the records. Load and LoadConfiguration copy the settings and the same
 * record instances from another block, while Clone gives the copy its own record clones. Any
 * change to the record collection raises a change notice for IsConfigured.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.Practices.Prism;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.LanguageModel;
using System.Xml.Serialization;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;


namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.DataLogging
{
    /// <summary>
    /// Serializable block whose element properties are found by reflection in FunctionBlockBase
    /// because of their types, not their names.
    /// </summary>
    [Serializable]
    public class DataLoggingBlock : FunctionBlockBase, IConfigurableObject
    {
        public const String TypeId = "DataLogging";
        /// <summary>
        /// Becomes AddressId, so BaseAddress reads "%DATALOG".
        /// </summary>
        const string AddressIdentifier = "DATALOG";
        const ProgramElementTypes ProgramElement = ProgramElementTypes.DataLoggingBlock;
        /// <summary>
        /// Readonly and created once in the constructor, so bindings to Records keep the same
        /// collection when Load, LoadConfiguration or Clone replace its contents.
        /// </summary>
        private readonly ObservableCollection<DataLoggingRecord> _records;
        public ObservableCollection<DataLoggingRecord> Records { get { return _records; } }

        private bool _addDateTime;
        private DataLoggingType _dataLoggerType;
        private int _maxFileSize;
        /// <summary>
        /// These defaults set the fields in the constructor and are also what
        /// IsConfigurationByDefault compares against, so changing one changes both.
        /// </summary>
        private const bool DefaultAddDateTime = true;
        private const DataLoggingType DefaultDataloggingType = DataLoggingType.HistoricalData;
        private const int DefaultMaxFileSize = 100;

        public DataLoggingType DataLoggingType
        {
            get
            {
                return _dataLoggerType;
            }
            set
            {
                // A change notice is raised only when the value actually changes; the other two
                // settings behave the same way.
                if (_dataLoggerType != value)
                {
                    _dataLoggerType = value;
                    RaisePropertyChanged("DataLoggingType");
                }
            }
        }

        public bool AddDateTime
        {
            get
            {
                return _addDateTime;
            }
            set
            {
                if (_addDateTime != value)
                {
                    _addDateTime = value;
                    RaisePropertyChanged("AddDateTime");
                }
            }
        }

        public int MaxFileSize
        {
            get
            {
                return _maxFileSize;
            }
            set
            {
                if (_maxFileSize != value)
                {
                    _maxFileSize = value;
                    RaisePropertyChanged("MaxFileSize");
                }
            }
        }

        public FbInputElement Execute { get; set; }
        public FbOutputElement Done { get; set; }
        public FbOutputElement Busy { get; set; }
        public FbOutputElement Error { get; set; }
        public FbOutputElement Bak { get; set; }
        
        /// <summary>
        /// ErrorId is left out of XML serialization, whereas CurrentSize is not marked this way.
        /// </summary>
        [XmlIgnore]
        public FbParameterElementBase<DataLoggingErrorId> ErrorId { get; set; }
        public FbParameterElementBase<int> CurrentSize { get; set; }

        public DataLoggingBlock()
        {
            FbTypeId = TypeId;
            AddressId = AddressIdentifier;
            ProgramElementType = ProgramElement;
            _addDateTime = DefaultAddDateTime;
            _dataLoggerType = DefaultDataloggingType;
            _maxFileSize = DefaultMaxFileSize;
            _records = new ObservableCollection<DataLoggingRecord>();
            // Adding, removing or clearing records raises IsConfigured, since that value is
            // computed from the records on each read.
            _records.CollectionChanged += (s, e) => RaisePropertyChanged("IsConfigured");
        }

        protected override void BuildInputs()
        {
            Execute = new FbInputElement("Execute", "Execute", true);
        }

        protected override void BuildOutputs()
        {
            // Each output takes its name from Enum.GetName and its display text from StringEnum on
            // the same PtoFunctionBlockOutputs member.
            Done = new FbOutputElement(Enum.GetName(typeof(PtoFunctionBlockOutputs), PtoFunctionBlockOutputs.Done), StringEnum.GetStringValue(PtoFunctionBlockOutputs.Done));
            Busy = new FbOutputElement(Enum.GetName(typeof(PtoFunctionBlockOutputs), PtoFunctionBlockOutputs.Busy), StringEnum.GetStringValue(PtoFunctionBlockOutputs.Busy));
            Error = new FbOutputElement(Enum.GetName(typeof(PtoFunctionBlockOutputs), PtoFunctionBlockOutputs.Error), StringEnum.GetStringValue(PtoFunctionBlockOutputs.Error));
            Bak = new FbOutputElement(Enum.GetName(typeof(PtoFunctionBlockOutputs), PtoFunctionBlockOutputs.Bak), StringEnum.GetStringValue(PtoFunctionBlockOutputs.Bak));
        }

        protected override void BuildParameters()
        {
            // ErrorId is an enumeration parameter that starts at NoError, with both access rights
            // set to Read.
            var errorIdAttribute = new FunctionBlockParameterAttribute<DataLoggingErrorId>(FbParameterElementType.Enumeration, TypeClass.TIME, String.Empty, String.Empty, String.Empty, AccessRight.Read, AccessRight.Read, true, DataLoggingErrorId.NoError, DataLoggingErrorId.NoError, DataLoggingErrorId.NoError, false);
            ErrorId = ParameterFactory.Create<DataLoggingErrorId>("ErrorId", errorIdAttribute);

            // CurrentSize is a UINT parameter created through the same factory, with both access
            // rights set to Read.
            var currentSizeAttribute = new FunctionBlockParameterAttribute<int>(FbParameterElementType.None, TypeClass.UINT, String.Empty, String.Empty, "", AccessRight.Read, AccessRight.Read, true, 0, 0, int.MaxValue, false);
            CurrentSize = ParameterFactory.Create<int>("CurrentSize", currentSizeAttribute);
        }

        public override string GetLocalizedName()
        {
            return LocalizationResources.tooltipDataLogging;
        }

        public override void Load(BaseEntity source)
        {
            // A source of any other type is ignored completely, base.Load included.
            var functionBlock = source as DataLoggingBlock;
            if (functionBlock != null)
            {
                base.Load(source);

                AddDateTime = functionBlock.AddDateTime;
                DataLoggingType = functionBlock.DataLoggingType;
                MaxFileSize = functionBlock.MaxFileSize;
                // The block takes the source's record objects, not copies, so later edits to a
                // record show in both blocks.
                _records.Clear();
                _records.AddRange(functionBlock.Records);
            }
        }

        public override object Clone()
        {
            // base.Clone makes a new block through the factory, so the clone's record collection
            // starts empty before the clones are added below.
            var clone = (DataLoggingBlock) base.Clone();
            clone.AddDateTime = AddDateTime;
            clone.DataLoggingType = DataLoggingType;
            clone.MaxFileSize = MaxFileSize;

            foreach (var r in _records)
            {
                // Each record is cloned, so the two blocks share no record objects.
                clone.Records.Add((DataLoggingRecord)r.Clone());
            }

            return clone;
        }

        public override bool IsConfigurationByDefault()
        {
            // All five checks must hold; for example, MaxFileSize 200 or a single record gives
            // false even when every parameter is at its default.
            return base.IsConfigurationByDefault() && _addDateTime == DefaultAddDateTime && _dataLoggerType == DefaultDataloggingType && _maxFileSize == DefaultMaxFileSize && !_records.Any();
        }

        public override void LoadConfiguration(BasePlcObject functionBlock)
        {
            // The base copies parameter values before the type check below, so it runs whatever
            // type of block is passed in.
            base.LoadConfiguration(functionBlock);
            var functionBlockBase = functionBlock as DataLoggingBlock;
            if (functionBlockBase != null)
            {
                AddDateTime = functionBlockBase.AddDateTime;
                DataLoggingType = functionBlockBase.DataLoggingType;
                MaxFileSize = functionBlockBase.MaxFileSize;

                _records.Clear();
                _records.AddRange(functionBlockBase.Records);
            }
        }

        public bool IsConfigured
        {
            get
            {
                // Records whose values are null or "" give false; one record with the value "x"
                // makes this true.
                return _records.Any(r => !string.IsNullOrEmpty(r.Value));
            }
        }
    }

    /// <summary>
    /// One data logging entry, an index and a value, cloned one by one by DataLoggingBlock.Clone.
    /// </summary>
    public class DataLoggingRecord : BaseEntity, ICloneable
    {
        private int _index;
        private string _value;

        public int Index
        {
            get
            {
                return _index;
            }
            set
            {
                // Raises the notice even when the value is unchanged; Value does the same.
                _index = value;
                RaisePropertyChanged("Index");
            }
        }

            public string Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
                RaisePropertyChanged("Value");
            }
        }
            
        public override void SetDeepClean()
        {
            SetClean();
        }

        public override bool IsDeepDirty()
        {
            return Dirty;
        }

        public override bool IsLocalDeepDirty()
        {
            return LocalDirty;
        }

        public override void SetLocalDeepClean()
        {
            SetLocalClean();
        }

        public override void Load(BaseEntity source)
        {
            if (source == null) return;
            // A non-null source of another type throws InvalidCastException here.
            var sourceRecord = (DataLoggingRecord)source;
            Index = sourceRecord.Index;
            Value = sourceRecord.Value;
        }

            public object Clone()
        {
            // Strings are immutable, so the new record shares no state with this one.
            return new DataLoggingRecord()
            {
                Index = _index, 
                Value = _value
            };
        }
    }
}
