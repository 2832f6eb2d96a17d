using System;
using System.Security;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using CommonServiceLocator;

namespace JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties
{
    /// <summary>
    /// Represents the protection setting at the project
    /// </summary>
    public class ProjectProtection : BaseEntity
    {
        #region Fields

        public const int PasswordMinLength = 1;
        public const int PasswordMaxLength = 32;
        /// <summary>
        /// Static and shared by all instances. Each constructor overwrites it only when the setting
        /// is non-empty, so otherwise it keeps its earlier value, or null if no value was ever set.
        /// </summary>
        public static String PasswordRegex;
        private bool _active;

        private SecureString _password;
        private SecureString _encryptionPassword;
        /// <summary>
        /// A new instance allows viewing values and uses case-sensitive passwords until told
        /// otherwise.
        /// </summary>
        private bool _canView = true;
        private bool _checkCase = true;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Represents the protection is active or not
        /// </summary>
        public bool Active
        {
            get
            {
                return _active;
            }
            set
            {
                // The value is not compared with the old one, so assigning the same value still
                // reports a change.
                _active = value;
                RaisePropertyChanged("Active", true, true);
            }
        }

        /// <summary>
        /// Define the password to open the project
        /// </summary>
        public SecureString Password
        {
            get
            {
                return _password;
            }
            set
            {
                _password = value;
                RaisePropertyChanged("Password", true, true);
            }
        }

        /// <summary>
        /// Define the password to use to upload and download the application
        /// </summary>
        public SecureString EncryptionPassword
        {
            get
            {
                return _encryptionPassword;
            }
            set
            {
                _encryptionPassword = value;
                RaisePropertyChanged("EncryptionPassword", true, true);
            }
        }

        /// <summary>
        /// Determines whether to allow displaying variable values in the project
        /// </summary>
        public bool CanView
        {
            get
            {
                return _canView;
            }
            set
            {
                _canView = value;
                RaisePropertyChanged("CanView", true, true);
            }
        }

        /// <summary>
        /// Represents the password is sensitive to case or not
        /// </summary>
        public bool CheckCase
        {
            get
            {
                return _checkCase;
            }
            set
            {
                _checkCase = value;
                RaisePropertyChanged("CheckCase", true, true);
            }
        }

        #endregion Properties

        #region Constructors

        public ProjectProtection()
        {
            // ServiceLocator.Current must be configured with an ISettingsService before any
            // instance is created.
            var settingsService = ServiceLocator.Current.GetInstance<ISettingsService>();
            string projectPasswordRegEx = settingsService.GetValue<string>("PasswordApplicationRegExp");
            if (!string.IsNullOrEmpty(projectPasswordRegEx))
            {
                // {0} takes PasswordMinLength and {1} PasswordMaxLength, e.g. "^.{{{0},{1}}}$"
                // becomes "^.{1,32}$". Literal braces in the setting must be doubled.
                PasswordRegex = string.Format(projectPasswordRegEx, PasswordMinLength, PasswordMaxLength);
            }
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Sends a signal to all included aggregated or composed entities to set the status to not modified.
        /// </summary>
        public override void SetDeepClean()
        {
            SetClean();
        }

        /// <summary>
        /// Identifies if this entity is dirty.
        /// </summary>
        /// <returns>True if the entity is dirty, false otherwise.</returns>
        public override Boolean IsDeepDirty()
        {
            return Dirty;
        }

        /// <summary>
        /// Identifies if this entity is LocalDirty.
        /// </summary>
        /// <returns>True if the entity is LocalDirty, false otherwise.</returns>
        public override Boolean IsLocalDeepDirty()
        {
            return LocalDirty;
        }

        /// <summary>
        /// Sends a signal to all included aggregated or composed entities to set the status to synchronized with database.
        /// </summary>
        public override void SetLocalDeepClean()
        {
            SetLocalClean();
        }

        /// <summary>
        /// Updates the property from the source object.
        /// </summary>
        /// <param name="source">The object from which to update the property</param>
        public override void Load(BaseEntity source)
        {
            var projectProtectionSetToLoad = source as ProjectProtection;

            if (projectProtectionSetToLoad != null)
            {
                // Each setter reports a change even when the value is equal, so Load reports all
                // five properties.
                Active = projectProtectionSetToLoad.Active;
                // The same SecureString instances are assigned, not copies, so both objects share
                // them and disposing one affects the other.
                Password = projectProtectionSetToLoad.Password;
                EncryptionPassword = projectProtectionSetToLoad.EncryptionPassword;
                CanView = projectProtectionSetToLoad.CanView;
                CheckCase = projectProtectionSetToLoad.CheckCase;
            }
        }

        #endregion Methods
    }
}
