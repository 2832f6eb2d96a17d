/*
 * Models a 32-bit integer memory word with a nullable, monitorable value, on the MemoryObject
 * base. The setter stores the value and raises a "Value" notification only on a real change, and a
 * switch between null and non-null counts as one. Runtime reset and readout go through
 * MonitorableValueHelper under the same property name, and metadata restore goes through the base
 * LoadSpecific.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects
{
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;
    using System;

    [Serializable]
    public class MemoryDoubleWord : MemoryObject, IWritableValue<int>, IWritableObject
    {
        /// <summary>
        /// Used for the change notification, the monitoring readout and
        /// MonitorableObjectPropertyName alike; keep it in step with the "Value" attribute
        /// literals.
        /// </summary>
        public const string ValuePropertyName = "Value";

        [MonitorableField(MonitoredItem.Program, AccessRight.ReadWrite, "Value", "", LanguageModel.TypeClass.DINT)]
        private int? _value = null;

        public string MonitorableObjectPropertyName
        {
            get
            {
                return MemoryDoubleWord.ValuePropertyName;
            }
        }

        [MonitorableValue(MonitoredItem.Program, AccessRight.ReadWrite, "Value", "", LanguageModel.TypeClass.DINT)]
        public int? Value
        {
            get
            {
                return this._value;
            }

            set
            {
                var oldValue = this._value;
                var newValue = value;
                // The second clause runs only when both values are non-null, so newValue.Value is
                // safe to read there. For example, old 5 and new 5 raises nothing, old 5 and new
                // null raises the event, and old null and new 0 raises it, because 0 is not null.
                if (((oldValue == null) != (newValue == null))
                    || (oldValue != null) && !oldValue.Value.Equals(newValue.Value))
                {
                    this._value = value;
                    // Notifies after assignment, so handlers see the new value.
                    this.RaisePropertyChanged(MemoryDoubleWord.ValuePropertyName, false, true);
                }
            }
        }

        public bool CanWrite
        {
            get
            {
                return true;
            }
        }

        public void ResetRuntimeValues(string param = null)
        {
            MonitorableValueHelper.ResetMonitorableValues(this, null);
        }

        public string GetRuntimeValue()
        {
            return MonitorableValueHelper.GetMonitorableValue(this, MemoryDoubleWord.ValuePropertyName);
        }

        public override bool IsConfigurationByDefault()
        {
            return true;
        }

        public override void RestoreFromMetadatas(BasePlcObject metadatas)
        {
            // Metadata restore uses LoadSpecific from the base class rather than a Load override
            // in this class.
            this.LoadSpecific(metadatas);
        }
    }
}
