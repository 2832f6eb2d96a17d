/*
 * Models a controller's expansion module on top of DeviceObject, adding an optional flag, a
 * digital I/O functional mode, a supply holdup time and a raw configuration buffer. The
 * DIOFunctionalMode setter ties these together: switching to the normal mode resets the holdup
 * time and each digital input's filtering and latch. Clone builds a new instance through its
 * setters, deep-copies each I/O collection into it and then marks it clean. Load copies the same
 * three module settings after the base device data.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper.Exceptions;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities
{
    /// <summary>
    /// Entities for the expansions of a controller
    /// </summary>
    public class ModuleExtensionObject : DeviceObject
    {
        /// <summary>
        /// Holdup time given to new modules, and restored whenever the functional mode changes to
        /// normal.
        /// </summary>
        public const int DefaultHoldupTime = 10;

        private bool _isOptionnal;
        private DIOFunctionalMode _dioFunctionalMode;
        private int _holdupTime;
        private byte[] _confBuffer;


        /// <summary>
        /// True if the Module Extesnion is optionnal
        /// </summary>
        public bool IsOptionnal
        {
            get { return _isOptionnal; }
            set
            {
                // Notification is raised only on an actual change, so reassigning the same value
                // stays silent.
                if (_isOptionnal != value)
                {
                    _isOptionnal = value;
                    RaisePropertyChanged("IsOptionnal"); 
                }
            }
        }

        /// <summary>
        /// Tell if the module supports Normal / dual supply / Limited functional modes
        /// </summary>
        public bool SupportDioFunctionalMode
        {
            // True only for a non-empty reference that starts with TM3D and does not contain
            // TM3DI8A anywhere; a null or empty reference, or any other prefix, gives false.
            get { return !String.IsNullOrEmpty(Reference) && Reference.StartsWith("TM3D") && !Reference.Contains("TM3DI8A"); }
        }

        /// <summary>
        /// Digital Input and Digital Output Functional modes
        /// </summary>
        [DefaultValue(DIOFunctionalMode.DIOFunctionalModeNormal)]
        public DIOFunctionalMode DIOFunctionalMode
        {
            get { return _dioFunctionalMode; }
            set
            {
                if (_dioFunctionalMode != value)
                {
                    // Entering the normal mode from another mode sets the holdup time back to 10
                    // and each current digital input back to 4 ms filtering with no latch; leaving
                    // the normal mode keeps the present values.
                    if (value == DIOFunctionalMode.DIOFunctionalModeNormal)
                    {
                        HoldupTime = DefaultHoldupTime;
                        for (int i = 0; i < DigitalInputs.Count; i++)
                        {
                            DigitalInputs[i].DIFiltering = DIFilterings.DIFilterings4ms;
                            DigitalInputs[i].DILatch = DILatch.DILatchNo;
                        }
                    }

                    // The field is written after the resets, so handlers of the DIOFunctionalMode
                    // notification already see the reset holdup time and inputs.
                    _dioFunctionalMode = value;
                    RaisePropertyChanged("DIOFunctionalMode"); 
                }
            }
        }

        /// <summary>
        /// Defines the delay for the supply
        /// </summary>
        public int HoldupTime
        {
            get { return _holdupTime; }
            set
            {
                if (_holdupTime != value)
                {
                    _holdupTime = value;
                    RaisePropertyChanged("HoldupTime"); 
                }
            }
        }

        /// <summary>
        /// Unlike the other properties, setting the buffer raises no change notification.
        /// </summary>
        public byte[] ConfBuffer
        {
            get { return _confBuffer; }
            set { _confBuffer = value; }
        }

        /// <summary>
        /// Constructor to init default values
        /// </summary>
        public ModuleExtensionObject()
        {
            // The fields are written directly, so construction raises no property change.
            _isOptionnal = false;
            _holdupTime = DefaultHoldupTime;
        }

        public object Clone()
        {
            // DIOFunctionalMode is assigned before HoldupTime in this initializer, so the source's
            // holdup time overwrites any reset to 10 made by the mode setter; ConfBuffer is
            // assigned by reference, so both objects share one byte array.
            var doClone = new ModuleExtensionObject
                {
                    ImagePath = ImagePath,
                    Reference = Reference,
                    Name = Name,
                    InputModule = InputModule,
                    OutputModule = OutputModule,
                    Consumption24V = Consumption24V,
                    Consumption5V = Consumption5V,
                    Capacity24V = Capacity24V,
                    Capacity5V = Capacity5V,

                    HardwareId = HardwareId,
                    IsExpander = IsExpander,
                    /* Specific part of the Clone */
                    IsOptionnal = IsOptionnal,
                    DIOFunctionalMode = DIOFunctionalMode,
                    HoldupTime = HoldupTime,

                    Index = Index,
                    ConfBuffer = ConfBuffer
                };
            // The clone's I/O collections are filled with deep copies of each item, so its
            // channels can be edited without touching this module.
            doClone.TechnicalConfiguration.Load(TechnicalConfiguration);

            foreach (var digItem in DeepCopyHelper.DeepCopy(DigitalInputs))
            {
                doClone.DigitalInputs.Add(digItem);
            }
            foreach (var digItem in DeepCopyHelper.DeepCopy(DigitalOutputs))
            {
                doClone.DigitalOutputs.Add(digItem);
            }
            foreach (var analog in DeepCopyHelper.DeepCopy(AnalogInputs))
            {
                doClone.AnalogInputs.Add(analog);
            }
            foreach (var analog in DeepCopyHelper.DeepCopy(AnalogOutputs))
            {
                doClone.AnalogOutputs.Add(analog);
            }
            foreach (var analog in DeepCopyHelper.DeepCopy(AnalogInputsStatus))
            {
                doClone.AnalogInputsStatus.Add(analog);
            }
            foreach (var analog in DeepCopyHelper.DeepCopy(AnalogOutputsStatus))
            {
                doClone.AnalogOutputsStatus.Add(analog);
            }
            foreach (var pto in DeepCopyHelper.DeepCopy(PulseTrainOutputs))
            {
                doClone.PulseTrainOutputs.Add(pto);
            }
            foreach (var hsc in DeepCopyHelper.DeepCopy(HighSpeedCounters))
            {
                doClone.HighSpeedCounters.Add(hsc);
            }
            CopyLayoutTo(doClone);

            // The setters above raised property changes on the copy; clearing it last leaves the
            // clone starting clean.
            doClone.SetClean();
            return doClone;
        }

        public override void Load(BaseEntity baseEntity)
        {
            // Base device data is loaded first; the module settings are copied only when the
            // source is a ModuleExtensionObject, otherwise they keep their current values.
            base.Load(baseEntity);

            var moduleExtension = baseEntity as ModuleExtensionObject;
            if (moduleExtension != null)
            {
                IsOptionnal = moduleExtension.IsOptionnal;
                // The mode is copied before HoldupTime so that a switch to normal, which resets
                // this module's digital inputs and holdup time, is followed by the source's own
                // holdup time.
                DIOFunctionalMode = moduleExtension.DIOFunctionalMode;
                HoldupTime = moduleExtension.HoldupTime;
            }
        }

        /// <summary>
        /// Dispose this extension object and replace this extension object with the new one.
        /// </summary>
        /// <param name="newExtension">device object</param>
        public void DisposeExpansion(ModuleExtensionObject newExtension)
        {
            this.DisposeDevice(newExtension);
        }

    }
}
