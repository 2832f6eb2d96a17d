using System.Xml.Serialization;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper.Exceptions;
using JaldeMex.Automation.SoMachineBasic.Display.UserLabelsInterfaces;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities
{
    /// <summary>
    /// Represents the base object of a controller.
    /// </summary>
    public class ControllerBaseObject : DeviceObject
    {
        /// <summary>
        /// The index of the first intput digit that can be modified by the user.
        /// </summary>
        public const int DigitalInputStartEditIndex = 2;
        /// <summary>
        /// The index of the last intput digit that can be modified by the user.
        /// </summary>
        public const int DigitalInputEndEditIndex = 5;

        /// <summary>
        /// The index of the first output digit that can be modified by the user.
        /// </summary>
        public const int DigitalOutputStartEditIndex = 0;
        /// <summary>
        /// The index of the last output digit that can be modified by the user.
        /// </summary>
        public const int DigitalOutputStopEditIndex = 7;
        /// <summary>
        /// Stores the local version or the cpu ethernet configuration.
        /// </summary>
        private EthernetEntity _ethernetConfiguration;
        /// <summary>
        /// Stores the local version or the cpu additional serial line configuration.
        /// </summary>
        private SerialLineEntity _additionalSerialLineConfiguration;
        /// <summary>
        /// The setter raises a change with the same tracking flags as the other entity properties,
        /// so replacing the whole Ethernet configuration counts as a change.
        /// </summary>
        public EthernetEntity EthernetConfiguration
        {
            get { return _ethernetConfiguration; }
            set
            {
                _ethernetConfiguration = value;
                RaisePropertyChanged("EthernetConfiguration", true, true);
            }
        }

        public SerialLineEntity AdditionalSerialLineConfiguration
        {
            get { return _additionalSerialLineConfiguration; }
            set
            {
                // A "Changing" notification is raised before the field is replaced, so listeners
                // can still read the old serial line configuration. A second notification follows
                // with the new one.
                RaisePropertyChanged("AdditionalSerialLineConfigurationChanging", true, true);
                _additionalSerialLineConfiguration = value;
                RaisePropertyChanged("AdditionalSerialLineConfiguration", true, true);
            }
        }
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the ControllerBaseObject class.
        /// </summary>
        public ControllerBaseObject()
        {
            // Every controller starts with an Ethernet configuration, and the members below call
            // into it without a null check. The additional serial line starts as null and is
            // checked before each use.
            _ethernetConfiguration = new EthernetEntity(false);
        }

        /// <summary>
        /// Initializes a new instance of the ControllerBaseObject class.
        /// </summary>
        /// <param name="cpuReference">Controller reference.</param>
        public ControllerBaseObject(string cpuReference)
            : this()
        {
            this.Reference = cpuReference;
        }
        #endregion

        /// <summary>
        /// See <see cref="ICloneable.Clone"/>
        /// </summary>
        public new object Clone()
        {
            // Builds a new controller from this one's descriptive fields. The Ethernet
            // configuration is always cloned, and the serial line is cloned only when present, so
            // the copy never shares them with the source.
            var cloned = new ControllerBaseObject
            {
                ImagePath = this.ImagePath,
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
                EthernetConfiguration = EthernetConfiguration.Clone() as EthernetEntity,
                AdditionalSerialLineConfiguration = AdditionalSerialLineConfiguration != null ? AdditionalSerialLineConfiguration.Clone() as SerialLineEntity : null
            };

            // The technical configuration is loaded into the clone's own existing instance rather
            // than assigned, so the clone keeps a separate object.
            cloned.TechnicalConfiguration.Load(this.TechnicalConfiguration);

            // Each channel collection is filled item by item from DeepCopy of the source
            // collection into the clone's own collection. This is repeated for outputs, analog
            // channels, pulse outputs and counters.
            foreach (var digitalInput in DigitalInputs.DeepCopy())
            {
                cloned.DigitalInputs.Add(digitalInput);
            }
            
            foreach (var digitalOutput in DigitalOutputs.DeepCopy())
            {
                cloned.DigitalOutputs.Add(digitalOutput);
            }
            
            foreach (var analogInput in AnalogInputs.DeepCopy())
            {
                cloned.AnalogInputs.Add(analogInput);
            }
            
            foreach (var analogInputStatus in AnalogInputsStatus.DeepCopy())
            {
                cloned.AnalogInputsStatus.Add(analogInputStatus);
            }

            foreach (var analogOutput in AnalogOutputs.DeepCopy())
            {
                cloned.AnalogOutputs.Add(analogOutput);
            }

            foreach (var analogOutputStatus in AnalogOutputsStatus.DeepCopy())
            {
                cloned.AnalogOutputsStatus.Add(analogOutputStatus);
            }
            
            foreach (var pulseOutput in PulseTrainOutputs.DeepCopy())
            {
                cloned.PulseTrainOutputs.Add(pulseOutput);
            }

            foreach (var hsCounter in HighSpeedCounters.DeepCopy())
            {
                cloned.HighSpeedCounters.Add(hsCounter);
            }
            CopyLayoutTo(cloned);

            // The property setters and Add calls above raise change notifications. Clearing the
            // flags here makes a fresh clone report as unchanged.
            cloned.SetClean();
            return cloned;
        }

        public override void Load(BaseEntity baseEntity)
        {
            base.Load(baseEntity);
            // Only a controller source carries network settings. Any other source loads just the
            // base fields.
            var cpuDevice = baseEntity as ControllerBaseObject;
            if (cpuDevice != null)
            {
                // Ethernet values are loaded into this object's existing instance, and the serial
                // line is cloned when present, so afterwards the two objects do not share a
                // serial line instance.
                EthernetConfiguration.Load(cpuDevice.EthernetConfiguration);
                this.AdditionalSerialLineConfiguration = cpuDevice.AdditionalSerialLineConfiguration != null ? cpuDevice.AdditionalSerialLineConfiguration.Clone() as SerialLineEntity : null;
            }
        }

        public override bool IsDeepDirty()
        {
            // The controller counts as changed if its Ethernet configuration, its base data, or an
            // existing additional serial line is changed.
            return EthernetConfiguration.IsDeepDirty() || base.IsDeepDirty()
                || AdditionalSerialLineConfiguration != null && AdditionalSerialLineConfiguration.IsDeepDirty();
        }

        public override bool IsLocalDeepDirty()
        {
            return EthernetConfiguration.IsLocalDeepDirty() || base.IsLocalDeepDirty()
                   || AdditionalSerialLineConfiguration != null && AdditionalSerialLineConfiguration.IsLocalDeepDirty();
        }

        public override void SetDeepClean()
        {
            // Child configurations are cleaned before the base entity, so every part is left clean
            // together.
            _ethernetConfiguration.SetDeepClean();
            if(AdditionalSerialLineConfiguration!=null)
                AdditionalSerialLineConfiguration.SetDeepClean();
            base.SetDeepClean();
        }
        public override void SetLocalDeepClean()
        {
            _ethernetConfiguration.SetLocalDeepClean();
            if (AdditionalSerialLineConfiguration != null)
                AdditionalSerialLineConfiguration.SetLocalDeepClean();
            base.SetLocalDeepClean();
        }
    }

    public class CartridgeObject : ControllerBaseObject
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the CartridgeObject class.
        /// </summary>
        public CartridgeObject()
        {
        }

        /// <summary>
        /// Initializes a new instance of the CartridgeObject class.
        /// </summary>
        /// <param name="cartridgeReference">Cartridge controller reference.</param>
        public CartridgeObject(string cartridgeReference)
            : base(cartridgeReference)
        {
        }
        #endregion

        /// <summary>
        /// See <see cref="ICloneable.Clone"/>. The cartridge is loaded from a clone of its
        /// controller part, so the copy is a cartridge that shares nothing with the source.
        /// </summary>
        public new object Clone()
        {
            var cloned = new CartridgeObject();
            cloned.Load(base.Clone() as ControllerBaseObject);
            cloned.SetClean();
            return cloned;
        }

        /// <summary>
        /// After the base disposal runs, a replacement cartridge that has no additional serial line
        /// also removes this one's. If the new cartridge has one, the current value is left
        /// unchanged here.
        /// </summary>
        public void DisposeCartridge(CartridgeObject newCartridge)
        {
            DisposeDevice(newCartridge);
            if(newCartridge.AdditionalSerialLineConfiguration==null)
                AdditionalSerialLineConfiguration=null;
        }
    }
}
