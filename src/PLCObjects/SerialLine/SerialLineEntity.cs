/*
 * Models a serial line that owns one settings entity per protocol. These are created once in the
 * constructor and exposed through getters only, and Protocol chooses which one applies. Dirty
 * checks, clean calls and Load handle the base first and then the four sub-entities in a fixed
 * order, so a change inside any sub-entity makes the whole line dirty. Clone builds a new line,
 * copies this one into it through Load, and then clears its dirty state. GetAsciiFromInt is a
 * standalone helper for showing character codes.
 */
using System;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine
{
    /// <summary>
    /// A serial line of the controller: its line settings (from the base) and the settings of
    /// each protocol it can run, of which <see cref="Protocol"/> picks the one in use. The
    /// protocol sub-entities always exist, so switching protocol keeps their settings.
    /// </summary>
    public class SerialLineEntity : BaseSerialLineEntity, ICloneable
    {
        private readonly SerialLineModbusEntity _modbusEntity;
        /// <summary>
        /// A second Modbus settings entity kept apart from _modbusEntity; the two are cleaned,
        /// checked and loaded side by side.
        /// </summary>
        private readonly SerialLineModbusEntity _displayEntity;
        private readonly SerialLineAsciiEntity _asciiEntity;
        private readonly SerialLineIoScannerEntity _ioScannerEntity;
        private Protocol _protocol;
        private PhysicalMedium _physicalMedium;
        private DynamiqueEnumType _polarization;
        private string _initCommand;

        public SerialLineEntity()
        {
            _modbusEntity = new SerialLineModbusEntity();
            _displayEntity = new SerialLineModbusEntity();
            _asciiEntity = new SerialLineAsciiEntity();
            _ioScannerEntity = new SerialLineIoScannerEntity();
            // Defaults for a new line: Modbus over RS-485, and an empty init command rather than
            // null.
            _protocol = Protocol.ProtocolModbus;
            _physicalMedium = PhysicalMedium.PhysicalMediumRs485;
            _initCommand = string.Empty;
        }

        public Protocol Protocol
        {
            get { return _protocol; }
            set
            {
                _protocol = value;
                RaisePropertyChanged("Protocol");
            }
        }

        public PhysicalMedium PhysicalMedium
        {
            get { return _physicalMedium; }
            set
            {
                _physicalMedium = value;
                RaisePropertyChanged("PhysicalMedium");
            }
        }

        public DynamiqueEnumType Polarization
        {
            get { return _polarization; }
            set
            {
                _polarization = value;
                RaisePropertyChanged("Polarization");
            }
        }

        /// <summary>
        /// The command sent to a modem when the line starts.
        /// </summary>
        public string InitCommand
        {
            get { return _initCommand; }
            set
            {
                _initCommand = value;
                RaisePropertyChanged("InitCommand");
            }
        }

        public SerialLineModbusEntity ModbusEntity
        {
            get { return _modbusEntity; }
        }

        public SerialLineModbusEntity DisplayEntity
        {
            get { return _displayEntity; }
        }

        public SerialLineAsciiEntity AsciiEntity
        {
            get { return _asciiEntity; }
        }

        public SerialLineIoScannerEntity IoScannerEntity
        {
            get { return _ioScannerEntity; }
        }

        /// <summary>
        /// The printable form of a character code: the abbreviation of a control character
        /// (13 gives "CR"), the character itself otherwise.
        /// </summary>
        public static string GetAsciiFromInt(int value)
        {
            // Entry i of this table names control code i, so it covers codes 0 to 31 exactly.
            string[] controlNames =
            {
                "NUL", "SOH", "STX", "ETX", "EOT", "ENQ", "ACK", "BEL", "BS", "HT", "LF", "VT", "FF", "CR", "SO", "SI",
                "DLE", "DC1", "DC2", "DC3", "DC4", "NAK", "SYN", "ETB", "CAN", "EM", "SUB", "ESC", "FS", "GS", "RS", "US"
            };
            if (value >= 0 && value < controlNames.Length)
            {
                return controlNames[value];
            }
            if (value == 32)
            {
                return "SP";
            }
            if (value == 127)
            {
                return "DEL";
            }
            // Everything above 32 and below 256 other than 127 becomes that single character: 65
            // gives "A", and codes 128 to 255 map to the char with that code point. Negative codes
            // and codes of 256 or more give an empty string.
            return value > 32 && value < 256 ? ((char)value).ToString() : string.Empty;
        }

        public override void SetDeepClean()
        {
            base.SetDeepClean();
            _modbusEntity.SetDeepClean();
            _displayEntity.SetDeepClean();
            _asciiEntity.SetDeepClean();
            _ioScannerEntity.SetDeepClean();
        }

        public override bool IsDeepDirty()
        {
            // The || chain stops at the first dirty part, checking the base before the
            // sub-entities.
            return base.IsDeepDirty() || _modbusEntity.IsDeepDirty() || _displayEntity.IsDeepDirty()
                || _asciiEntity.IsDeepDirty() || _ioScannerEntity.IsDeepDirty();
        }

        public override bool IsLocalDeepDirty()
        {
            return base.IsLocalDeepDirty() || _modbusEntity.IsLocalDeepDirty() || _displayEntity.IsLocalDeepDirty()
                || _asciiEntity.IsLocalDeepDirty() || _ioScannerEntity.IsLocalDeepDirty();
        }

        public override void SetLocalDeepClean()
        {
            base.SetLocalDeepClean();
            _modbusEntity.SetLocalDeepClean();
            _displayEntity.SetLocalDeepClean();
            _asciiEntity.SetLocalDeepClean();
            _ioScannerEntity.SetLocalDeepClean();
        }

        /// <summary>
        /// Loads the values of another serial line into this one; the protocol sub-entities are
        /// loaded in place, so references to them stay valid.
        /// </summary>
        public override void Load(BaseEntity source)
        {
            // The base part is handed the source before the type check, so a source that is not a
            // SerialLineEntity still reaches base.Load while the fields below stay as they are.
            base.Load(source);
            var entity = source as SerialLineEntity;
            if (entity != null)
            {
                Protocol = entity.Protocol;
                PhysicalMedium = entity.PhysicalMedium;
                Polarization = entity.Polarization;
                InitCommand = entity.InitCommand;
                // Sub-entities are loaded into the existing objects rather than replaced, since
                // their fields are readonly and the getters hand out those same instances.
                _modbusEntity.Load(entity.ModbusEntity);
                _displayEntity.Load(entity.DisplayEntity);
                _asciiEntity.Load(entity.AsciiEntity);
                _ioScannerEntity.Load(entity.IoScannerEntity);
            }
        }

        public object Clone()
        {
            var clone = new SerialLineEntity();
            clone.Load(this);
            // After Load, the I/O scanner settings are loaded once more, this time from a clone of
            // this line's scanner entity.
            clone._ioScannerEntity.Load((SerialLineIoScannerEntity)_ioScannerEntity.Clone());
            // Clears whatever dirty state the setters and loads above left, so a new clone starts
            // clean down to its sub-entities.
            clone.SetDeepClean();
            return clone;
        }
    }
}
