namespace JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties
{
    using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;
    using System;
    using System.IO;
    using System.Xml.Serialization;

    /// <summary>
    /// Project informations
    /// </summary>
    public partial class ProjectInformations : BaseEntity
    {
        /// <summary>
        /// Longer descriptions are cut to this length when they are assigned.
        /// </summary>
        public const int DescriptionMaxLength = 32000;
        private const string DefaultPhotoPath = "Images";
        private const string ImageName = "icon.png";

        private string _name;
        private string _description;
        private string _photo;

        #region Public properties

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name
        {
            get
            {
                return this._name;
            }

            set
            {
                if (this._name != value)
                {
                    this._name = value;
                    this.RaisePropertyChanged("Name", true, true);
                }
            }
        }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description
        {
            get
            {
                return this._description;
            }

            set
            {
                if (this._description != value)
                {
                    // Truncation runs before the store, so the stored value never exceeds 32000
                    // characters, and a 40000-character input is kept as its first 32000.
                    if (!string.IsNullOrEmpty(value) && value.Length > DescriptionMaxLength)
                    {
                        // inutile de dynamiser le texte car l'utilisateur ne peut pas saisir plus de 32000 caractères en une fois, nb : valeur max d'un texte en base !
                        value = value.Substring(0, DescriptionMaxLength);
                    }

                    this._description = value;
                    this.RaisePropertyChanged("Description", true, true);
                }
            }
        }

        /// <summary>
        /// Gets or sets the photo.
        /// </summary>
        /// <value>
        /// The photo.
        /// </value>
        public string Photo
        {
            get
            {
                return this._photo;
            }

            set
            {
                if (this._photo != value)
                {
                    this._photo = value;
                    // Like the company logo, the photo passes false as the third flag.
                    this.RaisePropertyChanged("Photo", true, false);
                }
            }
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectInformations"/> class, for a
        /// project that is not the default one.
        /// </summary>
        public ProjectInformations()
            : this(false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectInformations"/> class.
        /// </summary>
        public ProjectInformations(bool isDefaultProject)
        {
            if (isDefaultProject)
            {
                // The default project writes the fields directly, so the constructor raises no
                // change notifications.
                this._name = JaldeMex.Automation.SoMachineBasic.Common.CommonResources.LocalizationResources.DefaultProjectNameASCII;
                string imagePath = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, DefaultPhotoPath, ImageName);
                // If the image file is missing, Photo stays null.
                if (!string.IsNullOrEmpty(imagePath) && File.Exists(imagePath))
                {
                    using (var fs = File.OpenRead(imagePath))
                    {
                        byte[] fileBytes;
                        using (MemoryStream ms = new MemoryStream())
                        {
                            fs.CopyTo(ms);
                            fileBytes = ms.ToArray();
                        }

                        // Base64 turns every 3 bytes, rounded up, into 4 characters; a 10-byte
                        // file gives ceil(10/3)*4 = 16 characters.
                        char[] charArray = new char[(int)(Math.Ceiling(fileBytes.Length / (double)3) * 4)];
                        Convert.ToBase64CharArray(fileBytes, 0, fileBytes.Length, charArray, 0);
                        this._photo = new string(charArray); // photo is b64 encoded
                    }
                }
            }
        }
    }
}
