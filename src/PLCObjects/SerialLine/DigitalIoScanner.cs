using System;
using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper.Exceptions;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;
using JaldeMex.Automation.SoMachineBasic.LanguageModel;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine
{
    [Serializable]
    public class DigitalIoScanner : BasePlcObject
        , IWritableValue<bool>       //indicate that we can write values in the plc from the hmi
    {
        /// <summary>
        /// Default channel name if not set
        /// </summary>
        public const string DefaultChannel = "";

        /// <summary>
        /// Default fallback when timeout since last successful message on channel
        /// </summary>
        public const int DefaultFallback = 0;

        public const string ValuePropertyName = "Value";

        #region Members

        private string _channelName;
        private short _fallbackValue;
        
        /// <summary>
        /// The field carries the same monitoring metadata as the Value property, so it is found
        /// through either.
        /// </summary>
        [MonitorableField(MonitoredItem.Program, AccessRight.ReadWrite, ValuePropertyName, "", TypeClass.BOOL)]
        private bool? _value;

        #endregion Members

        #region Properties

        /// <summary>
        /// Gets or sets the channel name.
        /// </summary>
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
        /// Gets or sets a flag indicating that we should use the fallback value when SoMachine controller cannot reach a slave. 
        /// </summary>
        [DefaultValue(DefaultFallback)]
        public short FallbackValue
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

        
        /// <summary>
        /// Gets the enable flag.
        /// </summary>
        [MonitorableValue(MonitoredItem.Program, AccessRight.ReadWrite, ValuePropertyName, "", TypeClass.BOOL)]
        public bool? Value
        {
            get { return _value; }
            set
            {
                if (_value != value)
                {
                    _value = value;
                    // Passing false keeps runtime and simulation values from marking the project
                    // as modified.
                    RaisePropertyChanged(ValuePropertyName, false);//don't track this change into the project as it is in fact a simulation value.
                }
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// The parameter is not used; every monitorable value on this object is reset.
        /// </summary>
        public void ResetRuntimeValues(string param = null)
        {
            MonitorableValueHelper.ResetMonitorableValues(this);
        }

        public string GetRuntimeValue()
        {
            return MonitorableValueHelper.GetMonitorableValue(this, ValuePropertyName);
        }

        #endregion Methods


        /// <summary>
        /// Gets the indication if this element can be writen or simulated from the hmi 
        /// </summary>
        public bool CanWrite
        {
            get
            {
                // An empty address, or an address starting with "%IN", cannot be written or
                // simulated from the HMI.
                return !String.IsNullOrEmpty(Address) && !Address.StartsWith("%IN");
            }
        }
        #region Constructors

        public DigitalIoScanner()
        {
            _channelName = DefaultChannel;
            _fallbackValue = DefaultFallback;
        }

        #endregion Constructors

        #region Overrides of BaseEntity

        /// <summary>
        /// Make the element become not dirty.
        /// </summary>
        /// <remarks>
        /// This method should be implemented as it can be called externally and should then reference itself and its sub sub level elements.
        /// <para>
        /// For instance, for a master device, setting it clean should also set all ids / input / output / analogic input / output clean.
        /// </para>
        /// </remarks>
        public override void SetDeepClean()
        {
            SetClean();
        }

        /// <summary>
        /// Check if the object is dirty
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// This method should be implemented as it can be called externally and should then reference itself and its sub sub level elements.
        /// <para>
        /// For instance, for a master device, setting it clean should also set all ids / input / output / analogic input / output clean.
        /// </para>
        /// </remarks>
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

        /// <summary>
        /// Load the source object into this element.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <remarks>
        /// This method should be used instead of the clone to have a deep clean if a deep clone is not necessary.
        /// </remarks>
        public override void Load(BaseEntity source)
        {
            // Goes through SpecificLoad so that RestoreFromMetadatas and Load share the same copy
            // rules.
            SpecificLoad(source);
        }

        private void SpecificLoad(BaseEntity source)
        {
            var src = source as DigitalIoScanner;
            // A source of any other type is ignored, including the base properties.
            if (src != null)
            {
                base.Load(src);
                // Channel and FallbackValue are copied after the base data, and their setters
                // raise notifications only when the value actually changes.
                Channel = src.Channel;
                FallbackValue = src.FallbackValue;
            }
        }

        public override void RestoreFromMetadatas(BasePlcObject metadatas)
        {
            SpecificLoad(metadatas);
        }

        public override bool IsConfigurationByDefault()
        {
            // True only while both settings still equal their declared defaults.
            return Channel == DefaultChannel &&
                   FallbackValue == DefaultFallback;
        }

        #endregion

        public override object Clone()
        {
            // Value is not copied, so a clone starts without a runtime value.
            var ret = new DigitalIoScanner
            {
                Address = Address,
                Comment = Comment,
                Symbol = Symbol,
                Index = Index,
                Channel = Channel,
                FallbackValue = FallbackValue,
            };

            // The usages are deep copied, so the clone's usage list is independent of the
            // source's.
            foreach (var usage in DeepCopyHelper.DeepCopy(Usages))
            {
                ret.AddUsage(usage);
            }
            // The initializer setters raised change notifications, so the clone is marked clean
            // before it is returned.
            ret.SetClean();
            return ret;
        }
    }
}
