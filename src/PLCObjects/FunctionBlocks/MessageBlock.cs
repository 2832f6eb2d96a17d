/*
 * Represents a message function block as a PLC object. Its only setting is OutputPort. Error, Done
 * and ErrorCode are runtime readings that stay null until monitoring fills them. Attributes tie
 * each reading to a short name (E, D, V) and a type, and the reset and lookup methods pass this
 * instance to MonitorableValueHelper. The input, output and extension properties build qualified
 * names of the form ADDRESS.SUFFIX from the static suffix lists at the end. Load and
 * RestoreFromMetadatas both go through one type-checked path into the base class.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.LanguageModel;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;

#endregion

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    [Serializable]
    public class MessageBlock : BasePlcObject, IMonitorableFunctionBlock
    {
        #region Constants

        /// <summary>
        /// These three names are shared by the field attributes, the property attributes and the
        /// setters' change notifications, so changing one constant keeps all three in step.
        /// </summary>
        private const string ErrorPropertyName = "Error";

        private const string DonePropertyName = "Done";

        private const string ErrorCodePropertyName = "ErrorCode";

        #endregion

        /// <summary>
        /// The constructor sets this explicitly to None.
        /// </summary>
        private MessagePortEnum _outputPort;

        /// <summary>
        /// Null stands for no reading. The short name E is the same letter as the "E" entry in
        /// MessageBlockOutputs.
        /// </summary>
        [MonitorableField(MonitoredItem.Program, AccessRight.Read, ErrorPropertyName, "E", TypeClass.BOOL)] private bool? _error;

        [MonitorableField(MonitoredItem.Program, AccessRight.Read, DonePropertyName, "D", TypeClass.BOOL)] private bool? _done;

        /// <summary>
        /// Monitoring declares this value as INT, but it is stored as ushort?. Its short name V is
        /// the one entry in MessageBlockExtensionsWord.
        /// </summary>
        [MonitorableField(MonitoredItem.Program, AccessRight.Read, ErrorCodePropertyName, "V", TypeClass.INT)] private ushort? _errorCode;

        public MessagePortEnum OutputPort 
        {
            get 
            {
                return _outputPort;
            }
            set 
            {
                _outputPort = value;
                // Passes true as the second argument, unlike the runtime-reading setters below,
                // which pass false.
                RaisePropertyChanged("OutputPort", true, true);
            }
        }

        public MessageBlock()
        {
            _outputPort = MessagePortEnum.None;
        }

        [MonitorableValue(MonitoredItem.Program, AccessRight.Read, ErrorPropertyName, "E", TypeClass.BOOL)]
        public bool? Error
        {
            get
            {
                return _error;
            }
            set
            {
                // Compares the nullable values, so assigning null over null, or the same reading
                // twice, raises no notification. Only a real change does.
                if(_error != value)
                {
                    _error= value;
                    RaisePropertyChanged(ErrorPropertyName, false, true);
                }
            }
        }

        [MonitorableValue(MonitoredItem.Program, AccessRight.Read, DonePropertyName, "D", TypeClass.BOOL)]
        public bool? Done
        {
            get
            {
                return _done;
            }
            set
            {
                if(_done != value)
                {
                    _done = value;
                    RaisePropertyChanged(DonePropertyName, false, true);
                }
            }
        }

        [MonitorableValue(MonitoredItem.Program, AccessRight.Read, ErrorCodePropertyName, "V", TypeClass.INT)]
        public ushort? ErrorCode
        {
            get
            {
                return _errorCode;
            }
            set
            {
                if(_errorCode != value)
                {
                    _errorCode = value;
                    RaisePropertyChanged(ErrorCodePropertyName, false, true);
                }
            }
        }

        public void ResetRuntimeValues(string param = null)
        {
            // param is passed through as given and is null when omitted.
            MonitorableValueHelper.ResetMonitorableValues(this, param);
        }

        public string GetRuntimeValue(string propertyName, out string functionBlockExtension)
        {
            return MonitorableValueHelper.GetMonitorableValue(this, propertyName, out functionBlockExtension);
        }

        /// <summary>
        /// The class holds no child entities, so each deep variant reduces to this object's own
        /// clean or dirty flag.
        /// </summary>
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
            SpecificLoad(source);
        }

        /// <summary>
        /// A null source, or one that is not a MessageBlock, leaves this block unchanged and raises
        /// no exception.
        /// </summary>
        private void SpecificLoad(BaseEntity source)
        {
            var isSource = source as MessageBlock;
            if (isSource != null)
            {
                base.Load(isSource);
            }
        }

        public override void RestoreFromMetadatas(BasePlcObject metadatas)
        {
            SpecificLoad(metadatas);
        }

        public override bool IsConfigurationByDefault()
        {
            // Returns true for every instance, whatever OutputPort or the readings hold.
            return true;
        }

        public override object Clone()
        {
            return ReflectionHelper.Clone(this);
        }

        public ProgramElementTypes FunctionBlockType
        {
            get
            {
                return ProgramElementTypes.Message;
            }
        }

        public IEnumerable<string> GetFunctionBlockInputs
        {
            get
            {
                // Joins each suffix to Address with a dot under invariant culture, then
                // upper-cases the result. For example, Address "abc" gives "ABC.R". A new list is
                // built on every read.
                return MessageBlockInputs.Select(input => string.Format(CultureInfo.InvariantCulture, "{0}.{1}", Address, input).ToUpperInvariant()).ToList();
            }
        }

        public IEnumerable<string> GetFunctionBlockOutputs
        {
            get
            {
                return MessageBlockOutputs.Select(output => string.Format(CultureInfo.InvariantCulture, "{0}.{1}", Address, output).ToUpperInvariant()).ToList();
            }
        }

        public IEnumerable<string> GetFunctionBlockExtensions
        {
            get
            {
                // The double-word list is empty, so the result holds a single name, ADDRESS.V.
                return MessageBlockExtensionsWord.Concat(MessageBlockExtensionsDoubleWord).Select(parameter => string.Format(CultureInfo.InvariantCulture, "{0}.{1}", Address, parameter).ToUpperInvariant()).ToList();
            }
        }

        public IEnumerable<string> GetFunctionBlockReadableOutputs
        {
            get
            {
                // Every output counts as readable, so this returns the same names as
                // GetFunctionBlockOutputs.
                return GetFunctionBlockOutputs;
            }
        }

        /// <summary>
        /// Copies nothing, and Load in this class does not call it.
        /// </summary>
        public void LoadConfiguration(BasePlcObject functionBlock)
        { }

        /// <summary>
        /// Suffix tables for the name builders above. D, E and V repeat the short names used in the
        /// monitoring attributes.
        /// </summary>
        public static readonly List<string> MessageBlockInputs = new List<string> { "R" }; 
        public static readonly List<string> MessageBlockOutputs = new List<string> { "D", "E" };
        public static readonly List<string> MessageBlockExtensionsWord = new List<string> { "V" };
        public static readonly List<string> MessageBlockExtensionsDoubleWord = new List<string> { };
    }
}
