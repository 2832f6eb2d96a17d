using System;
using System.Collections.ObjectModel;
using System.Linq;
using CommonServiceLocator;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper.Exceptions;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine
{
    /// <summary>
    /// Class SerialLineIoScannerDeviceEntity
    /// </summary>
    public class SerialLineIoScannerDeviceEntity : BaseEntity, System.ICloneable
    {
        #region Fields

        /// <summary>
        /// A device scanned over the serial line, with its init requests, channels and module
        /// extensions.
        /// </summary>
        private int _deviceId;
        private string _name;
        private string _address;
        private IoScannerDeviceType _deviceGeneralType;
        private string _deviceTypeName;
        private int _deviceTypeId;
        private string _slaveAddress;
        private string _responseTime;
        private string _resetVariable;
        /// <summary>
        /// The collections are readonly and are never replaced; Load and Clone change their
        /// contents in place, so existing bindings stay valid.
        /// </summary>
        private readonly ObservableCollection<SerialLineIoScannerInitRequestEntity> _initRequests;
        private readonly ObservableCollection<SerialLineIoScannerChannelEntity> _channels;
        private readonly ObservableCollection<ModuleExtensionObject> _modulesExtension;
        /// <summary>
        /// Changing these two does not raise a change notification, so they never mark the entity
        /// dirty.
        /// </summary>
        private byte _delayBetweenInitReq;
        private byte _nbRetriesOnExcepInitReq;

        #endregion

        public int DeviceId
        {
            get { return _deviceId;}
            set
            {
                if (value != _deviceId)
                {
                    _deviceId = value;
                    this.RaisePropertyChanged("DeviceId", true, true);
                }
            }
        }

        public string Name
        {
            get{ return _name;}
            set
            {
                if (value != _name)
                {
                    _name = value;
                    this.RaisePropertyChanged("Name", true, true);
                }
            }
        }

        public string Address
        {
            get { return _address; }
            set
            {
                if (value != _address)
                {
                    _address = value;
                    this.RaisePropertyChanged("Address", true, true);
                }
            }
        }

        /// <summary>
        /// Device General Type.
        /// This can be DigitalIn, DigitalOut, Register for example.
        /// </summary>
        public IoScannerDeviceType DeviceGeneralType
        {
            get
            {
                return _deviceGeneralType;
            }
            set
            {
                if (value != _deviceGeneralType)
                {
                    _deviceGeneralType = value;
                    this.RaisePropertyChanged("DeviceGeneralType", true, true);
                }
            }
        }

        public string DeviceTypeName
        {
            get { return _deviceTypeName; }
            set
            {
                if (value != _deviceTypeName)
                {
                    _deviceTypeName = value;
                    this.RaisePropertyChanged("DeviceTypeName", true, true);
                }
            }
        }

        public int DeviceTypeId
        {
            get { return _deviceTypeId; }
            set
            {
                if (value != _deviceTypeId)
                {
                    _deviceTypeId = value;

                    // For these device types, delay and nb retries of protocol and not of device must be set automatically
                    if (_deviceTypeId == 38 || _deviceTypeId == 39)
                    {
                        // Device types 38 and 39 take their delay and retry count from the catalog
                        // entry instead of from the user. The fields are written directly, so no
                        // notification is raised for them.
                        dynamic device = ServiceLocator.Current.GetInstance<Catalog.ServicesCatalog.ICatalogueService>().GetIoScannerDeviceFromDeviceTypeId(_deviceTypeId);
                        if (device != null)
                        {
                            // Byte.Parse throws if the catalog text is not a number from 0 to 255
                            // or is null. The call is dynamic, so a missing member fails only at
                            // run time.
                            _delayBetweenInitReq = (byte)Byte.Parse(device.DelayBetweenInitReq);
                            _nbRetriesOnExcepInitReq = (byte)Byte.Parse(device.NbRetriesOnExcepInitReq);
                        }
                        else
                        {
                            // When the catalog has no entry, both values fall back to 0.
                            _delayBetweenInitReq = 0;
                            _nbRetriesOnExcepInitReq = 0;
                        }
                    }
                    // Raised last, so listeners see the delay and retry count already updated.
                    this.RaisePropertyChanged("DeviceTypeId", true, true);
                }
            }
        }

        public string SlaveAddress
        {
            get { return _slaveAddress; }
            set
            {
                if (value != _slaveAddress)
                {
                    _slaveAddress = value;
                    this.RaisePropertyChanged("SlaveAddress", true, true);
                }
            }
        }

        public string ResponseTime
        {
            get
            {
                return _responseTime; 
            }
            set
            {
                if (value != _responseTime)
                {
                    _responseTime = value;
                    this.RaisePropertyChanged("ResponseTime", true, true);
                }
            }
        }

        public string ResetVariable
        {
            get
            {
                return _resetVariable; 
            }
            set
            {
                if (value != _resetVariable)
                {
                    _resetVariable = value;
                    this.RaisePropertyChanged("ResetVariable", true, true);
                }
            }
        }

        /// <summary>
        /// Collection of the init requests.
        /// </summary>
        public ObservableCollection<SerialLineIoScannerInitRequestEntity> InitRequests 
        { 
            get 
            { 
                return _initRequests; 
            } 
        }

        /// <summary>
        /// Collection of the channels.
        /// </summary>
        public ObservableCollection<SerialLineIoScannerChannelEntity> Channels 
        { 
            get 
            { 
                return _channels; 
            } 
        }

        public ObservableCollection<ModuleExtensionObject> ModulesExtensionObject
        {
            get { return _modulesExtension; }
        }

        public byte DelayBetweenInitReq
        {
            get { return _delayBetweenInitReq; }
            set
            {
                if (value != _delayBetweenInitReq)
                {
                    _delayBetweenInitReq = value;
                }
            }
        }

        public byte NbRetriesOnExcepInitReq
        {
            get { return _nbRetriesOnExcepInitReq; }
            set
            {
                if (value != _nbRetriesOnExcepInitReq)
                {
                    _nbRetriesOnExcepInitReq = value;
                }
            }
        }
        #region Constructors

        /// <summary>
        /// If extensions is given, that same collection instance is used and shared; otherwise a
        /// new empty one is created. ResetVariable starts as null.
        /// </summary>
        public SerialLineIoScannerDeviceEntity()
            : this(null)
        {
        }

        public SerialLineIoScannerDeviceEntity(ObservableCollection<ModuleExtensionObject> extensions = null)
        {
            this._name = System.String.Empty;
            this._address = System.String.Empty;
            this._deviceGeneralType = IoScannerDeviceType.IoScannerDrive;
            this._deviceTypeName = System.String.Empty;
            this._deviceTypeId = 0;
            this._slaveAddress = string.Empty;
            this._responseTime = string.Empty;
            this._initRequests = new ObservableCollection<SerialLineIoScannerInitRequestEntity>();
            this._channels = new ObservableCollection<SerialLineIoScannerChannelEntity>();
            this._modulesExtension = extensions ?? new ObservableCollection<ModuleExtensionObject>();
        }
        #endregion

        #region BaseEntity methods to override

        /// <summary>
        /// The init requests, channels and extension modules of the device.
        /// </summary>
        private BaseEntity[] Children
        {
            get { return _initRequests.Cast<BaseEntity>().Concat(_channels).Concat(_modulesExtension).ToArray(); }
        }

        /// <summary>
        /// Method called to indicate that the current entity is saved and has no modification
        /// to be persisted.
        /// Sets this to a clean state. USE ONLY IN YOUR DAL LAYER UPON ENTITY LOADING
        /// </summary>
        public override void SetDeepClean()
        {
            // This object's flag is reset, then the init requests, channels and extensions.
            this.SetClean();
            foreach (BaseEntity child in Children)
            {
                child.SetDeepClean();
            }
        }

        /// <summary>
        /// Method indicating whether the current entity has been modified and need persistence
        /// </summary>
        public override bool IsDeepDirty()
        {
            return this.Dirty || Children.Any(child => child.IsDeepDirty());
        }
        /// <summary>
        /// Method indicating whether the current entity has been modified and need persistence
        /// </summary>
        public override bool IsLocalDeepDirty()
        {
            return this.LocalDirty || Children.Any(child => child.IsLocalDeepDirty());
        }

        /// <summary>
        /// Method called to indicate that the current entity is saved and has no local modification
        /// to be persisted.
        /// Sets this to a clean state. USE ONLY IN YOUR DAL LAYER UPON ENTITY LOADING
        /// </summary>
        public override void SetLocalDeepClean()
        {
            this.SetLocalClean();
            foreach (BaseEntity child in Children)
            {
                child.SetLocalDeepClean();
            }
        }

        /// <summary>
        /// Method that loads the current entity from a source entity
        /// </summary>
        /// <param name="source">source object to load from</param>
        public override void Load(BaseEntity source)
        {
            // A source of any other type, or null, is ignored.
            SerialLineIoScannerDeviceEntity entity = source as SerialLineIoScannerDeviceEntity;
            if (entity != null)
            {
                this.DeviceId = entity.DeviceId;
                this.Name = entity.Name;
                this.Address = entity.Address;
                this.DeviceGeneralType = entity.DeviceGeneralType;
                this.DeviceTypeName = entity.DeviceTypeName;
                this.SlaveAddress = entity.SlaveAddress;
                this.ResponseTime = entity.ResponseTime;
                this.ResetVariable = entity.ResetVariable;
                
                // The child lists are replaced with the same instances the source holds, not
                // copies, so both entities share those items. Each source list is taken before
                // the target is cleared, so loading an entity into itself keeps its items.
                var initRequests = entity.InitRequests.ToList();
                this.InitRequests.Clear();
                foreach (var initRequest in initRequests)
                {
                    this.InitRequests.Add(initRequest);
                }

                var channels = entity.Channels.ToList();
                this.Channels.Clear();
                foreach (SerialLineIoScannerChannelEntity serialLineIoScannerChannelEntity in channels)
                {
                    this.Channels.Add(serialLineIoScannerChannelEntity);
                }

                // The source items are taken first, so a collection shared with the source is not
                // emptied before the copy loop.
                var moduleExtensions = entity.ModulesExtensionObject.ToList();
                this.ModulesExtensionObject.Clear();
                foreach (ModuleExtensionObject moduleExtension in moduleExtensions)
                {
                    this.ModulesExtensionObject.Add(moduleExtension);
                }

                this.DelayBetweenInitReq = entity.DelayBetweenInitReq;
                this.NbRetriesOnExcepInitReq = entity.NbRetriesOnExcepInitReq;

                // Set last, so for types 38 and 39 the catalog values are applied after everything
                // else.
                this.DeviceTypeId = entity.DeviceTypeId;
            }
        }

        #endregion

        /// <summary>
        /// Clone the current object.
        /// </summary>
        /// <returns>return the clone of current object.</returns>
        public virtual object Clone()
        {
            // Setting DeviceTypeId here can query the catalog for types 38 and 39. The delay and
            // retry values are copied after it.
            SerialLineIoScannerDeviceEntity sl = new SerialLineIoScannerDeviceEntity
            {
                DeviceId = this.DeviceId,
                Name = this.Name,
                Address = this.Address,
                DeviceGeneralType = this.DeviceGeneralType,
                DeviceTypeName = this.DeviceTypeName,
                DeviceTypeId = this.DeviceTypeId,
                DelayBetweenInitReq = this.DelayBetweenInitReq,
                NbRetriesOnExcepInitReq = this.NbRetriesOnExcepInitReq,
                SlaveAddress = this.SlaveAddress,
                ResponseTime = this.ResponseTime,
                ResetVariable = this.ResetVariable
            };

            // Init requests and channels are cloned; the module extensions are shared by
            // reference with the source.
            foreach (SerialLineIoScannerInitRequestEntity initRequest in this.InitRequests)
            {
                sl.InitRequests.Add((SerialLineIoScannerInitRequestEntity)initRequest.Clone());
            }

            foreach (SerialLineIoScannerChannelEntity serialLineIoScannerChannelEntity in this.Channels)
            {
                sl.Channels.Add((SerialLineIoScannerChannelEntity)serialLineIoScannerChannelEntity.Clone());
            }

            foreach (ModuleExtensionObject moduleExtension in this.ModulesExtensionObject)
            {
                sl.ModulesExtensionObject.Add(moduleExtension);
            }

            // The setters above marked the clone dirty; it starts clean.
            sl.SetClean();
            return sl;
        }
    }
}
