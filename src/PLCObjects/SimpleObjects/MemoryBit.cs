/*
 * Models a boolean memory bit whose nullable value can be read, written and monitored, with
 * monitoring attributes on both the backing field and the property. The setter stores a new value
 * and raises a "Value" change notification only when the value really differs, and it treats a
 * switch between null and non-null as a change. Runtime reset and readout go through
 * MonitorableValueHelper under the same property name. The object has no child entities, so its
 * deep dirty-state members use its own flags. Restoring from metadata uses the same path as Load:
 * base state first, then the value.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects
{
    using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;
    using System;

    [Serializable]
    public class MemoryBit : BasePlcObject, IWritableValue<bool>, IWritableObject
    {
        /// <summary>
        /// One name serves the change notification, the monitoring readout and
        /// MonitorableObjectPropertyName; keep it in step with the "Value" literals in the
        /// attributes.
        /// </summary>
        public const string ValuePropertyName = "Value";

        [MonitorableField(MonitoredItem.Program, AccessRight.ReadWrite, "Value", "", LanguageModel.TypeClass.BOOL)]
        private bool? _value = null;

        public string MonitorableObjectPropertyName
        {
            get
            {
                return MemoryBit.ValuePropertyName;
            }
        }

        [MonitorableValue(MonitoredItem.Program, AccessRight.ReadWrite, "Value", "", LanguageModel.TypeClass.BOOL)]
        public bool? Value
        {
            get
            {
                return this._value;
            }

            set
            {
                var oldValue = this._value;
                var newValue = value;
                // The second clause runs only when both sides are non-null, so newValue.Value
                // cannot throw. For example, old null and new false raises the event, old true and
                // new true raises nothing, and old true and new false raises it.
                if (((oldValue == null) != (newValue == null))
                    || (oldValue != null) && !oldValue.Value.Equals(newValue.Value))
                {
                    this._value = value;
                    // The field is assigned before the notification, so listeners read the new
                    // value.
                    this.RaisePropertyChanged(MemoryBit.ValuePropertyName, false, true);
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
            // Reads the monitored value by the same property name that the setter notifies on.
            return MonitorableValueHelper.GetMonitorableValue(this, MemoryBit.ValuePropertyName);
        }

        public override object Clone()
        {
            return ReflectionHelper.Clone<MemoryBit>(this);
        }

        /// <summary>
        /// There are no child entities, so each deep clean and deep dirty member below forwards to
        /// this object's own state.
        /// </summary>
        public override void SetDeepClean()
        {
            this.SetClean();
        }

        public override bool IsDeepDirty()
        {
            return this.Dirty;
        }

        public override bool IsLocalDeepDirty()
        {
            return this.LocalDirty;
        }

        public override void SetLocalDeepClean()
        {
            this.SetLocalClean();
        }

        public override void Load(BaseEntity source)
        {
            // A null source or any source that is not a MemoryBit leaves this object unchanged.
            MemoryBit memoryBit = source as MemoryBit;
            if (memoryBit != null)
            {
                base.Load(memoryBit);

                // Assigning through the setter, after base state is loaded, raises a change
                // notification only if the copied value differs.
                this.Value = memoryBit.Value;
            }
        }

        public override bool IsConfigurationByDefault()
        {
            return true;
        }

        public override void RestoreFromMetadatas(BasePlcObject metadatas)
        {
            // Uses Load, so metadata that is not a MemoryBit is ignored.
            this.Load(metadatas);
        }
    }
}
