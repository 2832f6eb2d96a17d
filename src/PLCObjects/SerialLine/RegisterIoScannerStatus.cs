/*
 * Holds one read-only status value of the I/O scanner as a PLC object that can be monitored. The
 * runtime value lives in a nullable short that the monitoring helpers read and reset through the
 * attributes on the field and property. The configuration side (address, comment, symbol, index,
 * usages) comes from the base. Having no sub-entities, its deep dirty and clean calls map straight
 * onto its own flags.
 */
using System;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper.Exceptions;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;
using JaldeMex.Automation.SoMachineBasic.LanguageModel;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine
{
    /// <summary>
    /// A status register of the I/O scanner (%IWNS): the state of a device or of one of its
    /// channels, read only.
    /// </summary>
    public class RegisterIoScannerStatus : BasePlcObject, IMonitorableSingleObject, ICloneable
    {
        public const string ValuePropertyName = "Value";

        [MonitorableField(MonitoredItem.Program, AccessRight.Read, ValuePropertyName, "", TypeClass.INT)]
        private short? _value;

        [MonitorableValue(MonitoredItem.Program, AccessRight.Read, ValuePropertyName, "", TypeClass.INT)]
        public short? Value
        {
            get { return _value; }
            set
            {
                // Raises a change only when the value really changes, so assigning an equal value
                // notifies nothing; null to null counts as equal.
                if (_value != value)
                {
                    _value = value;
                    RaisePropertyChanged(ValuePropertyName, false, true);
                }
            }
        }

        public string MonitorableObjectPropertyName
        {
            get { return ValuePropertyName; }
        }

        public void ResetRuntimeValues(string param = null)
        {
            // The param argument is ignored here; null is passed to the helper instead.
            MonitorableValueHelper.ResetMonitorableValues(this, null);
        }

        public string GetRuntimeValue()
        {
            return MonitorableValueHelper.GetMonitorableValue(this, ValuePropertyName);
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
            var status = source as RegisterIoScannerStatus;
            // A source of another type is ignored, leaving this object unchanged.
            if (status != null)
            {
                base.Load(status);
            }
        }

        public override bool IsConfigurationByDefault()
        {
            return true;
        }

        public override void RestoreFromMetadatas(BasePlcObject metadatas)
        {
            Load(metadatas);
        }

        public override object Clone()
        {
            // Value is not set, so a clone starts with no runtime value (null) whatever this
            // object holds.
            var clone = new RegisterIoScannerStatus
            {
                Address = Address,
                Comment = Comment,
                Symbol = Symbol,
                Index = Index
            };
            foreach (var usage in DeepCopyHelper.DeepCopy(Usages))
            {
                clone.AddUsage(usage);
            }
            // Marks the fresh copy clean, so building it through setters and AddUsage does not
            // count as an edit.
            clone.SetClean();
            return clone;
        }
    }
}
