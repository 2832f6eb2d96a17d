using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Drive;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper.Exceptions;
using LanguageModel = JaldeMex.Automation.SoMachineBasic.LanguageModel;
using CommonEntities = JaldeMex.Automation.SoMachineBasic.Common;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine
{
    /// <summary>
    /// Serial-line variant of the I/O scanner; it adds only the transmission mode to the base
    /// scanner.
    /// </summary>
    public class SerialLineIoScannerEntity : IoScannerEntityBase
    {
        private TransmissionMode _transmissionMode;
        /// <summary>
        /// RTU is the mode a new scanner starts with.
        /// </summary>
        public const TransmissionMode DefaultTransmissionMode = TransmissionMode.TransmissionModeRtu;

        public TransmissionMode TransmissionMode
        {
            get { return _transmissionMode; }
            set
            {
                if (value != _transmissionMode)
                {
                    _transmissionMode = value;
                    RaisePropertyChanged("TransmissionMode");
                }
            }
        }

        public SerialLineIoScannerEntity()
            : base()
        {
            // Assigned to the field so construction raises no change event.
            _transmissionMode = DefaultTransmissionMode;
        }

        /// <summary>
        /// Set all properties of this entity to be clean or not dirty.
        /// </summary>
        public override void SetDeepClean()
        {
            // Children are cleaned through the base before this entity's own flags.
            base.SetDeepClean();
            SetClean();
        }

        /// <summary>
        /// Determines whether this instance has been modified.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance is deep dirty; otherwise, <c>false</c>.
        /// </returns>
        public override bool IsDeepDirty()
        {
            // Either this entity or a part the base walks being dirty makes the result true.
            bool isDeepDirty = Dirty || base.IsDeepDirty();
            return (isDeepDirty);
        }

        /// <summary>
        /// Determines whether this instance's local properties have been modified.
        /// To use only to get/send information to the designer, not save them!
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance is local deep dirty; otherwise, <c>false</c>.
        /// </returns>
        public override bool IsLocalDeepDirty()
        {
            // Same rule as above for the local flags.
            bool isDeepDirty = LocalDirty || base.IsLocalDeepDirty();
            return (isDeepDirty);
        }

        /// <summary>
        /// Set all local properties of this entity to be clean or not dirty.
        /// To use only to get/send information to the designer, not save them!
        /// </summary>
        public override void SetLocalDeepClean()
        {
            base.SetLocalDeepClean();
            SetLocalClean();
        }

        /// <summary>
        /// The transmission mode is copied before the base content; a source of another type is
        /// ignored.
        /// </summary>
        public override void Load(BaseEntity source)
        {
            SerialLineIoScannerEntity entity = source as SerialLineIoScannerEntity;
            if (entity != null)
            {
                TransmissionMode = entity.TransmissionMode;
                base.Load(source);
            }
        }

        /// <summary>
        /// Each collection is filled with deep copies, so the clone shares no devices, scanners or
        /// drives with this instance.
        /// </summary>
        public override object Clone()
        {
            SerialLineIoScannerEntity clone = new SerialLineIoScannerEntity
                                                  {
                                                      TransmissionMode = TransmissionMode
                                                  };
         
            foreach (SerialLineIoScannerDeviceEntity element in DeepCopyHelper.DeepCopy<SerialLineIoScannerDeviceEntity>(Devices))
            {
                clone.Devices.Add(element);
            }
            foreach (DigitalIoScanner element in DeepCopyHelper.DeepCopy<DigitalIoScanner>(DigitalInputsIoScanner))
            {
                clone.DigitalInputsIoScanner.Add(element);
            }
            foreach (DigitalIoScanner element in DeepCopyHelper.DeepCopy<DigitalIoScanner>(DigitalOutputsIoScanner))
            {
                clone.DigitalOutputsIoScanner.Add(element);
            }
            foreach (RegisterIoScanner element in DeepCopyHelper.DeepCopy<RegisterIoScanner>(RegisterInputsIoScanner))
            {
                clone.RegisterInputsIoScanner.Add(element);
            }
            foreach (RegisterIoScanner element in DeepCopyHelper.DeepCopy<RegisterIoScanner>(RegisterOutputsIoScanner))
            {
                clone.RegisterOutputsIoScanner.Add(element);
            }
            foreach (RegisterIoScannerStatus element in DeepCopyHelper.DeepCopy<RegisterIoScannerStatus>(RegisterDeviceStatusIoScanner))
            {
                clone.RegisterDeviceStatusIoScanner.Add(element);
            }
            foreach (RegisterIoScannerStatus element in DeepCopyHelper.DeepCopy<RegisterIoScannerStatus>(RegisterInputsStatusIoScanner))
            {
                clone.RegisterInputsStatusIoScanner.Add(element);
            }
            foreach (Drive element in DeepCopyHelper.DeepCopy<Drive>(Drives))
            {
                clone.Drives.Add(element);
            }

            // Adding the copied items marks the clone dirty, so it is cleaned once all collections
            // are filled.
            clone.SetClean();
            return clone;
        }
    }
}
