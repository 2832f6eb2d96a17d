using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine
{
    /// <summary>
    /// A request the scanner sends once at startup to set a device value. Setters raise a change
    /// only on a real difference.
    /// </summary>
    public class SerialLineIoScannerInitRequestEntity : BaseEntity, ICloneable
    {
        private Int32 _requestId;
        private UInt16 _length;
        private IoScannerInitRequestAccessType _accessType;
        private string _offset;
        private string _initializationValue;
        private string _comment;
        private bool _canEditInitRequest;

        public Int32 RequestId
        {
            get { return _requestId; }
            set
            {
                if (value != _requestId)
                {
                    _requestId = value;
                    RaisePropertyChanged("RequestId");
                }
            }
        }

        public IoScannerInitRequestAccessType AccessType
        {
            get { return _accessType; }
            set
            {
                if (value != _accessType)
                {
                    _accessType = value;
                    RaisePropertyChanged("AccessType");
                }
            }
        }

        public string Offset
        {
            get { return _offset; }
            set
            {
                if (value != _offset)
                {
                    _offset = value;
                    RaisePropertyChanged("Offset");
                }
            }
        }

        public UInt16 Length
        {
            get { return _length; }
            set
            {
                if (value != _length)
                {
                    _length = value;
                    RaisePropertyChanged("Length");
                }
            }
        }

        public string InitializationValue
        {
            get { return _initializationValue; }
            set
            {
                if (value != _initializationValue)
                {
                    _initializationValue = value;
                    RaisePropertyChanged("InitializationValue");
                }
            }
        }

        public string Comment
        {
            get { return _comment; }
            set
            {
                if (value != _comment)
                {
                    _comment = value;
                    RaisePropertyChanged("Comment");
                }
            }
        }

        public bool CanEditInitRequest
        {
            get { return _canEditInitRequest; }
            set
            {
                if (_canEditInitRequest != value)
                {
                    _canEditInitRequest = value;
                    RaisePropertyChanged("CanEditInitRequest");
                }
            }
        }

        /// <summary>
        /// A new request defaults to writing a single coil at offset "0" with an empty value.
        /// Fields are set directly, so it starts without change events. Length is left at zero.
        /// </summary>
        public SerialLineIoScannerInitRequestEntity()
        {
            _requestId = 0;
            _accessType = IoScannerInitRequestAccessType.IoScannerInitRequestAccessWriteSingleCoil;
            _offset = "0";
            // The initialization value is kept as text and starts empty.
            _initializationValue = "";
            _comment = string.Empty;
            _canEditInitRequest = true;
        }

        /// <summary>
        /// Set all properties of this entity to be clean or not dirty.
        /// </summary>
        public override void SetDeepClean()
        {
            // No children, so clearing its own flags is the whole deep clean.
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
        /// Only another init request is taken; any other source leaves this one unchanged. Values
        /// go through the setters, so only real differences mark it dirty.
        /// </summary>
        public override void Load(BaseEntity source)
        {
            SerialLineIoScannerInitRequestEntity entity = source as SerialLineIoScannerInitRequestEntity;
            if (entity != null)
            {
                RequestId = entity.RequestId;
                AccessType = entity.AccessType;
                Offset = entity.Offset;
                Length = entity.Length;
                InitializationValue = entity.InitializationValue;
                Comment = entity.Comment;
                CanEditInitRequest = entity.CanEditInitRequest;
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
            // The initializer raises change events on the copy, which are then cleared so the
            // clone is returned clean.
            SerialLineIoScannerInitRequestEntity clone = new SerialLineIoScannerInitRequestEntity
                                                             {
                                                                 RequestId = RequestId,
                                                                 AccessType = AccessType,
                                                                 Offset = Offset,
                                                                 Length = Length,
                                                                 InitializationValue = InitializationValue,
                                                                 Comment = Comment,
                                                                 CanEditInitRequest = CanEditInitRequest
                                                             };
            clone.SetClean();
            return clone;
        }
    }
}
