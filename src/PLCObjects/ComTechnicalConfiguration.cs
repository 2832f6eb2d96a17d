/*
 * Holds five integer limits for a controller's communication functions and fills them from a
 * device description. Parse first resets every limit to zero, then walks devdesc.Custom down two
 * nested dictionaries and copies each limit whose key is present and parses as an integer. Load
 * copies all five limits from another instance of the same type. Each property setter raises a
 * change notification, and the dirty and clean overrides use only this entity's own flags.
 */
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    public class ComTechnicalConfiguration : BaseEntity, IComTechnicalConfiguration
    {
        /// <summary>
        /// Key of the outer dictionary inside the device's Custom data;
        /// ComTechnicalConfigurationFieldName is the key one level below it, where Parse finds the
        /// limits.
        /// </summary>
        private const string CustomConfigurationFieldName = "Configuration";
        private const string ComTechnicalConfigurationFieldName = "ComTechnicalConfiguration";

        /// <summary>
        /// Each of these names has three uses: the PropertyIdentifier tag, the name passed to
        /// RaisePropertyChanged, and the key Parse looks up, so renaming one changes all three.
        /// </summary>
        public const string ReadVarBasicMaxPropertyName = "ReadVarBasicMax";
        public const string WriteVarBasicMaxPropertyName = "WriteVarBasicMax";
        public const string WriteReadVarBasicMaxPropertyName = "WriteReadVarBasicMax";
        public const string SendRecvMsgBasicMaxPropertyName = "SendRecvMsgBasicMax";
        public const string SendRecvSmsMaxPropertyName = "SendRecvSmsMax";

        private int _readVarBasicMax;
        private int _writeVarBasicMax;
        private int _writeReadVarBasicMax;
        private int _sendRecvMsgBasicMax;
        private int _sendRecvSmsMax;

        /// <summary>
        /// See <see cref="IComTechnicalConfiguration.ReadVarBasicMax"/>.
        /// </summary>
        [PropertyIdentifier(ReadVarBasicMaxPropertyName)]
        public int ReadVarBasicMax
        {
            get { return _readVarBasicMax; }
            set
            {
                // The setter stores the value without comparing it to the old one, so assigning
                // the same value still raises a change with both flags set to true.
                _readVarBasicMax = value;
                RaisePropertyChanged(ReadVarBasicMaxPropertyName, true, true);
            }
        }

        /// <summary>
        /// See <see cref="IComTechnicalConfiguration.WriteVarBasicMax"/>.
        /// </summary>
        [PropertyIdentifier(WriteVarBasicMaxPropertyName)]
        public int WriteVarBasicMax
        {
            get { return _writeVarBasicMax; }
            set
            {
                _writeVarBasicMax = value;
                RaisePropertyChanged(WriteVarBasicMaxPropertyName, true, true);
            }
        }

        /// <summary>
        /// See <see cref="IComTechnicalConfiguration.WriteReadVarBasicMax"/>.
        /// </summary>
        [PropertyIdentifier(WriteReadVarBasicMaxPropertyName)]
        public int WriteReadVarBasicMax
        {
            get { return _writeReadVarBasicMax; }
            set
            {
                _writeReadVarBasicMax = value;
                RaisePropertyChanged(WriteReadVarBasicMaxPropertyName, true, true);
            }
        }

        /// <summary>
        /// See <see cref="IComTechnicalConfiguration.SendRecvMsgBasicMax"/>.
        /// </summary>
        [PropertyIdentifier(SendRecvMsgBasicMaxPropertyName)]
        public int SendRecvMsgBasicMax
        {
            get { return _sendRecvMsgBasicMax; }
            set
            {
                _sendRecvMsgBasicMax = value;
                RaisePropertyChanged(SendRecvMsgBasicMaxPropertyName, true, true);
            }
        }

        /// <summary>
        /// See <see cref="IComTechnicalConfiguration.SendRecvSmsMax"/>.
        /// </summary>
        [PropertyIdentifier(SendRecvSmsMaxPropertyName)]
        public int SendRecvSmsMax
        {
            get { return _sendRecvSmsMax; }
            set
            {
                _sendRecvSmsMax = value;
                RaisePropertyChanged(SendRecvSmsMaxPropertyName, true, true);
            }
        }

        /// <summary>
        /// The entity owns no child entities, so each deep variant reduces to this entity's own
        /// clean or dirty state.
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
            // A source of any other type, or null, is ignored and leaves the values untouched; a
            // matching source is copied through the setters, so each of the five raises a change.
            var src = source as ComTechnicalConfiguration;
            if (src != null)
            {
                ReadVarBasicMax = src.ReadVarBasicMax;
                WriteVarBasicMax = src.WriteVarBasicMax;
                WriteReadVarBasicMax = src.WriteReadVarBasicMax;
                SendRecvMsgBasicMax = src.SendRecvMsgBasicMax;
                SendRecvSmsMax = src.SendRecvSmsMax;
            }
        }

        /// <summary>
        /// See <see cref="IComTechnicalConfiguration.Parse"/>.
        /// </summary>
        public void Parse(Device devdesc)
        {
            // Values are cleared first, so a limit whose key is missing or whose value does not
            // parse ends at 0 rather than keeping an earlier value.
            Reset();
            
            var variables = devdesc.Custom;
            if (variables.ContainsKey(CustomConfigurationFieldName))
            {
                variables = variables[CustomConfigurationFieldName] as IDictionary<string, object>;
                if (variables.ContainsKey(ComTechnicalConfigurationFieldName))
                {
                    variables = variables[ComTechnicalConfigurationFieldName] as IDictionary<string, object>;

                    int val;
                    // The value is turned to text before parsing, so a boxed int 16 or the string
                    // "16" both give 16, while "abc" fails TryParse and that property stays 0.
                    if (variables.ContainsKey(ReadVarBasicMaxPropertyName) && int.TryParse(variables[ReadVarBasicMaxPropertyName].ToString(), out val))
                        ReadVarBasicMax = val;

                    if (variables.ContainsKey(WriteVarBasicMaxPropertyName) && int.TryParse(variables[WriteVarBasicMaxPropertyName].ToString(), out val))
                        WriteVarBasicMax = val;

                    if (variables.ContainsKey(WriteReadVarBasicMaxPropertyName) && int.TryParse(variables[WriteReadVarBasicMaxPropertyName].ToString(), out val))
                        WriteReadVarBasicMax = val;

                    if (variables.ContainsKey(SendRecvMsgBasicMaxPropertyName) && int.TryParse(variables[SendRecvMsgBasicMaxPropertyName].ToString(), out val))
                        SendRecvMsgBasicMax = val;

                    if (variables.ContainsKey(SendRecvSmsMaxPropertyName) && int.TryParse(variables[SendRecvSmsMaxPropertyName].ToString(), out val))
                        SendRecvSmsMax = val;
                }
            }
        }

        /// <summary>
        /// Reset all values.
        /// </summary>
        private void Reset()
        {
            // The first four fields are set directly and raise no change notification; the last is
            // assigned through its property setter, which does raise one.
            _readVarBasicMax = 0;
            _writeVarBasicMax = 0;
            _writeReadVarBasicMax = 0;
            _sendRecvMsgBasicMax = 0;
            SendRecvSmsMax = 0;
        }
    }
}
