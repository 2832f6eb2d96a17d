namespace JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties
{
    using System.Xml.Serialization;
    
    /// <summary>
    /// User information
    /// </summary>
    public partial class UserInformations : BaseEntity
    {
        private string _lastName;
        private string _firstName;
        private string _phoneNumber;
        private string _cellNumber;
        private string _email;
        private string _street;
        private string _city;
        private string _zipCode;
        private string _state;
        private string _country;

        /// <summary>
        /// Gets or sets the last name.
        /// </summary>
        /// <value>
        /// The last name.
        /// </value>
        public string LastName
        {
            get
            {
                return this._lastName;
            }

            set
            {
                // There is no equality guard, so even a same-value write raises a change and
                // dirties the object.
                this._lastName = value;
                this.RaisePropertyChanged("LastName", true, true);
            }
        }

        /// <summary>
        /// Gets or sets the first name.
        /// </summary>
        /// <value>
        /// The first name.
        /// </value>
        public string FirstName
        {
            get
            {
                return this._firstName;
            }

            set
            {
                this._firstName = value;
                this.RaisePropertyChanged("FirstName", true, true);
            }
        }

        /// <summary>
        /// Gets or sets the phone number.
        /// </summary>
        /// <value>
        /// The phone number.
        /// </value>
        public string PhoneNumber
        {
            get
            {
                return this._phoneNumber;
            }

            set
            {
                this._phoneNumber = value;
                this.RaisePropertyChanged("PhoneNumber", true, true);
            }
        }

        /// <summary>
        /// Gets or sets the cell number.
        /// </summary>
        /// <value>
        /// The cell number.
        /// </value>
        public string CellNumber
        {
            get
            {
                return this._cellNumber;
            }

            set
            {
                this._cellNumber = value;
                this.RaisePropertyChanged("CellNumber", true, true);
            }
        }

        /// <summary>
        /// Gets or sets the email.
        /// </summary>
        /// <value>
        /// The email.
        /// </value>
        public string Email
        {
            get
            {
                return this._email;
            }

            set
            {
                this._email = value;
                this.RaisePropertyChanged("Email", true, true);
            }
        }

        /// <summary>
        /// Gets or sets the street.
        /// </summary>
        /// <value>
        /// The street.
        /// </value>
        public string Street
        {
            get
            {
                return this._street;
            }

            set
            {
                this._street = value;
                this.RaisePropertyChanged("Street", true, true);
            }
        }

        /// <summary>
        /// Gets or sets the city.
        /// </summary>
        /// <value>
        /// The city.
        /// </value>
        public string City
        {
            get
            {
                return this._city;
            }

            set
            {
                this._city = value;
                this.RaisePropertyChanged("City", true, true);
            }
        }

        /// <summary>
        /// Gets or sets the zip code.
        /// </summary>
        /// <value>
        /// The zip code.
        /// </value>
        public string ZipCode
        {
            get
            {
                return this._zipCode;
            }

            set
            {
                this._zipCode = value;
                this.RaisePropertyChanged("ZipCode", true, true);
            }
        }

        /// <summary>
        /// Gets or sets the state.
        /// </summary>
        /// <value>
        /// The state.
        /// </value>
        public string State
        {
            get
            {
                return this._state;
            }

            set
            {
                this._state = value;
                this.RaisePropertyChanged("State", true, true);
            }
        }

        /// <summary>
        /// Gets or sets the country.
        /// </summary>
        /// <value>
        /// The country.
        /// </value>
        public string Country
        {
            get
            {
                return this._country;
            }

            set
            {
                this._country = value;
                this.RaisePropertyChanged("Country", true, true);
            }
        }
    }
}
