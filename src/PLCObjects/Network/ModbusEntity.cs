using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper.Exceptions;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network
{
    /// <summary>
    /// Modbus TCP settings entity; the device, digital, register, status and drive collections come
    /// from IoScannerEntityBase and are copied in Clone.
    /// </summary>
    public class ModbusEntity : IoScannerEntityBase
    {
        #region constructor

        /// <summary>
        /// Defaults for a new configuration: any master address, timeout on at 2, standard Modbus
        /// TCP port 502, server off. Each assignment except the server flag goes through a setter
        /// and so raises a change notification.
        /// </summary>
        public ModbusEntity()
        {
            this.IpMasterAddress = "0.0.0.0";
            this.UseTimeout = true;
            this.Timeout = 2;
            this.SlavePort = 502;
            // Written to the field directly, so no change notification is raised for this default,
            // unlike the lines above.
            this._modbusServerEnabled = false;
        }

        #endregion

        #region fields

        /// <summary>
        /// Inclusive bounds for UnitId; the setter does not enforce them, so callers must check the
        /// range themselves.
        /// </summary>
        public const int UnitIdMin = 1;
        public const int UnitIdMax = 247;
        
        private string _ipMasterAddress;
        private bool _useTimeout;
        private int _slavePort;
        private int _timeout;
        /// <summary>
        /// Nullable so that "no unit id set" can be told apart from any number inside the valid
        /// range.
        /// </summary>
        private int? _unitId;
        private int _holdingRegister;
        private int _inputRegister;
        private bool _isIoScanner;
        private bool _modbusServerEnabled;
        #endregion

        #region Properties

        public string IpMasterAddress
        {
            get { return _ipMasterAddress; }
            set
            {
                // No equality check here, so assigning the current value still raises a change
                // notification and marks the entity dirty.
                _ipMasterAddress = value;
                this.RaisePropertyChanged("IpMasterAddress", true, true);
            }
        }

        /// <summary>
        /// Defines wether the timeout should be used or not
        /// </summary>
        public bool UseTimeout
        {
            get { return _useTimeout; }
            set
            {
                _useTimeout = value;
                this.RaisePropertyChanged("UseTimeout", true, true);
            }
        }

        /// <summary>
        /// Determines Slave Timeout value (used in case of slave become master)
        /// </summary>
        public int Timeout
        {
            get { return _timeout; }
            set
            {
                _timeout = value;
                this.RaisePropertyChanged("Timeout", true, true);
            }
        }

        public int SlavePort
        {
            get { return _slavePort; }
            set
            {
                _slavePort = value;
                this.RaisePropertyChanged("SlavePort", true, true);
            }
        }

        /// <summary>
        /// Null means no unit id; a non-null value is expected to lie between UnitIdMin and
        /// UnitIdMax, but the setter accepts any value.
        /// </summary>
        public int? UnitId
        {
            get { return _unitId; }
            set
            {
                _unitId = value;
                this.RaisePropertyChanged("UnitId", true, true);
            }
        }

        /// <summary>
        /// Determines number of internal Holding Registers (internal variables %IW) used by Daemon with Master role.
        /// </summary>
        public int HoldingRegister
        {
            get { return _holdingRegister; }
            set
            {
                _holdingRegister = value;
                this.RaisePropertyChanged("HoldingRegister", true, true);
            }
        }

        /// <summary>
        /// Determines number of internal Input Registers (internal variables %IW) used by Daemon with Slave role.
        /// </summary>
        public int InputRegister
        {
            get { return _inputRegister; }
            set
            {
                _inputRegister = value;
                this.RaisePropertyChanged("InputRegister", true, true);
            }
        }

        /// <summary>
        /// Determines external modbus server is enabled or disabled
        /// </summary>
        public bool ModbusServerEnabled
        {
            get { return _modbusServerEnabled; }
            set
            {
                _modbusServerEnabled = value;
                this.RaisePropertyChanged("ModbusServerEnabled", true, true);
            }
        }

        /// <summary>
        /// Determines Modbus client is a I/O Scanner or not
        /// </summary>
        public bool IsIoScanner
        {
            get { return _isIoScanner; }
            set
            {
                _isIoScanner = value;
                this.RaisePropertyChanged("IsIoScanner", true, true);
            }
        }
        #endregion

        /// <summary>
        /// Clone the current object.
        /// </summary>
        /// <returns>return the clone of current object.</returns>
        public override object Clone()
        {
            // Scalar values are copied through the setters, so the new object is marked dirty at
            // this point; SetClean at the end resets that.
            var sl = new ModbusEntity
            {
                HoldingRegister = this.HoldingRegister,
                InputRegister = this.InputRegister,
                IpMasterAddress = this.IpMasterAddress,
                SlavePort = this.SlavePort,
                Timeout = this.Timeout,
                UnitId = this.UnitId,
                UseTimeout = this.UseTimeout,
                ModbusServerEnabled = this.ModbusServerEnabled,
                IsIoScanner = this.IsIoScanner
            };
            // Each collection is filled from a DeepCopy so that the clone and the source share no
            // item instances; editing one must not change the other.
            foreach (SerialLineIoScannerDeviceEntity device in this.Devices.DeepCopy())
            {
                sl.Devices.Add(device);
            }
            foreach (DigitalIoScanner digitalInputIoScanner in this.DigitalInputsIoScanner.DeepCopy())
            {
                sl.DigitalInputsIoScanner.Add(digitalInputIoScanner);
            }
            foreach (DigitalIoScanner digitalOutputIoScanner in this.DigitalOutputsIoScanner.DeepCopy())
            {
                sl.DigitalOutputsIoScanner.Add(digitalOutputIoScanner);
            }
            foreach (RegisterIoScanner registerIoScanner in this.RegisterInputsIoScanner.DeepCopy())
            {
                sl.RegisterInputsIoScanner.Add(registerIoScanner);
            }
            foreach (RegisterIoScanner registerIoScanner in this.RegisterOutputsIoScanner.DeepCopy())
            {
                sl.RegisterOutputsIoScanner.Add(registerIoScanner);
            }
            foreach (RegisterIoScannerStatus registerIoScannerStatus in this.RegisterDeviceStatusIoScanner.DeepCopy())
            {
                sl.RegisterDeviceStatusIoScanner.Add(registerIoScannerStatus);
            }
            foreach (RegisterIoScannerStatus registerIoScannerStatus in this.RegisterInputsStatusIoScanner.DeepCopy())
            {
                sl.RegisterInputsStatusIoScanner.Add(registerIoScannerStatus);
            }
            // Drives are copied by the same rule as the scanner collections above.
            foreach (FunctionBlocks.Drive.Drive drive in this.Drives.DeepCopy())
            {
                sl.Drives.Add(drive);
            }
            // A fresh clone starts clean, so it needs no saving until it is edited.
            sl.SetClean();
            return sl;
        }
        /// <summary>
        /// Method called to indicate that the current object and its sub-entities have no modification
        /// to be saved.
        /// Sets this and all sub-objects to a clean state. Use only with objects from your DAL layer
        /// </summary>
        public override void SetDeepClean()
        {
            // The base class cleans the sub-entities first, then this object's own flag is reset.
            base.SetDeepClean();
            this.SetClean();
        }

        /// <summary>
        /// Method indicating whether the current entity and all its sub-entities have been modified and need persistence
        /// </summary>
        public override bool IsDeepDirty()
        {
            // Either this object or one of its sub-entities being dirty makes the result true.
            return this.Dirty || base.IsDeepDirty();
        }
        /// <summary>
        /// Method indicating whether the current entity and all its sub-entities have been modified and need persistence
        /// </summary>
        public override bool IsLocalDeepDirty()
        {
            // Same combination as IsDeepDirty, using the local dirty flags.
            return this.LocalDirty || base.IsLocalDeepDirty();
        }

        /// <summary>
        /// Method called to indicate that the current object and its sub-entities have no local modification
        /// to be saved.
        /// Sets this and all sub-objects to a clean state. Use only with objects from your DAL layer
        /// </summary>
        public override void SetLocalDeepClean()
        {
            base.SetLocalDeepClean();
            this.SetLocalClean();
        }

        #region Load

        /// <summary>
        /// Load all entities on application start.
        /// </summary>
        /// <param name="source">BaseEntity whose type is checked; its values are loaded into this object if
        /// the type of source is ModbusEntity. </param>
        public override void Load(BaseEntity source)
        {
            // A source of any other type, or null, is ignored and this object stays unchanged.
            ModbusEntity entity = source as ModbusEntity;
            if (entity != null)
            {
                // Base state, such as the scanner collections, is loaded first, then the
                // Modbus-specific values.
                base.Load(source);
                this.IpMasterAddress = entity.IpMasterAddress;
                this.UseTimeout = entity.UseTimeout;
                this.SlavePort = entity.SlavePort;
                this.Timeout = entity.Timeout;
                this.UnitId = entity.UnitId;
                this.HoldingRegister = entity.HoldingRegister;
                this.InputRegister = entity.InputRegister;
                this.ModbusServerEnabled = entity.ModbusServerEnabled;
                // Every setter raises a change notification, so loading marks this entity dirty;
                // callers clean it afterwards if needed.
                this.IsIoScanner = entity.IsIoScanner;
            }
        }

        #endregion
    }
}
