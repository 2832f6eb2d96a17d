namespace JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties
{
    using System.Xml.Serialization;

    /// <summary>
    /// Informations about the company.
    /// </summary>
    public partial class CompanyInformations : BaseEntity
    {
        private string _name;
        private string _phoneNumber;
        private string _street;
        private string _city;
        private string _zipCode;
        private string _state;
        private string _country;
        private string _webSite;
        private string _logo;

        #region Public properties

        /// <summary>
        /// Gets or sets the name of the company.
        /// </summary>
        /// <value>
        /// The name of the company.
        /// </value>
        public string Name
        {
            get
            {
                return this._name;
            }

            set
            {
                // The equality guard keeps a same-value assignment from raising a change, so
                // reloading identical data leaves the object clean.
                if (this._name != value)
                {
                    this._name = value;
                    // Every text field raises with both flags set to true.
                    this.RaisePropertyChanged("Name", true, true);
                }
            }
        }

        /// <summary>
        /// Gets or sets the phone number of the company.
        /// </summary>
        /// <value>
        /// The phone number of the company.
        /// </value>
        public string PhoneNumber
        {
            get
            {
                return this._phoneNumber;
            }

            set
            {
                if (this._phoneNumber != value)
                {
                    this._phoneNumber = value;
                    this.RaisePropertyChanged("PhoneNumber", true, true);
                }
            }
        }

        /// <summary>
        /// Gets or sets the street of the company.
        /// </summary>
        /// <value>
        /// The street of the company.
        /// </value>
        public string Street
        {
            get
            {
                return this._street;
            }

            set
            {
                if (this._street != value)
                {
                    this._street = value;
                    this.RaisePropertyChanged("Street", true, true);
                }
            }
        }

        /// <summary>
        /// Gets or sets the city of the company.
        /// </summary>
        /// <value>
        /// The city of the company.
        /// </value>
        public string City
        {
            get
            {
                return this._city;
            }

            set
            {
                if (this._city != value)
                {
                    this._city = value;
                    this.RaisePropertyChanged("City", true, true);
                }
            }
        }

        /// <summary>
        /// Gets or sets the zip code of the company.
        /// </summary>
        /// <value>
        /// The zip code of the company.
        /// </value>
        public string ZipCode
        {
            get
            {
                return this._zipCode;
            }

            set
            {
                if (this._zipCode != value)
                {
                    this._zipCode = value;
                    this.RaisePropertyChanged("ZipCode", true, true);
                }
            }
        }

        /// <summary>
        /// Gets or sets the state of the company.
        /// </summary>
        /// <value>
        /// The state of the company.
        /// </value>
        public string State
        {
            get
            {
                return this._state;
            }

            set
            {
                if (this._state != value)
                {
                    this._state = value;
                    this.RaisePropertyChanged("State", true, true);
                }
            }
        }

        /// <summary>
        /// Gets or sets the country of the company.
        /// </summary>
        /// <value>
        /// The country of the company.
        /// </value>
        public string Country
        {
            get
            {
                return this._country;
            }

            set
            {
                if (this._country != value)
                {
                    this._country = value;
                    this.RaisePropertyChanged("Country", true, true);
                }
            }
        }

        /// <summary>
        /// Gets or sets the web site of the company.
        /// </summary>
        /// <value>
        /// The web site of the company.
        /// </value>
        public string WebSite
        {
            get
            {
                return this._webSite;
            }

            set
            {
                if (this._webSite != value)
                {
                    this._webSite = value;
                    this.RaisePropertyChanged("WebSite", true, true);
                }
            }
        }

        /// <summary>
        /// Gets or sets the logo of the company.
        /// </summary>
        /// <value>
        /// The logo of the company.
        /// </value>
        public string Logo
        {
            get
            {
                return this._logo;
            }

            set
            {
                // Same-value writes are skipped here too, which matters because the logo string
                // can be long.
                if (this._logo != value)
                {
                    this._logo = value;
                    // Unlike the other fields, the logo passes false as the third flag, so a logo
                    // change is raised differently from the address and contact fields.
                    this.RaisePropertyChanged("Logo", true, false);
                }
            }
        }
        #endregion
    }
}
