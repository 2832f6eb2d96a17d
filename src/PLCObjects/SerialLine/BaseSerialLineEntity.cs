/*
 * Holds serial line settings: baud, parity, data bits, stop bits, modem reference, time between
 * frames and response time. Each setter raises a property-changed notification. The protected
 * constructor fills in defaults, Load copies all seven settings from another instance, and the
 * dirty overrides act only on this object's own flags, since it has no child entities.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine
{
    public class BaseSerialLineEntity : BaseEntity
    {
		/// <summary>
		/// Initial ModemReference assigned by the constructor.
		/// </summary>
		public const string NoModemReference = "No Modem";

        private Baud _baud;
        private string _modemReference;
        private Parity _parity;
        private DataBits _dataBits;
        private StopBits _stopBits;
        private int _timeBetweenFrames;
        private int _responseTime;
		public Baud Baud
        {
            get
            { 
                return _baud;
            }
            set
            { 
                _baud = value;
                RaisePropertyChanged("Baud");
            }
        }

        public string ModemReference
        {
            get
            { 
                return _modemReference;
            }
            set
            {
                // Only this setter compares before storing, so assigning the same reference again
                // raises no notification, while the other setters notify on every assignment.
                if (_modemReference != value)
                {
                    _modemReference = value;
                    RaisePropertyChanged("ModemReference");
                }
            }
        }

        public Parity Parity
        {
            get { return _parity; }
            set
            {
                _parity = value;
                RaisePropertyChanged("Parity");
            }
        }
        public DataBits DataBits
        {
            get { return _dataBits; }
            set
            {
                _dataBits = value;
                RaisePropertyChanged("DataBits");
            }
        }
        public StopBits StopBits
        {
            get { return _stopBits; }
            set
            {
                _stopBits = value;
                RaisePropertyChanged("StopBits");
            }
        }
        public int TimeBetweenFrames
        {
            get { return _timeBetweenFrames; }
            set
            {
                _timeBetweenFrames = value;
                RaisePropertyChanged("TimeBetweenFrames");
            }
        }
        public int ResponseTime
        {
            get { return _responseTime; }
            set
            {
                _responseTime = value;
                RaisePropertyChanged("ResponseTime");
            }
        }


        /// <summary>
        /// Being protected, it only runs through derived types; it sets 19200 baud, even parity, 8
        /// data bits and 1 stop bit, while TimeBetweenFrames and ResponseTime keep the int default
        /// of 0.
        /// </summary>
        protected BaseSerialLineEntity()
        {
			// These assignments go through the setters, so each default raises a property-changed
			// notification during construction.
			ModemReference = NoModemReference;
            Baud = Baud.Baud19200;
            Parity = Parity.ParityEven;
            DataBits = DataBits.DataBits8;
            StopBits = StopBits.StopBits1;
        }

        public override void SetDeepClean()
        {
            SetClean();
        }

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

        /// <summary>
        /// A source that is not a BaseSerialLineEntity leaves all values untouched; a derived
        /// source contributes only the seven settings declared here.
        /// </summary>
        public override void Load(BaseEntity source)
        {
            var src = source as BaseSerialLineEntity;
            if (src != null)
            {
                Baud = src.Baud;
                ModemReference = src.ModemReference;
                Parity = src.Parity;
                DataBits = src.DataBits;
                StopBits = src.StopBits;
                TimeBetweenFrames = src.TimeBetweenFrames;
                ResponseTime = src.ResponseTime;
            }
        }
    }
}
