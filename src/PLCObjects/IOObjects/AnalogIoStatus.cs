using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper.Exceptions;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;
using JaldeMex.Automation.SoMachineBasic.LanguageModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects
{
    /// <summary>
    /// This class represents an AnalogIo Status
    /// </summary>
    public class AnalogIoStatus : BasePlcObject, IMonitorableSingleObject, IWritableValue<Int16>, IWordBitExtraction
    {
        #region Monitored Variable

        /// <summary>
        /// The Value Property Name
        /// </summary>
        public const string ValuePropertyName = "Value";

        /// <summary>
        /// Value variable
        /// </summary>
        [MonitorableField(
            MonitoredItem.Program,
            AccessRight.ReadWrite,
            ValuePropertyName,
            "",
                   TypeClass.INT)]
        private Int16? _value;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="AnalogIoStatus"/> class.
        /// </summary>
        public AnalogIoStatus()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AnalogIoStatus"/> class with the specified analog IO.
        /// </summary>
        /// <param name="analogIo">
        /// The analog io.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Represented behavior")]
        public AnalogIoStatus(AnalogIO analogIo)
        {
            // A null or empty address leaves Address unset, so any later Address use depends on
            // the base default. The analogIo argument itself must not be null.
            if (!string.IsNullOrEmpty(analogIo.Address))
            {
                // Input and output word addresses are rewritten to their status form. For example,
                // "%IW0.1" becomes "%IWS0.1" and "%QW0.2" becomes "%QWS0.2".
                if (AddressParser.ItsOperandMask(analogIo.Address).Equals("%IW"))
                {
                    // Replace changes every occurrence of the prefix in the string, not only the
                    // leading one.
                    this.Address = analogIo.Address.Replace("%IW", "%IWS");
                }
                else if (AddressParser.ItsOperandMask(analogIo.Address).Equals("%QW"))
                {
                    this.Address = analogIo.Address.Replace("%QW", "%QWS");
                }
                else
                {
                    this.Address = analogIo.Address;
                }
            }
        }

        #endregion Constructor

        #region IMonitorableObject Members

        /// <summary>
        /// Gets the name of PropertyName of the BaseObject
        /// </summary>
        /// <value>
        /// The name of PropertyName of the BaseObject
        /// </value>
        public string MonitorableObjectPropertyName
        {
            get { return AnalogIoStatus.ValuePropertyName; }
        }

        /// <summary>
        /// Gets or sets the Value property
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        [MonitorableValue(
            MonitoredItem.Program,
            AccessRight.ReadWrite,
            ValuePropertyName,
            "",
            TypeClass.INT)]
        public Int16? Value
        {
            get
            {
                return this._value;
            }

            set
            {
                Int16? currentvalue = this._value;
                Int16? newValue = value;
                // Nullable comparison treats null and a value as different and two nulls as equal.
                // The change is raised only on a real transition, including to or from null.
                if (currentvalue != newValue)
                {
                    this._value = value;
                    // The false flag passed with this runtime value differs from the true used by
                    // configuration properties elsewhere.
                    RaisePropertyChanged(AnalogIoStatus.ValuePropertyName, false);
                }
            }
        }

        /// <summary>
        /// Reset the runtime value
        /// </summary>
        /// <param name="param">The input param.</param>
        public void ResetRuntimeValues(string param = null)
        {
            // The param argument is ignored and every monitorable value of this object is reset.
            MonitorableValueHelper.ResetMonitorableValues(this, null);
        }

        /// <summary>
        /// Gets the runtime value
        /// </summary>
        /// <returns>The runtime value</returns>
        public string GetRuntimeValue()
        {
            return MonitorableValueHelper.GetMonitorableValue(this, ValuePropertyName);
        }

        #endregion

        #region IWritableObject Members

        /// <summary>
        /// gets a value indicating whether monitorable object can be written (Whether address is %Q)
        /// </summary>
        public bool CanWrite
        {
            // Only output status words (%QWS...) are writable. Any input address gives false, and
            // a null Address throws here.
            get { return this.Address.StartsWith("%Q"); }
        }

        #endregion

        #region IWordBitExtraction

        /// <summary>
        /// Gets the word bit extractions.
        /// </summary>
        /// <value>
        /// The word bit extractions.
        /// </value>
        public IEnumerable<string> GetWordBitExtractionAddress
        {
            get
            {
                    List<string> list = new List<string>();
                // One entry is produced per bit of the 16-bit word, 0 through 15. For example,
                // "%IWS0.1:X0" up to "%IWS0.1:X15".
                for (int i = 0; i < 16; i++)
                {
                    // The invariant culture and ToUpperInvariant keep the generated addresses
                    // identical on every system locale.
                    list.Add(string.Format(CultureInfo.InvariantCulture, "{0}:X{1}", this.Address, i).ToUpperInvariant());
                }

                return list;
            }
        }

        #endregion

        /// <summary>
        /// Sets the deep clean.
        /// </summary>
        public override void SetDeepClean()
        {
            this.SetClean();
        }

        /// <summary>
        /// Determines whether [is deep dirty].
        /// </summary>
        /// <returns><c>true</c> if [is deep dirty]; otherwise, <c>false</c>.</returns>
        public override bool IsDeepDirty()
        {
            return this.Dirty;
        }

        /// <summary>
        /// Determines whether [is local deep dirty].
        /// </summary>
        /// <returns><c>true</c> if [is local deep dirty]; otherwise, <c>false</c>.</returns>
        public override bool IsLocalDeepDirty()
        {
            return this.LocalDirty;
        }

        /// <summary>
        /// Sets the local deep clean.
        /// </summary>
        public override void SetLocalDeepClean()
        {
            this.SetLocalClean();
        }

        /// <summary>
        /// Loads the specified source.
        /// </summary>
        /// <param name="source">The source.</param>
        public override void Load(BaseEntity source)
        {
            AnalogIoStatus obj = source as AnalogIoStatus;

            if (obj != null)
            {
                // A source of any other type is ignored silently and nothing is copied.
                base.Load(obj);
            }
        }

        /// <summary>
        /// Returns whether or not current device configuration is default. This test has to be done property by property
        /// </summary>
        /// <returns>True or False</returns>
        public override bool IsConfigurationByDefault()
        {
            return true;
        }

        /// <summary>
        /// Initializes the specified <see cref="CommonObject"/> with the specified Metadata.
        /// </summary>
        /// <param name="metadatas">The Metadata.</param>
        /// <see cref="CommonObject"/>
        public override void RestoreFromMetadatas(BasePlcObject metadatas)
        {
            AnalogIoStatus ioStatus = metadatas as AnalogIoStatus;

            if (ioStatus != null)
            {
                base.Load(ioStatus);
            }
        }

        /// <summary>
        /// Clones the object and returns a newly created one
        /// </summary>
        public override object Clone()
        {
            // Address, Comment, Symbol, Index and usages are copied, but the monitored Value is
            // not, so the clone starts with a null value.
            var analogIoStatus = new AnalogIoStatus
                {
                    Address = this.Address,
                    Comment = this.Comment,
                    Symbol = this.Symbol,
                    Index = this.Index
                };

            // The usages are deep-copied first so the clone shares no list with this instance.
            foreach (string usage in DeepCopyHelper.DeepCopy(this.Usages))
            {
                analogIoStatus.AddUsage(usage);
            }

            // The clone starts clean, because building it through property setters would otherwise
            // mark it dirty.
            analogIoStatus.SetClean();

            return analogIoStatus;
        }
    }
}
