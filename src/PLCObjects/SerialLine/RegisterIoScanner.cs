/*
 * Models one I/O scanner register as a PLC object: Channel and FallbackValue are its
 * configuration, carried over by Load, RestoreFromMetadatas and Clone, while the nullable Value is
 * the runtime value handled through monitoring. The setters raise a change notification only when
 * the value really changes. Loading goes through those same setters, so a load that alters a
 * setting notifies listeners.
 */
using System;
using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper.Exceptions;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;
using JaldeMex.Automation.SoMachineBasic.LanguageModel;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine
{
    /// <summary>
    /// A register (word) exchanged by the I/O scanner with one channel of a device: %IWN for a
    /// register read from the device, %QWN for one written to it.
    /// </summary>
    [Serializable]
    public class RegisterIoScanner : BasePlcObject, IWritableValue<short>
    {
        public const string DefaultChannel = "";
        public const int DefaultFallback = 0;
        public const string ValuePropertyName = "Value";

        private string _channelName;
        private int _fallbackValue;

        /// <summary>
        /// Nullable, so the register can hold no runtime value at all, which is distinct from a
        /// value of 0.
        /// </summary>
        [MonitorableField(MonitoredItem.Program, AccessRight.ReadWrite, ValuePropertyName, "", TypeClass.INT)]
        private short? _value;

        public RegisterIoScanner()
        {
            _channelName = DefaultChannel;
            _fallbackValue = DefaultFallback;
        }

        [DefaultValue(DefaultChannel)]
        public string Channel
        {
            get { return _channelName; }
            set
            {
                if (_channelName != value)
                {
                    _channelName = value;
                    RaisePropertyChanged("Channel");
                }
            }
        }

        /// <summary>
        /// The value an output register takes when the communication with its device is lost.
        /// </summary>
        [DefaultValue(DefaultFallback)]
        public int FallbackValue
        {
            get { return _fallbackValue; }
            set
            {
                if (_fallbackValue != value)
                {
                    _fallbackValue = value;
                    RaisePropertyChanged("FallbackValue");
                }
            }
        }

        public string MonitorableObjectPropertyName
        {
            get { return ValuePropertyName; }
        }

        [MonitorableValue(MonitoredItem.Program, AccessRight.ReadWrite, ValuePropertyName, "", TypeClass.INT)]
        public short? Value
        {
            get { return _value; }
            set
            {
                // Lifted comparison: going from null to 0 counts as a change and notifies, while
                // setting the same value twice notifies only once.
                if (_value != value)
                {
                    _value = value;
                    RaisePropertyChanged(ValuePropertyName, false);
                }
            }
        }

        public bool CanWrite
        {
            // Writable only when there is an address and it is not an input register: an address
            // starting with "%QWN" gives true, one starting with "%IWN" gives false, and a null or
            // empty address gives false.
            get { return !String.IsNullOrEmpty(Address) && !Address.StartsWith("%IWN"); }
        }

        /// <summary>
        /// The param argument is not used; the reset of this object's values is left to
        /// MonitorableValueHelper.
        /// </summary>
        public void ResetRuntimeValues(string param = null)
        {
            MonitorableValueHelper.ResetMonitorableValues(this);
        }

        public string GetRuntimeValue()
        {
            return MonitorableValueHelper.GetMonitorableValue(this, ValuePropertyName);
        }

        /// <summary>
        /// The register owns no child objects, so its deep and local-deep dirty state is simply its
        /// own flags.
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

        public override void RestoreFromMetadatas(BasePlcObject metadatas)
        {
            SpecificLoad(metadatas);
        }

        private void SpecificLoad(BaseEntity source)
        {
            // A source of any other type is ignored entirely, base properties included, so the
            // object is left unchanged.
            var src = source as RegisterIoScanner;
            if (src != null)
            {
                base.Load(src);
                Channel = src.Channel;
                FallbackValue = src.FallbackValue;
            }
        }

        public override bool IsConfigurationByDefault()
        {
            // Both settings must match their defaults; a null Channel is not equal to the empty
            // default, so it counts as configured.
            return Channel == DefaultChannel && FallbackValue == DefaultFallback;
        }

        public override object Clone()
        {
            // The runtime Value is not copied, so the clone starts with null; only identity,
            // configuration and usages are carried over.
            var ret = new RegisterIoScanner
            {
                Address = Address,
                Comment = Comment,
                Symbol = Symbol,
                Index = Index,
                Channel = Channel,
                FallbackValue = FallbackValue,
            };
            foreach (var usage in DeepCopyHelper.DeepCopy(Usages))
            {
                ret.AddUsage(usage);
            }
            // Done last, so whatever state the setters and AddUsage left behind, the clone starts
            // clean.
            ret.SetClean();
            return ret;
        }
    }
}
