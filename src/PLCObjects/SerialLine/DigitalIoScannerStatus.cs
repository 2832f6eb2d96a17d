/*
 * Holds the monitored boolean status of a digital I/O scanner, exposed through Value so the
 * monitoring layer can read and write it. The MonitorableValue attribute and
 * MonitorableValueHelper provide that access. The object has no child entities, so every deep
 * dirty or deep clean call just forwards to its own flags. Load and RestoreFromMetadatas copy base
 * state only when the source is the same type. Clone copies identity fields and usages but leaves
 * the runtime value unset.
 */
using System;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper.Exceptions;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.LanguageModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine
{
    public class DigitalIoScannerStatus: BasePlcObject, IMonitorableSingleObject, ICloneable
    {
        public const string ValuePropertyName = "Value";
        private bool? _value = new bool?();

        [MonitorableValue(MonitoredItem.Program, AccessRight.ReadWrite, ValuePropertyName, "", TypeClass.BOOL)]
        public bool? Value
        {
            get
            {
                return this._value;
            }

            set
            {
                bool? nullable = this._value;
                bool? nullable2 = value;

                // Both comparisons are needed because GetValueOrDefault turns null into false.
                // Setting false over null differs only in HasValue, and it must still notify.
                if ((nullable.GetValueOrDefault() != nullable2.GetValueOrDefault()) || (nullable.HasValue != nullable2.HasValue))
                {
                    this._value = value;
                    RaisePropertyChanged(DigitalIoScannerStatus.ValuePropertyName, false, true);
                }
            }
        }

        ///<inheritdoc />
        public string MonitorableObjectPropertyName
        {
            get { return ValuePropertyName; }
        }

        public void ResetRuntimeValues(string param = null)
        {
            MonitorableValueHelper.ResetMonitorableValues(this, null);
        }

        ///<inheritdoc />
        public string GetRuntimeValue()
        {
            // The name comes from ValuePropertyName, the same constant used by the attribute and
            // by MonitorableObjectPropertyName.
            return MonitorableValueHelper.GetMonitorableValue(this, DigitalIoScannerStatus.ValuePropertyName);
        }

        ///<inheritdoc />
        public override void SetDeepClean()
        {
            this.SetClean();
        }

        ///<inheritdoc />
        public override bool IsDeepDirty()
        {
            return base.Dirty;
        }

        ///<inheritdoc />
        public override bool IsLocalDeepDirty()
        {
            return LocalDirty;
        }

        ///<inheritdoc />
        public override void SetLocalDeepClean()
        {
            SetLocalClean();
        }

        ///<inheritdoc />
        public override void Load(BaseEntity source)
        {
            DigitalIoScannerStatus deviceStatus = source as DigitalIoScannerStatus;
            // A source of any other type is ignored and leaves this object unchanged.
            if (deviceStatus != null)
            {
                base.Load(deviceStatus);
            }
        }

        ///<inheritdoc />
        public override bool IsConfigurationByDefault()
        {
            return true;
        }


        ///<inheritdoc />
        public override void RestoreFromMetadatas(BasePlcObject metadatas)
        {
            var objectInformationsMetaData = metadatas as DigitalIoScannerStatus;
            if (objectInformationsMetaData != null)
            {
                base.Load(objectInformationsMetaData);
            }
        }

        /// <inheritdoc />
        public override object Clone()
        {
            // The new object starts with a null Value, because only Address, Comment, Symbol,
            // Index and the usages are copied.
            var objectClone = new DigitalIoScannerStatus();

            objectClone.Address = Address;
            objectClone.Comment = Comment;
            objectClone.Symbol = Symbol;
            objectClone.Index = Index;

            // The usages are deep-copied first, then added to the clone one by one through
            // AddUsage.
            foreach (var itemCopy in DeepCopyHelper.DeepCopy<string>(Usages))
            {
                objectClone.AddUsage(itemCopy);
            }

            // The clone is marked clean after all the copying, so it starts out unmodified
            // whatever the assignments did to its flags.
            objectClone.SetClean();
            return objectClone;
        }
    }
}
