namespace JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties
{
    using System.Xml.Serialization;

    /// <summary>
    /// Class of the project properties
    /// </summary>
    public partial class GlobalProperties : BaseEntity
    {
        /// <summary>
        /// The unit identifier is kept as a string, and a new project starts with "1".
        /// </summary>
        private const string DefaultUnitId = "1";

        private UserInformations _userInformations;
        private CompanyInformations _companyInformations;
        private ProjectInformations _projectInformations;
        private ProjectProtection _projectProtection;
        private ApplicationProtection _applicationProtection;
        private RemoteAddresses _remoteIpAddresses;
        private ModemConfigurations _modemConfigurations;
        private DownloadSettings _downloadSettings;

        private bool _keepModbusParameters;
        private string _unitId;

        #region Public properties

        /// <summary>
        /// Gets or sets the user informations.
        /// </summary>
        /// <value>
        /// The user informations.
        /// </value>
        public UserInformations UserInformations
        {
            get
            {
                return this._userInformations;
            }

            set
            {
                // There is no equality guard here, so assigning the same child again still raises
                // a change and marks the object dirty.
                this._userInformations = value;
                this.RaisePropertyChanged("UserInformations", true, true);
            }
        }

        /// <summary>
        /// Gets or sets the company informations.
        /// </summary>
        /// <value>
        /// The company informations.
        /// </value>
        public CompanyInformations CompanyInformations
        {
            get
            {
                return this._companyInformations;
            }

            set
            {
                this._companyInformations = value;
                this.RaisePropertyChanged("CompanyInformations", true, true);
            }
        }

        /// <summary>
        /// Gets or sets the project informations.
        /// </summary>
        /// <value>
        /// The project informations.
        /// </value>
        public ProjectInformations ProjectInformations
        {
            get
            {
                return this._projectInformations;
            }

            set
            {
                this._projectInformations = value;
                this.RaisePropertyChanged("ProjectInformations", true, true);
            }
        }

        /// <summary>
        /// Gets or sets the project protection.
        /// </summary>
        /// <value>
        /// The project protection.
        /// </value>
        public ProjectProtection ProjectProtection
        {
            get
            {
                return this._projectProtection;
            }

            set
            {
                this._projectProtection = value;
                this.RaisePropertyChanged("ProjectProtection", true, true);
            }
        }

        /// <summary>
        /// Gets or sets the application protection.
        /// </summary>
        /// <value>
        /// The application protection.
        /// </value>
        public ApplicationProtection ApplicationProtection
        {
            get
            {
                return this._applicationProtection;
            }

            set
            {
                this._applicationProtection = value;
                this.RaisePropertyChanged("ApplicationProtection", true, true);
            }
        }

        /// <summary>
        /// Gets or sets the remote ip addresses.
        /// </summary>
        /// <value>
        /// The remote ip addresses.
        /// </value>
        public RemoteAddresses RemoteIpAddresses
        {
            get
            {
                return this._remoteIpAddresses;
            }

            set
            {
                this._remoteIpAddresses = value;
                this.RaisePropertyChanged("RemoteIpAddresses", true, true);
            }
        }

        /// <summary>
        /// Gets or sets the modem configurations to use for download or debug.
        /// </summary>
        /// <value>
        /// The modem configuration.
        /// </value>
        public ModemConfigurations ModemConfigurations
        {
            get
            {
                return this._modemConfigurations;
            }

            set
            {
                this._modemConfigurations = value;
                this.RaisePropertyChanged("ModemConfigurations", true, true);
            }
        }

        /// <summary>
        /// Gets or sets the download settings.
        /// </summary>
        /// <value>
        /// The download settings.
        /// </value>
        public DownloadSettings DownloadSettings
        {
            get
            {
                return this._downloadSettings;
            }

            set
            {
                // This is a reference comparison, so assigning a different instance with equal
                // contents still raises a change.
                if (this._downloadSettings != value)
                {
                    this._downloadSettings = value;
                    this.RaisePropertyChanged("DownloadSettings", true, true);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [keep modbus parameters].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [keep modbus parameters]; otherwise, <c>false</c>.
        /// </value>
        public bool KeepModbusParameters
        {
            get
            {
                return this._keepModbusParameters;
            }

            set
            {
                // This has no guard, so writing the current value again still raises a change.
                this._keepModbusParameters = value;
                this.RaisePropertyChanged("KeepModbusParameters", true, true);
            }
        }

        /// <summary>
        /// Gets or sets the unit identifier.
        /// </summary>
        /// <value>
        /// The unit identifier.
        /// </value>
        public string UnitId
        {
            get
            {
                return this._unitId;
            }

            set
            {
                if (this._unitId != value)
                {
                    this._unitId = value;
                    this.RaisePropertyChanged("UnitId", true, true);
                }
            }
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="GlobalProperties" /> class, for a project
        /// that is not the default one.
        /// </summary>
        public GlobalProperties()
            : this(false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GlobalProperties" /> class.
        /// </summary>
        /// <param name="isDefaultProject">if set to <c>true</c> [is default project].</param>
        public GlobalProperties(bool isDefaultProject)
        {
            // Children are assigned through the setters, so the constructor itself raises changes
            // and leaves the object dirty until a clean is called.
            this.UserInformations = new UserInformations();
            this.CompanyInformations = new CompanyInformations();
            this.ProjectInformations = new ProjectInformations(isDefaultProject);
            this.ProjectProtection = new ProjectProtection();
            this.ApplicationProtection = new ApplicationProtection();
            this.RemoteIpAddresses = new RemoteAddresses();
            this.ModemConfigurations = new ModemConfigurations();
            this.DownloadSettings = new DownloadSettings();
            // This sets UnitId but not KeepModbusParameters, so that flag starts as false.
            this.UnitId = DefaultUnitId;
        }
    }
}
