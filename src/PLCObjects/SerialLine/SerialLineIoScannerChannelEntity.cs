/*
 * Holds the settings of one serial-line I/O scanner channel: id and name, access type and trigger,
 * a cycling time, a memory bit, read and write offsets and lengths, an edit flag and an
 * error-handling mode. Each property setter stores a new value and raises a change notification
 * only when that value differs from the stored one. The constructor fills in defaults. Load copies
 * the thirteen properties from another channel through those setters, and Clone builds a fresh
 * channel from them and then calls SetClean on it. The dirty-state overrides look only at this
 * object's own flags, since it holds no child entities.
 */
using System;
using LanguageModel = JaldeMex.Automation.SoMachineBasic.LanguageModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine
{
    public class SerialLineIoScannerChannelEntity : BaseEntity, ICloneable
    {
        /// <summary>
        /// The constructor writes these backing fields directly, so its defaults are stored without
        /// raising any change notification.
        /// </summary>
        private Int32 _channelId;
        private string _name;
        private IoScannerChannelAccessType _accessType;
        private IoScannerChannelTrigger _trigger;
        private UInt16 _cyclingTime;
        private string _memoryBit;
        private string _comment;
        /// <summary>
        /// Offsets are kept as text, while the two lengths are unsigned 16-bit counts limited to 0
        /// through 65535.
        /// </summary>
        private string _readOffset;
        private UInt16 _readLength;
        private string _writeOffset;
        private UInt16 _writeLength;
        private bool _canEditChannel;
        private IoScannerChannelErrorHandling _errorHandling;

        public Int32 ChannelId
        {
            get { return _channelId; }
            set
            {
                if (value != _channelId)
                {
                    _channelId = value;
                    RaisePropertyChanged("ChannelId");
                }
            }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                // String comparison with != is by value, so assigning Name = "A" when it already
                // holds "A" stores nothing and raises no notification; the other setters follow
                // the same guard.
                if (value != _name)
                {
                    _name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }

        public IoScannerChannelAccessType AccessType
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

        public IoScannerChannelTrigger Trigger
        {
            get { return _trigger; }
            set
            {
                if (value != _trigger)
                {
                    _trigger = value;
                    RaisePropertyChanged("Trigger");
                }
            }
        }

        /// <summary>
        /// Being UInt16, the cycling time cannot go below 0 or above 65535 without an explicit
        /// conversion by the caller.
        /// </summary>
        public UInt16 CyclingTime
        {
            get { return _cyclingTime; }
            set
            {
                if (value != _cyclingTime)
                {
                    _cyclingTime = value;
                    RaisePropertyChanged("CyclingTime");
                }
            }
        }

        public string MemoryBit
        {
            get { return _memoryBit; }
            set
            {
                if (value != _memoryBit)
                {
                    _memoryBit = value;
                    RaisePropertyChanged("MemoryBit");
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

        public string ReadOffset
        {
            get { return _readOffset; }
            set
            {
                if (value != _readOffset)
                {
                    _readOffset = value;
                    RaisePropertyChanged("ReadOffset");
                }
            }
        }

        public UInt16 ReadLength
        {
            get { return _readLength; }
            set
            {
                if (value != _readLength)
                {
                    _readLength = value;
                    RaisePropertyChanged("ReadLength");
                }
            }
        }

        public string WriteOffset
        {
            get { return _writeOffset; }
            set
            {
                if (value != _writeOffset)
                {
                    _writeOffset = value;
                    RaisePropertyChanged("WriteOffset");
                }
            }
        }

        public UInt16 WriteLength
        {
            get { return _writeLength; }
            set
            {
                if (value != _writeLength)
                {
                    _writeLength = value;
                    RaisePropertyChanged("WriteLength");
                }
            }
        }

        public bool CanEditChannel
        {
            get { return _canEditChannel; }
            set
            {
                // The operands are swapped compared with the other setters, but the equality guard
                // behaves the same.
                if (_canEditChannel != value)
                {
                    _canEditChannel = value;
                    RaisePropertyChanged("CanEditChannel");
                }
            }
        }

        public IoScannerChannelErrorHandling ErrorHandling
        {
            get { return _errorHandling; }
            set
            {
                if (_errorHandling != value)
                {
                    _errorHandling = value;
                    RaisePropertyChanged("ErrorHandling");
                }
            }
        }

        /// <summary>
        /// A new channel uses read/write-multiple-registers access, a cyclic trigger with cycling
        /// time 20, offset "0" and length 1 in both directions, editing allowed and set-to-zero
        /// error handling; its name, memory bit and comment are empty strings rather than null.
        /// </summary>
        public SerialLineIoScannerChannelEntity()
        {
            _channelId = 0;
            _name = string.Empty;
            _accessType = IoScannerChannelAccessType.IoScannerChannelAccessReadWriteMultipleRegisters;
            _trigger = IoScannerChannelTrigger.IoScannerChannelTriggerCyclic;
            _cyclingTime = 20;
            _memoryBit = string.Empty;
            _comment = string.Empty;
            _readOffset = "0";
            _readLength = 1;
            _writeOffset = "0";
            _writeLength = 1;
            _canEditChannel = true;
            _errorHandling = IoScannerChannelErrorHandling.IoScannerChannelSetToZero;
        }

        /// <summary>
        /// Set all properties of this entity to be clean or not dirty.
        /// </summary>
        public override void SetDeepClean()
        {
            // With nothing nested to walk, a deep clean only needs to clear this object's own
            // flags.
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
            // Deep dirtiness reduces to this object's Dirty flag, because no child entity is
            // consulted.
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
            // The local variant reads only LocalDirty, which is tracked apart from the Dirty flag
            // used for saving.
            return LocalDirty;
        }

        /// <summary>
        /// Set all local properties of this entity to be clean or not dirty.
        /// To use only to get/send information to the designer, not save them!
        /// </summary>
        public override void SetLocalDeepClean()
        {
            // Clears only the local flags; the Dirty flag read by IsDeepDirty is left as it is.
            SetLocalClean();
        }

        public override void Load(BaseEntity source)
        {
            // The as cast yields null both for a null source and for a source of another type, so
            // in either case nothing is copied and no error is raised.
            SerialLineIoScannerChannelEntity entity = source as SerialLineIoScannerChannelEntity;
            if (entity != null)
            {
                // Copying through the setters means only differing values raise notifications;
                // loading from a channel identical to this one raises none.
                ChannelId = entity.ChannelId;
                Name = entity.Name;
                AccessType = entity.AccessType;
                Trigger = entity.Trigger;
                CyclingTime = entity.CyclingTime;
                MemoryBit = entity.MemoryBit;
                Comment = entity.Comment;
                ReadOffset = entity.ReadOffset;
                ReadLength = entity.ReadLength;
                WriteOffset = entity.WriteOffset;
                WriteLength = entity.WriteLength;
                CanEditChannel = entity.CanEditChannel;
                ErrorHandling = entity.ErrorHandling;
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
            // The object initializer runs after the constructor, so every default it set is
            // replaced by this channel's value through the property setters.
            SerialLineIoScannerChannelEntity clone = new SerialLineIoScannerChannelEntity
                                                         {
                                                             ChannelId = ChannelId,
                                                             Name = Name,
                                                             AccessType = AccessType,
                                                             Trigger = Trigger,
                                                             CyclingTime = CyclingTime,
                                                             MemoryBit = MemoryBit,
                                                             Comment = Comment,
                                                             ReadOffset = ReadOffset,
                                                             ReadLength = ReadLength,
                                                             WriteOffset = WriteOffset,
                                                             WriteLength = WriteLength,
                                                             CanEditChannel = CanEditChannel,
                                                             ErrorHandling = ErrorHandling
                                                         };
            // SetClean runs after every initializer setter, so its clean state is the last one
            // applied before the copy is returned.
            clone.SetClean();
            return clone;
        }
    }
}
