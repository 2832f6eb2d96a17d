/*
 * Models one 16-bit memory word of the PLC project: a nullable Int16 value that can be monitored,
 * read and written at runtime, plus the address metadata inherited from MemoryObject. Writes go
 * through the Value setter, which raises a property-changed notification under ValuePropertyName.
 * The same name is what MonitorableObjectPropertyName reports and what GetRuntimeValue asks
 * MonitorableValueHelper for. The class also lists the sixteen bit-extraction addresses of the
 * word and makes copies that keep only the configuration metadata.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects
{
    using PLCObjects.Monitoring;

    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;

    using FunctionBlocks;

    using LanguageModel;

    [Serializable]
    public class MemoryWord : MemoryObject, ICloneable, IWritableValue<Int16>, IMonitorableSingleObject, IMonitorableObject, IWordBitExtraction
    {
        /// <summary>
        /// This one name ties together the change notification, the monitorable property name and
        /// the runtime-value lookup, so renaming the property means changing it here.
        /// </summary>
        public const String ValuePropertyName = "Value";

        [MonitorableField(MonitoredItem.Program, AccessRight.ReadWrite, "Value", "", TypeClass.INT)]
        private Int16? _value;

        #region Properties

        public String MonitorableObjectPropertyName
        {
            get { return ValuePropertyName; }
        }

        [MonitorableValue(MonitoredItem.Program, AccessRight.ReadWrite, "Value", "", TypeClass.INT)]
        public Int16? Value
        {
            get { return _value; }

            set
            {
                // Nullable comparison treats null and null as equal, so assigning the same number
                // or null again raises no notification.
                if (_value != value)
                {
                    _value = value;
                    RaisePropertyChanged(ValuePropertyName, false);
                }
            }
        }

        public Boolean CanWrite
        {
            get { return true; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The param argument is not used; MonitorableValueHelper resets every monitorable value on
        /// this instance.
        /// </summary>
        public void ResetRuntimeValues(String param = null)
        {
            MonitorableValueHelper.ResetMonitorableValues(this);
        }

        public String GetRuntimeValue()
        {
            return MonitorableValueHelper.GetMonitorableValue(this, ValuePropertyName);
        }

        /// <summary>
        /// Yields the address followed by ":X" and the bit index for bits 0 to 15, upper-cased
        /// invariantly; for example, an address of "%mw5" gives "%MW5:X0" through "%MW5:X15".
        /// </summary>
        public IEnumerable<string> GetWordBitExtractionAddress
        {
            get
            {
                var bitExtractionAddress = new List<string>();

                for (var iBit = 0; iBit < 16; iBit++)
                {
                    bitExtractionAddress.Add(string.Format(CultureInfo.InvariantCulture, "{0}:X{1}", Address, iBit).ToUpperInvariant());
                }

                return bitExtractionAddress;
            }

        }

        public override bool IsConfigurationByDefault()
        {
            return true;
        }

        public override void RestoreFromMetadatas(BasePlcObject metadatas)
        {
            LoadSpecific(metadatas);
        }

        /// <summary>
        /// Only Address, Comment, Index and Symbol are carried over, so the copy starts with a null
        /// Value; SetClean is then called on the copy before it is returned.
        /// </summary>
        public override object Clone()
        {
            var result = new MemoryWord
            {
                Address = Address,
                Comment = Comment,
                Index = Index,
                Symbol = Symbol
            };

            result.SetClean();

            return result;
        }

        #endregion
    }
}
