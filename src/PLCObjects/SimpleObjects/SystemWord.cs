using System;
using System.Collections.Generic;
using System.Globalization;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;
using JaldeMex.Automation.SoMachineBasic.LanguageModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects
{
    /// <summary>
    /// A system word that is monitored and can be written while the controller runs.
    /// </summary>
    [Serializable]
    public class SystemWord : BasePlcObject, IWritableValue<ushort>, IWordBitExtraction
    {
        public const string ValuePropertyName = "Value";

        [MonitorableField(MonitoredItem.Program, FunctionBlocks.AccessRight.ReadWrite, ValuePropertyName, "Value", TypeClass.WORD)]
        private ushort? _value;

        #region IMonitorableObject

        public string MonitorableObjectPropertyName
        {
            get { return ValuePropertyName; }
        }

        [MonitorableValue(MonitoredItem.Program, FunctionBlocks.AccessRight.ReadWrite, ValuePropertyName, "Value", TypeClass.WORD)]
        public ushort? Value
        {
            get { return _value; }

            // Null means no value has been read. The change is raised with false, so a live value
            // does not mark the word as edited.
            set
            {
                ushort? oldValue = _value;
                if (oldValue != value)
                {
                    _value = value;
                    RaisePropertyChanged(ValuePropertyName, false);
                }
            }
        }

        /// <summary>
        /// Yields 0 when no value has been read, so 0 cannot be told apart from no value here.
        /// </summary>
        public ushort NonNullableUnsignedValue
        {
            get { return _value.HasValue ? _value.Value : (ushort) 0; }
        }

        #endregion

        #region IMonitorableSingleObject

        public bool CanWrite
        {
            get { return true; }
        }

        public void ResetRuntimeValues(string param = null)
        {
            MonitorableValueHelper.ResetMonitorableValues(this, null);
        }

        public string GetRuntimeValue()
        {
            return MonitorableValueHelper.GetMonitorableValue(this, ValuePropertyName);
        }

        #endregion


        /// <summary>
        /// Builds a fresh list of 16 upper-cased bit addresses, from X0 to X15, on every read.
        /// </summary>
        public IEnumerable<string> GetWordBitExtractionAddress
        {
            get
            {
                List<string> bitAddresses = new List<string>();
                for (int i = 0; i < 16; ++i)
                {
                    bitAddresses.Add(String.Format(CultureInfo.InvariantCulture, "{0}:X{1}", Address, i).ToUpperInvariant());
                }
                return bitAddresses;
            }
        }

        /// <summary>
        /// Always reported as default, whatever the value.
        /// </summary>
        public override bool IsConfigurationByDefault()
        {
            return true;
        }

        public override void RestoreFromMetadatas(BasePlcObject metadatas)
        {
            LoadSpecific(metadatas);
        }

        /// <summary>
        /// Counts as allocated when the base says so or when it is marked as used.
        /// </summary>
        public override bool IsAllocated
        {
            get { return base.IsAllocated || EqUsed; }
        }

        /// <summary>
        /// The live value is left out, so the copy starts with no value read.
        /// </summary>
        public override object Clone()
        {
            SystemWord clone = new SystemWord
                                   {
                                       Address = Address,
                                       Comment = Comment,
                                       Index = Index,
                                       Symbol = Symbol,
                                   };
            clone.SetClean();
            return clone;
        }

        /// <summary>
        /// Set all properties of this entity to be clean or not dirty.
        /// </summary>
        public override void SetDeepClean()
        {
            SetClean();
        }

        /// <summary>
        /// Determines whether this instance has been modified.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance is deep dirty; otherwise, <c>false</c>.
        /// </returns>
        public override bool IsDeepDirty()
        {
            return Dirty;
        }

        /// <summary>
        /// Determines whether this instance's local properties have been modified.
        /// To use only to get/send information to the designer, not save them!
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance is local deep dirty; otherwise, <c>false</c>.
        /// </returns>
        public override bool IsLocalDeepDirty()
        {
            return LocalDirty;
        }

        /// <summary>
        /// Set all local properties of this entity to be clean or not dirty.
        /// To use only to get/send information to the designer, not save them!
        /// </summary>
        public override void SetLocalDeepClean()
        {
            SetLocalClean();
        }

        public override void Load(BaseEntity source)
        {
            LoadSpecific(source);
        }

        /// <summary>
        /// Only another system word is loaded into the shared part; the live value is not copied.
        /// </summary>
        protected void LoadSpecific(BaseEntity source)
        {
            SystemWord entity = source as SystemWord;
            if (entity != null)
            {
                base.Load(entity);
            }
        }
    }
}
