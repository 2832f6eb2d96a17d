using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine
{
    /// <summary>
    /// Modbus settings for the serial line: transmission mode, addressing and slave id.
    /// </summary>
    public class SerialLineModbusEntity : BaseEntity, ICloneable
    {
        private TransmissionMode _transmissionMode;
        private Addressing _addressing;
        private Int32 _slaveId;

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

        /// <summary>
        /// Unlike the other setters this one raises a change even when the value is the same.
        /// </summary>
        public Addressing Addressing
        {
            get { return _addressing; }
            set
            {
                _addressing = value;
                RaisePropertyChanged("Addressing");
            }
        }

        /// <summary>
        /// Raises a change on every assignment, including an unchanged value.
        /// </summary>
        public Int32 SlaveId
        {
            get { return _slaveId; }
            set
            {
                _slaveId = value;
                RaisePropertyChanged("SlaveId");
            }
        }

        /// <summary>
        /// Goes through the setters, so a new instance raises change events for RTU and slave id 1.
        /// Addressing keeps the enum's default value.
        /// </summary>
        public SerialLineModbusEntity()
        {
            TransmissionMode = TransmissionMode.TransmissionModeRtu;
            SlaveId = 1;
        }

        /// <summary>
        /// Set all properties of this entity to be clean or not dirty.
        /// </summary>
        public override void SetDeepClean()
        {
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
            return Dirty;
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
            return LocalDirty;
        }

        /// <summary>
        /// Set all local properties of this entity to be clean or not dirty.
        /// To use only to get/send information to the designer, not save them!
        /// </summary>
        public override void SetLocalDeepClean()
        {
            SetLocalClean();
        }

        /// <summary>
        /// A source of another type is ignored. Addressing and SlaveId are marked changed even when
        /// the values match.
        /// </summary>
        public override void Load(BaseEntity source)
        {
            SerialLineModbusEntity entity = source as SerialLineModbusEntity;
            if (entity != null)
            {
                TransmissionMode = entity.TransmissionMode;
                Addressing = entity.Addressing;
                SlaveId = entity.SlaveId;
            }
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public object Clone()
        {
            // The clone is cleaned after construction because the constructor and the initializer
            // both raise changes.
            SerialLineModbusEntity clone = new SerialLineModbusEntity
                                               {
                                                   TransmissionMode = TransmissionMode,
                                                   Addressing = Addressing,
                                                   SlaveId = SlaveId
                                               };
            clone.SetClean();
            return clone;
        }
    }
}
