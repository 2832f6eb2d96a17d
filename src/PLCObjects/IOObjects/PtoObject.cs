using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects
{
    using System;

    /// <summary>
    /// class PTO object
    /// </summary>
    [Serializable]
    public class PtoObject : ConfigurationParametersContainerBase
    {
        #region Fields

        /// <summary>
        /// Gets the output mode
        /// </summary>
        public const string OutputModePropertyName = "OutputMode";

        /// <summary>
        /// Gets the output mode first output
        /// </summary>
        public const string OutputModeFirstOutputPropertyName = "OutputModeFirstOutput";

        /// <summary>
        /// Gets the output mode second output
        /// </summary>
        public const string OutputModeSecondOutputPropertyName = "OutputModeSecondOutput";

        /// <summary>
        /// Gets the backlash compensation
        /// </summary>
        public const string BacklashCompensationPropertyName = "BacklashCompensation";

        /// <summary>
        /// Gets the Software Limits enable
        /// </summary>
        public const string SoftwareLimitsEnablePropertyName = "SoftwareLimitsEnable";

        /// <summary>
        /// Gets the Software Low limit
        /// </summary>
        public const string SoftwareLowLimitPropertyName = "SoftwareLowLimit";

        /// <summary>
        /// Gets the Software high limit
        /// </summary>
        public const string SoftwareHighLimitPropertyName = "SoftwareHighLimit";

        /// <summary>
        /// Gets the velocity MAX
        /// </summary>
        public const string MaximumVelocityPropertyName = "MaximumVelocity";

        /// <summary>
        /// Gets the velocity START
        /// </summary>
        public const string StartVelocityPropertyName = "StartVelocity";

        /// <summary>
        ///  Gets the velocity STOP
        /// </summary>
        public const string StopVelocityPropertyName = "StopVelocity";

        /// <summary>
        /// Gets the Acceleration Max
        /// </summary>
        public const string MaximumAccelerationPropertyName = "MaximumAcceleration";

        /// <summary>
        /// Gets the Deceleration Max
        /// </summary>
        public const string MaximumDecelerationPropertyName = "MaximumDeceleration";

        /// <summary>
        /// Gets the Fast Stop Deceleration
        /// </summary>
        public const string FastStopDecelerationPropertyName = "FastStopDeceleration";

        /// <summary>
        /// Gets the RefInput enable
        /// </summary>
        public const string RefInputEnablePropertyName = "RefInputEnable";

        /// <summary>
        /// Gets the RefInput type
        /// </summary>
        public const string RefInputTypePropertyName = "RefInputType";

        /// <summary>
        /// Gets the HomeInput/RefInput address
        /// </summary>
        public const string RefInputPropertyName = "RefInput";


        /// <summary>
        /// zphase input enabled
        /// </summary>
        public const string ZPhaseInputEnablePropertyName = "ZPhaseInputEnable";

        /// <summary>
        /// Gets the ZPhaseInput type
        /// </summary>
        public const string ZPhaseInputTypePropertyName = "ZPhaseInputType";

        /// <summary>
        /// Gets the ZPhaseInput address
        /// </summary>
        public const string ZPhaseInputPropertyName = "ZPhaseInput";

        /// <summary>
        /// Gets the Probe input enable
        /// </summary>
        public const string ProbeInputEnablePropertyName = "ProbeInputEnable";

        /// <summary>
        /// Gets the Probe input
        /// </summary>
        public const string ProbeInputPropertyName = "ProbeInput";

        /// <summary>
        /// PTO minimum Velocity value
        /// </summary>
        public const uint VelocityMinValue = 0;

        /// <summary>
        /// PTO maximum Velocity value
        /// </summary>
        public const uint VelocityMaxValue = 100000;

        /// <summary>
        /// PTO minimum Acceleration value
        /// </summary>
        public const uint AccelerationMinValue = 1;

        /// <summary>
        /// PTO maximum Acceleration value
        /// </summary>
        public const uint AccelerationMaxValue = 100000;

        /// <summary>
        /// PTO minimum Deceleration value
        /// </summary>
        public const uint DecelerationMinValue = 1;

        /// <summary>
        /// PTO maximum Deceleration value
        /// </summary>
        public const uint DecelerationMaxValue = 100000;

        /// <summary>
        /// PTO Default Fast Stop value
        /// </summary>
        public const uint FastStopDefaultValue = 5000;

        /// <summary>
        /// The output mode enum
        /// </summary>
        private PtoOutputMode outputMode;

        /// <summary>
        /// The backlash compensation value
        /// </summary>
        private ushort _backlashCompensation;

        /// <summary>
        /// if the software limits are enabled or not
        /// </summary>
        private bool isSoftwareLimitsEnable;

        /// <summary>
        /// value of the Software Low Limit
        /// </summary>
        private int softwareLowLimit;

        /// <summary>
        /// value of the Software high Limit
        /// </summary>
        private int softwareHighLimit;

        /// <summary>
        /// value of the MaximumVelocity
        /// </summary>
        private uint maximumVelocity;

        /// <summary>
        /// value of the Start Velocity
        /// </summary>
        private uint startVelocity;

        /// <summary>
        /// value of the StopVelocity Property
        /// </summary>
        private uint stopVelocity;

        /// <summary>
        /// value of the MaximumAcceleration Property
        /// </summary>
        private uint maximumAcceleration;

        /// <summary>
        /// value of MaximumDeceleration Property
        /// </summary>
        private uint maximumDeceleration;

        /// <summary>
        /// value of FastStopDeceleration Property
        /// </summary>
        private uint fastStopDeceleration;

        /// <summary>
        /// value of RefInputEnable Property
        /// </summary>
        private bool isRefInputEnable;

        /// <summary>
        /// value of RefInputType Property
        /// </summary>
        private PtoRefInputType refInputType;

        /// <summary>
        /// value of z phase input enabled
        /// </summary>
        private bool _isZPhaseInputEnabled;

        /// <summary>
        /// value of ZPhaseInputType Property
        /// </summary>
        private PtoRefInputType _zPhaseInputType;

        /// <summary>
        /// value of ProbeInputEnable Property
        /// </summary>
        private bool isProbeInputEnable;

        /// <summary>
        /// value of OutputModeFirstOutput Property
        /// </summary>
        private string _outputModeFirstOutput;

        /// <summary>
        /// value of OutputModeSecondOutput Property
        /// </summary>
        private string _outputModeSecondOutput;

        /// <summary>
        /// value of RefInput Property
        /// </summary>
        private string _refInput;

        /// <summary>
        /// value of ZPhaseInput Property
        /// </summary>
        private string _zPhaseInput;

        /// <summary>
        /// value of ProbeInput Property
        /// </summary>
        private string _probeInput;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="PtoObject" /> class.
        /// </summary>
        public PtoObject()
        {
            //// Set default values
            this.ResetToDefault();

            // ResetToDefault goes through the setters, which mark the object dirty, so a fresh
            // object is made clean here.
            this.SetClean();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the Output mode property
        /// </summary>
        /// <value>
        /// The mode
        /// </value>
        [Cloneable]
        [DefaultValue(PtoOutputMode.PulseDirection)]
        [PropertyIdentifier(OutputModePropertyName)]
        public PtoOutputMode OutputMode
        {
            get
            {
                return this.outputMode;
            }

            set
            {
                // No equality check here: assigning the same value still raises a change and marks
                // the object dirty. The same holds for every setter in this class except
                // BacklashCompensation.
                this.outputMode = value;
                this.RaisePropertyChanged(OutputModePropertyName, true);
            }
        }

        /// <summary>
        /// Gets or sets the output mode first output value
        /// </summary>
        /// <value>
        /// The first output.
        /// </value>
        [PropertyIdentifier(OutputModeFirstOutputPropertyName)]
        [Cloneable]
        public string OutputModeFirstOutput
        {
            get
            {
                return this._outputModeFirstOutput;
            }

            set
            {
                this._outputModeFirstOutput = value;
                this.RaisePropertyChanged(OutputModeFirstOutputPropertyName, true);
            }
        }

        /// <summary>
        /// Gets or sets the output mode second output value
        /// </summary>
        /// <value>
        /// The second output.
        /// </value>
        [PropertyIdentifier(OutputModeSecondOutputPropertyName)]
        [Cloneable]
        public string OutputModeSecondOutput
        {
            get
            {
                return this._outputModeSecondOutput;
            }

            set
            {
                this._outputModeSecondOutput = value;
                this.RaisePropertyChanged(OutputModeSecondOutputPropertyName, true);
            }
        }

        /// <summary>
        /// Gets or sets the BacklashCompensation property
        /// </summary>
        /// <value>
        /// The Back Lash Compesation
        /// </value>
        [DefaultValue(0)]
        [Cloneable]
        [PropertyIdentifier(BacklashCompensationPropertyName)]
        public ushort BacklashCompensation
        {
            get
            {
                return this._backlashCompensation;
            }

            set
            {
                // Unlike the other setters, an unchanged value raises nothing and leaves the dirty
                // state alone.
                if (this._backlashCompensation != value)
                {
                    this._backlashCompensation = value;
                    this.RaisePropertyChanged(BacklashCompensationPropertyName, true);
                }
            }
        }

        /// <summary>
        /// Gets or sets the software limits enables property
        /// </summary>
        /// <value>
        /// Whether the software limits are enabled.
        /// </value>
        [DefaultValue(true)]
        [PropertyIdentifier(SoftwareLimitsEnablePropertyName)]
        [Cloneable]
        public bool SoftwareLimitsEnable
        {
            get
            {
                return this.isSoftwareLimitsEnable;
            }

            set
            {
                this.isSoftwareLimitsEnable = value;
                this.RaisePropertyChanged(SoftwareLimitsEnablePropertyName, true);
            }
        }

        /// <summary>
        /// Gets or sets the SoftwareLowLimit property
        /// </summary>
        /// <value>
        /// The software low limit.
        /// </value>
        [PropertyIdentifier(SoftwareLowLimitPropertyName)]
        [DefaultValue(Int32.MinValue)]
        [Cloneable]
        public int SoftwareLowLimit
        {
            get
            {
                return this.softwareLowLimit;
            }

            set
            {
                this.softwareLowLimit = value;
                this.RaisePropertyChanged(SoftwareLowLimitPropertyName, true);
            }
        }

        /// <summary>
        /// Gets or sets the SoftwareHighLimit property
        /// </summary>
        /// <value>
        /// The software high limit.
        /// </value>
        [PropertyIdentifier(SoftwareHighLimitPropertyName)]
        [DefaultValue(Int32.MaxValue)]
        [Cloneable]
        public int SoftwareHighLimit
        {
            get
            {
                return this.softwareHighLimit;
            }

            set
            {
                this.softwareHighLimit = value;
                this.RaisePropertyChanged(SoftwareHighLimitPropertyName, true);
            }
        }

        /// <summary>
        /// Gets or sets the MaximumVelocity property
        /// </summary>
        /// <value>
        /// The maximum velocity.
        /// </value>
        [DefaultValue(PtoObject.VelocityMaxValue)]
        [Cloneable]
        [PropertyIdentifier(MaximumVelocityPropertyName)]
        [RangeValue(PtoObject.VelocityMinValue, PtoObject.VelocityMaxValue)]
        public uint MaximumVelocity
        {
            get
            {
                return this.maximumVelocity;
            }

            set
            {
                this.maximumVelocity = value;
                this.RaisePropertyChanged(MaximumVelocityPropertyName, true);
            }
        }

        /// <summary>
        /// Gets or sets the StartVelocity property
        /// </summary>
        /// <value>
        /// The start velocity.
        /// </value>
        [Cloneable]
        [DefaultValue(0)]
        [PropertyIdentifier(StartVelocityPropertyName)]
        [RangeValue(PtoObject.VelocityMinValue, PtoObject.VelocityMaxValue)]
        public uint StartVelocity
        {
            get
            {
                return this.startVelocity;
            }

            set
            {
                this.startVelocity = value;
                this.RaisePropertyChanged(StartVelocityPropertyName, true);
            }
        }


        /// <summary>
        /// Gets or sets the StopVelocity property
        /// </summary>
        /// <value>
        /// The stop velocity.
        /// </value>
        [Cloneable]
        [DefaultValue(0)]
        [PropertyIdentifier(StopVelocityPropertyName)]
        [RangeValue(PtoObject.VelocityMinValue, PtoObject.VelocityMaxValue)]
        public uint StopVelocity
        {
            get
            {
                return this.stopVelocity;
            }

            set
            {
                this.stopVelocity = value;
                this.RaisePropertyChanged(StopVelocityPropertyName, true);
            }
        }

        /// <summary>
        /// Gets or sets the MaximumAcceleration property
        /// </summary>
        /// <value>
        /// The maximum acceleration.
        /// </value>
        [Cloneable]
        [DefaultValue(PtoObject.AccelerationMaxValue)]
        [PropertyIdentifier(MaximumAccelerationPropertyName)]
        [RangeValue(PtoObject.AccelerationMinValue, PtoObject.AccelerationMaxValue)]
        public uint MaximumAcceleration
        {
            get
            {
                return this.maximumAcceleration;
            }

            set
            {
                this.maximumAcceleration = value;
                this.RaisePropertyChanged(MaximumAccelerationPropertyName, true);
            }
        }


        /// <summary>
        /// Gets or sets the MaximumDeceleration property
        /// </summary>
        /// <value>
        /// The maximum deceleration.
        /// </value>
        [PropertyIdentifier(MaximumDecelerationPropertyName)]
        [RangeValue(PtoObject.DecelerationMinValue, PtoObject.DecelerationMaxValue)]
        [DefaultValue(PtoObject.DecelerationMaxValue)]
        [Cloneable]
        public uint MaximumDeceleration
        {
            get
            {
                return this.maximumDeceleration;
            }

            set
            {
                this.maximumDeceleration = value;
                this.RaisePropertyChanged(MaximumDecelerationPropertyName, true);
            }
        }

        /// <summary>
        /// Gets or sets the FastStopDeceleration property
        /// </summary>
        /// <value>
        /// The fast stop deceleration.
        /// </value>
        [PropertyIdentifier(FastStopDecelerationPropertyName)]
        [RangeValue(PtoObject.DecelerationMinValue, PtoObject.DecelerationMaxValue)]
        [Cloneable]
        [DefaultValue(FastStopDefaultValue)]
        public uint FastStopDeceleration
        {
            get
            {
                return this.fastStopDeceleration;
            }

            set
            {
                this.fastStopDeceleration = value;
                this.RaisePropertyChanged(FastStopDecelerationPropertyName, true);
            }
        }

        /// <summary>
        /// Gets or sets the RefInputEnable property
        /// </summary>
        /// <value>
        /// Whether the reference input is enabled.
        /// </value>
        [Cloneable]
        [DefaultValue(false)]
        [PropertyIdentifier(RefInputEnablePropertyName)]
        public bool RefInputEnable
        {
            get
            {
                return this.isRefInputEnable;
            }

            set
            {
                this.isRefInputEnable = value;
                this.RaisePropertyChanged(RefInputEnablePropertyName, true);
            }
        }


        /// <summary>
        /// Gets or sets the RefInputType property
        /// </summary>
        /// <value>
        /// The reference input type.
        /// </value>
        [Cloneable]
        [DefaultValue(JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums.PtoRefInputType.NormallyOpened)]
        [PropertyIdentifier(RefInputTypePropertyName)]
        public PtoRefInputType RefInputType
        {
            get
            {
                return this.refInputType;
            }

            set
            {
                this.refInputType = value;
                this.RaisePropertyChanged(RefInputTypePropertyName, true);
            }
        }

        /// <summary>
        /// Gets or sets the reference input value
        /// </summary>
        /// <value>
        /// The reference input.
        /// </value>
        [Cloneable]
        [DefaultValue("NotUsed")]
        [PropertyIdentifier(RefInputPropertyName)]
        public string RefInput
        {
            get
            {
                return this._refInput;
            }

            set
            {
                this._refInput = value;
                this.RaisePropertyChanged(RefInputPropertyName, true);
            }
        }

        /// <summary>
        /// Gets or sets the zphase input enable value
        /// </summary>
        /// <value>
        /// Whether the zphase input is enabled.
        /// </value>
        [Cloneable]
        [DefaultValue(false)]
        [PropertyIdentifier(ZPhaseInputEnablePropertyName)]
        public bool ZPhaseInputEnable
        {
            get
            {
                return this._isZPhaseInputEnabled;
            }

            set
            {
                this._isZPhaseInputEnabled = value;
                this.RaisePropertyChanged(ZPhaseInputEnablePropertyName, true);
            }
        }

        /// <summary>
        /// Gets or sets the zphase input type value
        /// </summary>
        /// <value>
        /// The zphase input type.
        /// </value>
        [Cloneable]
        [DefaultValue(JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums.PtoRefInputType.NormallyOpened)]
        [PropertyIdentifier(ZPhaseInputTypePropertyName)]
        public PtoRefInputType ZPhaseInputType
        {
            get
            {
                return this._zPhaseInputType;
            }

            set
            {
                this._zPhaseInputType = value;
                this.RaisePropertyChanged(ZPhaseInputTypePropertyName, true);
            }
        }

        /// <summary>
        /// Gets or sets the zphase input value
        /// </summary>
        /// <value>
        /// The zphase input.
        /// </value>
        [Cloneable]
        [DefaultValue("NotUsed")]
        [PropertyIdentifier(ZPhaseInputPropertyName)]
        public string ZPhaseInput
        {
            get
            {
                return this._zPhaseInput;
            }

            set
            {
                this._zPhaseInput = value;
                this.RaisePropertyChanged(ZPhaseInputPropertyName, true);
            }
        }

        /// <summary>
        /// Gets or sets the ProbeInputEnabled property
        /// </summary>
        /// <value>
        /// Whether the probe input is enabled.
        /// </value>
        [PropertyIdentifier(ProbeInputEnablePropertyName)]
        [DefaultValue(false)]
        [Cloneable]
        public bool ProbeInputEnable
        {
            get
            {
                return this.isProbeInputEnable;
            }

            set
            {
                this.isProbeInputEnable = value;
                this.RaisePropertyChanged(ProbeInputEnablePropertyName, true);
            }
        }

        /// <summary>
        /// Gets or sets the probe input value
        /// </summary>
        /// <value>
        /// The probe input.
        /// </value>
        [DefaultValue("NotUsed")]
        [Cloneable]
        [PropertyIdentifier(ProbeInputPropertyName)]
        public string ProbeInput
        {
            get
            {
                return this._probeInput;
            }

            set
            {
                this._probeInput = value;
                this.RaisePropertyChanged(ProbeInputPropertyName, true);
            }
        }

        #endregion

        /// <summary>
        /// Creates the new.
        /// </summary>
        /// <returns>Copy of the current PTO</returns>
        protected override ConfigurationParametersContainerBase CreateNew()
        {
            // This gives the base class a fresh PtoObject with defaults applied and a clean state.
            return new PtoObject();
        }

        #region Clean Handling

        /// <summary>
        /// Method used to set every single object to IsDirty state.
        /// </summary>
        public override void SetDeepClean()
        {
            this.SetClean();
        }

        /// <summary>
        /// Method used to know if every single object is IsDirty.
        /// </summary>
        /// <returns>
        /// True if object or one of its single child are Dirty, False otherwise.
        /// </returns>
        public override bool IsDeepDirty()
        {
            return this.Dirty;
        }

        #endregion

        /// <summary>
        /// Loads the Pto instance based on the input provided.
        /// </summary>
        /// <param name="source">
        /// The source of the input for the pto.
        /// </param>
        public override void Load(BaseEntity source)
        {
            PtoObject loadSource = source as PtoObject;

            if (loadSource != null)
            {
                // Every property is copied through its setter, so a Load marks the object dirty
                // and raises each change, even when the values are equal.
                this.OutputMode = loadSource.OutputMode;
                this.OutputModeFirstOutput = loadSource.OutputModeFirstOutput;
                this.OutputModeSecondOutput = loadSource.OutputModeSecondOutput;
                this.BacklashCompensation = loadSource.BacklashCompensation;
                this.SoftwareLimitsEnable = loadSource.SoftwareLimitsEnable;
                this.SoftwareLowLimit = loadSource.SoftwareLowLimit;
                this.SoftwareHighLimit = loadSource.SoftwareHighLimit;
                this.MaximumVelocity = loadSource.MaximumVelocity;
                this.StartVelocity = loadSource.StartVelocity;
                this.StopVelocity = loadSource.StopVelocity;
                this.MaximumAcceleration = loadSource.MaximumAcceleration;
                this.MaximumDeceleration = loadSource.MaximumDeceleration;
                this.FastStopDeceleration = loadSource.FastStopDeceleration;
                this.RefInputEnable = loadSource.RefInputEnable;
                this.RefInputType = loadSource.RefInputType;
                this.RefInput = loadSource.RefInput;
                this.ZPhaseInputEnable = loadSource.ZPhaseInputEnable;
                this.ZPhaseInputType = loadSource.ZPhaseInputType;
                this.ZPhaseInput = loadSource.ZPhaseInput;
                this.ProbeInputEnable = loadSource.ProbeInputEnable;
                this.ProbeInput = loadSource.ProbeInput;
            }
        }

        #region Clean Handling

        /// <summary>
        /// Method used to know if the object or one of its single child are Dirty in local mode.
        /// Local mode is meaning only the object, lists are not checked within this methods (used for "running" UoW for instance)
        /// </summary>
        /// <returns>
        /// True if object or one of its single child are Dirty, False otherwise.
        /// </returns>
        public override bool IsLocalDeepDirty()
        {
            return this.LocalDirty;
        }

        /// <summary>
        /// When the save is done, we need to clean everything (are we have to)
        /// Method used to set every single object to IsDirty state in local mode.
        /// Local mode is meaning only the object, lists are not checked within this methods (used for "running" UoW for instance)
        /// </summary>
        public override void SetLocalDeepClean()
        {
            this.SetLocalClean();
        }

        #endregion

    }
}
