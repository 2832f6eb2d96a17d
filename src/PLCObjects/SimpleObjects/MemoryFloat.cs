/*
 * Models a single-precision float memory word with a nullable, monitorable value, on the
 * MemoryObject base. A "Value" notification is raised only when the lifted inequality reports a
 * change. Runtime reset and readout go through MonitorableValueHelper by property name, and
 * metadata restore goes through the base LoadSpecific.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects
{
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;
    using System;

    [Serializable]
    public class MemoryFloat : MemoryObject, IWritableValue<float>, IWritableObject
    {
        public const string ValuePropertyName = "Value";

        [MonitorableField(MonitoredItem.Program, AccessRight.ReadWrite, "Value", "", LanguageModel.TypeClass.REAL)]
        private float? _value = null;

        public string MonitorableObjectPropertyName
        {
            get
            {
                return MemoryFloat.ValuePropertyName;
            }
        }

        [MonitorableValue(MonitoredItem.Program, AccessRight.ReadWrite, "Value", "", LanguageModel.TypeClass.REAL)]
        public float? Value
        {
            get
            {
                return this._value;
            }

            set
            {
                var oldValue = this._value;
                var newValue = value;
                // The lifted != handles null directly: null against 0f is unequal and raises the
                // event, and 1.5f against 1.5f raises nothing. Because the float == operator is
                // used, 0f and -0f count as equal. NaN is never equal to itself, so assigning NaN
                // over a stored NaN raises the event every time.
                if (oldValue != newValue)
                {
                    this._value = value;
                    // Notifies after assignment, so handlers read the new value.
                    this.RaisePropertyChanged(MemoryFloat.ValuePropertyName, false, true);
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
            return MonitorableValueHelper.GetMonitorableValue(this, MemoryFloat.ValuePropertyName);
        }

        public override bool IsConfigurationByDefault()
        {
            return true;
        }

        public override void RestoreFromMetadatas(BasePlcObject metadatas)
        {
            // Metadata restore uses LoadSpecific from the base class.
            this.LoadSpecific(metadatas);
        }
    }
}
