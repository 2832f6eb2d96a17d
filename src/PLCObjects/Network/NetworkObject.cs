using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper.Exceptions;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;
using JaldeMex.Automation.SoMachineBasic.LanguageModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network
{
    /// <summary>
    /// Entity representing a PLC variable in Network Objects
    /// </summary>
    public class NetworkObject : BasePlcObject, IWritableValue<short>, IWordBitExtraction
    {
        #region Fields
        /// <summary>
        /// A network word variable; it can be monitored at runtime and split into 16 bit addresses.
        /// </summary>
        private short _fallbackValue;
        /// <summary>
        /// Name of the Value property
        /// </summary>
        public const string ValuePropertyName = "Value";
        /// <summary>
        /// Runtime value read from the PLC; null means no value has been read yet. It is neither
        /// cloned nor loaded.
        /// </summary>
        [MonitorableField(MonitoredItem.Program, AccessRight.ReadWrite, "Value", "", TypeClass.INT)]
        private short? _value;

        #endregion

        #region Properties

        /// <summary>
        /// Value Used when it is not possible to write in the device
        /// Only for output with binding
        /// </summary>
        [DefaultValue(0)]
        public short FallbackValue
        {
            get { return _fallbackValue; }
            set
            {
                // Notification is raised only on a real change, so setting the same value again
                // does not dirty the object.
                if (_fallbackValue != value)
                {
                    _fallbackValue = value;
                    this.RaisePropertyChanged("FallbackValue", true, true);
                }
            }
        }

        /// <summary>
        /// Object name on which we try to get the monitorable field.
        /// </summary>
        public string MonitorableObjectPropertyName
        {
            get
            {
                return ValuePropertyName;
            }
        }

        /// <summary>
        /// Value
        /// </summary>
        [MonitorableValue(MonitoredItem.Program, AccessRight.ReadWrite, "Value", "", TypeClass.INT)]
        public short? Value
        {
            get { return _value; }
            set
            {
                this._value = value;
                // The second argument differs from the other setters here, so runtime value
                // updates are not treated like configuration edits.
                this.RaisePropertyChanged(ValuePropertyName, false, true);
            }
        }

        /// <summary>
        /// Checks whether this object can be written.
        /// </summary>
        public bool CanWrite
        {
            // Only %Q addresses are writable. Address must not be null, or StartsWith throws.
            get 
            {
                return Address.StartsWith("%Q");
            }
        }

        /// <summary>
        /// Reset Task Monitoring Values
        /// </summary>
        /// <param name="param"></param>
        public void ResetRuntimeValues(string param = null)
        {
            // Clears the runtime values; param is not used.
            MonitorableValueHelper.ResetMonitorableValues(this);
        }

        /// <summary>
        /// Returns the value of a monitorable object as a string.
        /// </summary>
        /// <returns>The value of this object.</returns>
        public string GetRuntimeValue()
        {
            return MonitorableValueHelper.GetMonitorableValue(this, ValuePropertyName);
        }
        #endregion

        #region IWordBitExtraction Members

        /// <summary>
        /// Gets the word bit extraction address.
        /// </summary>
        public IEnumerable<string> GetWordBitExtractionAddress
        {
            get
            {
                // A new list is built on every read, so callers can change the result without
                // touching this object.
                var bitExtractionAddress = new List<string>();

                // One entry per bit of the 16-bit word, bits 0 to 15. For example, "%QW0" gives
                // "%QW0:X0" up to "%QW0:X15", in upper case.
                for (int bitIndex = 0; bitIndex < 16; bitIndex++)
                    bitExtractionAddress.Add(string.Format(CultureInfo.InvariantCulture, "{0}:X{1}", this.Address, bitIndex).ToUpperInvariant());

                return bitExtractionAddress;
            }
        }
        #endregion

        #region BaseEntity methods to override
        /// <summary>
        /// Method called to indicate that this object is saved and has no modification
        /// to be persisted.
        /// Sets this and sub-objects to a clean state. USE ONLY IN YOUR DAL LAYER UPON ENTITY LOADING
        /// </summary>
        public override void SetDeepClean()
        {
            // This object has no sub-entities, so deep clean only cleans this object.
            this.SetClean();
        }

        /// <summary>
        /// Method indicating whether the current entity has been modified and need persistence
        /// </summary>
        public override bool IsDeepDirty()
        {
            return this.Dirty;
        }

        /// <summary>
        /// Method indicating whether the current entity has been modified and need persistence
        /// </summary>
        public override bool IsLocalDeepDirty()
        {
            return this.LocalDirty;
        }

        /// <summary>
        /// Method called to indicate that this object is saved and has no modification
        /// to be persisted.
        /// Sets this and sub-objects to a clean state. USE ONLY IN YOUR DAL LAYER UPON ENTITY LOADING
        /// </summary>
        public override void SetLocalDeepClean()
        {
            this.SetLocalClean();
        }

        /// <summary>
        /// Overriden method that loads the current object from a source NetworkObject
        /// </summary>
        /// <param name="source">source NetworkObject to load from</param>
        public override void Load(BaseEntity source)
        {
            // Shares the same logic as RestoreFromMetadatas; any source that is not a
            // NetworkObject is ignored.
            SpecificLoad(source);
        }

        private void SpecificLoad(BaseEntity source)
        {
            var networkObject = source as NetworkObject;
            if (networkObject != null)
            {
                base.Load(networkObject);
                // Only base data and FallbackValue are loaded; the runtime Value is left as it is.
                this.FallbackValue = networkObject.FallbackValue;
            }
        }

        /// <summary>
        /// Method indicating whether the current entity is default one
        /// </summary>
        public override bool IsConfigurationByDefault()
        {
            // Always reports default configuration, whatever the current values are.
            return true;
        }

        /// <summary>
        /// Method called to indicate whether the variable is defined in PLC configuration or not
        /// </summary>
        public override void RestoreFromMetadatas(BasePlcObject metadatas)
        {
            // Restores the base data and FallbackValue from the metadata object, in the same way
            // as Load.
            SpecificLoad(metadatas);
        }
        #endregion

        #region Clone

        /// <summary>
        /// Gets a clone of the current instance.
        /// </summary>
        /// <returns>The cloned instance.</returns>
        public override object Clone()
        {
            // Value is not copied, so a clone starts without a runtime value.
            NetworkObject networkObject = new NetworkObject
            {
                Address = this.Address,
                Comment = this.Comment,
                Symbol = this.Symbol,
                Index = this.Index,
                FallbackValue = this.FallbackValue
            };

            // Usages are deep-copied so that adding a usage to the clone leaves the source
            // unchanged.
            foreach (string usage in this.Usages.DeepCopy())
                networkObject.AddUsage(usage);

            // The setters above marked the clone dirty; it starts clean.
            networkObject.SetClean();
            return networkObject;
        }
        #endregion
    }
}
