/*
 * Holds whether the application's protection is on and its password as a SecureString, raising a
 * change notification on every assignment. It has no child entities, so the deep dirty and deep
 * clean methods act on its own flags only. Load copies both values from another
 * ApplicationProtection through the setters.
 */
using System;
using System.Security;

namespace JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties
{
    /// <summary>
    /// The protection of the application once it is in the controller: whether it is on, and
    /// its password. It only stores these values.
    /// </summary>
    public class ApplicationProtection : BaseEntity
    {
        private bool _active;
        private SecureString _password;

        public bool Active
        {
            get
            {
                return _active;
            }
            set
            {
                _active = value;
                RaisePropertyChanged("Active", true, true);
            }
        }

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

        public override void SetDeepClean()
        {
            SetClean();
        }

        public override Boolean IsDeepDirty()
        {
            return Dirty;
        }

        public override Boolean IsLocalDeepDirty()
        {
            return LocalDirty;
        }

        public override void SetLocalDeepClean()
        {
            SetLocalClean();
        }

        public override void Load(BaseEntity source)
        {
            // A source of any other type, or a null source, leaves both values unchanged.
            var applicationProtectionToLoad = source as ApplicationProtection;
            if (applicationProtectionToLoad != null)
            {
                Active = applicationProtectionToLoad.Active;
                // Only the reference is assigned, so both entities then hold the same SecureString
                // object.
                Password = applicationProtectionToLoad.Password;
            }
        }
    }
}
