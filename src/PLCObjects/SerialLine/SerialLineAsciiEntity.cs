/*
 * Keeps the settings of the ASCII protocol for a serial line as plain properties, each of which
 * raises a change notification on every set, even when the value is the same. Each character or
 * limit comes with its own flag, so a value can be kept while its use is switched off. The entity
 * has no children, so its deep dirty and clean calls reduce to its own flags. Load copies one
 * instance into another property by property.
 */
using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine
{
    /// <summary>
    /// The settings of the ASCII protocol: how a received frame ends (a length or a timeout)
    /// and which start and end characters frame it.
    /// </summary>
    public class SerialLineAsciiEntity : BaseEntity
    {
        /// <summary>
        /// Flag paired with _frameLengthReceived; the length stays stored even while this flag is
        /// false.
        /// </summary>
        private bool _frameLengthReceivedAvailable;
        private int _frameLengthReceived;
        /// <summary>
        /// Flag paired with _frameReceivedTimeout, the other way a received frame can end.
        /// </summary>
        private bool _frameReceivedTimeoutAvailable;
        private int _frameReceivedTimeout;
        private bool _sendFrameCharacter;
        private bool _startCharacterEnabled;
        /// <summary>
        /// A character code; SerialLineEntity.GetAsciiFromInt turns such a code into printable
        /// text, e.g. 2 gives "STX".
        /// </summary>
        private int _startCharacter;
        private bool _firstEndCharacterEnabled;
        /// <summary>
        /// The two end characters each have their own flag, so either, both or neither can be in
        /// use.
        /// </summary>
        private int _firstEndCharacter;
        private bool _secondEndCharacterEnabled;
        private int _secondEndCharacter;

        public bool FrameLengthReceivedAvailable
        {
            get { return _frameLengthReceivedAvailable; }
            set
            {
                // No equality check: every assignment raises a notification, including one that
                // stores the same value.
                _frameLengthReceivedAvailable = value;
                RaisePropertyChanged("FrameLengthReceivedAvailable");
            }
        }

        public int FrameLengthReceived
        {
            get { return _frameLengthReceived; }
            set
            {
                _frameLengthReceived = value;
                RaisePropertyChanged("FrameLengthReceived");
            }
        }

        public bool FrameReceivedTimeoutAvailable
        {
            get { return _frameReceivedTimeoutAvailable; }
            set
            {
                _frameReceivedTimeoutAvailable = value;
                RaisePropertyChanged("FrameReceivedTimeoutAvailable");
            }
        }

        public int FrameReceivedTimeout
        {
            get { return _frameReceivedTimeout; }
            set
            {
                _frameReceivedTimeout = value;
                RaisePropertyChanged("FrameReceivedTimeout");
            }
        }

        public bool SendFrameCharacter
        {
            get { return _sendFrameCharacter; }
            set
            {
                _sendFrameCharacter = value;
                RaisePropertyChanged("SendFrameCharacter");
            }
        }

        public bool StartCharacterEnabled
        {
            get { return _startCharacterEnabled; }
            set
            {
                _startCharacterEnabled = value;
                RaisePropertyChanged("StartCharacterEnabled");
            }
        }

        public int StartCharacter
        {
            get { return _startCharacter; }
            set
            {
                _startCharacter = value;
                RaisePropertyChanged("StartCharacter");
            }
        }

        public bool FirstEndCharacterEnabled
        {
            get { return _firstEndCharacterEnabled; }
            set
            {
                _firstEndCharacterEnabled = value;
                RaisePropertyChanged("FirstEndCharacterEnabled");
            }
        }

        public int FirstEndCharacter
        {
            get { return _firstEndCharacter; }
            set
            {
                _firstEndCharacter = value;
                RaisePropertyChanged("FirstEndCharacter");
            }
        }

        public bool SecondEndCharacterEnabled
        {
            get { return _secondEndCharacterEnabled; }
            set
            {
                _secondEndCharacterEnabled = value;
                RaisePropertyChanged("SecondEndCharacterEnabled");
            }
        }

        public int SecondEndCharacter
        {
            get { return _secondEndCharacter; }
            set
            {
                _secondEndCharacter = value;
                RaisePropertyChanged("SecondEndCharacter");
            }
        }

        public override void SetDeepClean()
        {
            SetClean();
        }

        /// <summary>
        /// With no child entities, deep dirty is the same as this entity's own dirty flag; the
        /// other three deep overrides follow the same rule.
        /// </summary>
        public override bool IsDeepDirty()
        {
            return Dirty;
        }

        public override bool IsLocalDeepDirty()
        {
            return LocalDirty;
        }

        public override void SetLocalDeepClean()
        {
            SetLocalClean();
        }

        public override void Load(BaseEntity source)
        {
            // A source of another type is ignored and leaves every setting as it was.
            var entity = source as SerialLineAsciiEntity;
            if (entity != null)
            {
                // Values go through the setters rather than the fields, so each of the eleven
                // settings raises its own change notification; each flag is copied just before its
                // value.
                FrameLengthReceivedAvailable = entity.FrameLengthReceivedAvailable;
                FrameLengthReceived = entity.FrameLengthReceived;
                FrameReceivedTimeoutAvailable = entity.FrameReceivedTimeoutAvailable;
                FrameReceivedTimeout = entity.FrameReceivedTimeout;
                SendFrameCharacter = entity.SendFrameCharacter;
                StartCharacterEnabled = entity.StartCharacterEnabled;
                StartCharacter = entity.StartCharacter;
                FirstEndCharacterEnabled = entity.FirstEndCharacterEnabled;
                FirstEndCharacter = entity.FirstEndCharacter;
                SecondEndCharacterEnabled = entity.SecondEndCharacterEnabled;
                SecondEndCharacter = entity.SecondEndCharacter;
            }
        }
    }
}
