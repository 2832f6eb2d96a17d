/*
 * Aggregates dirty state over GlobalProperties and its eight child entities. The two Is checks
 * test this object's own flag first and then each child in a fixed order; the || operator stops at
 * the first dirty one, so later children are not queried. The two Set methods clear this object's
 * flag and then each child in the same order. Each child field is dereferenced without a null
 * check, so these calls rely on every child being assigned, as the constructor does.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties
{
    public partial class GlobalProperties
    {
        public override void SetDeepClean()
        {
            this.SetClean();
            this._userInformations.SetDeepClean();
            this._companyInformations.SetDeepClean();
            this._projectInformations.SetDeepClean();
            this._projectProtection.SetDeepClean();
            this._applicationProtection.SetDeepClean();
            this._remoteIpAddresses.SetDeepClean();
            this._modemConfigurations.SetDeepClean();
            this._downloadSettings.SetDeepClean();
        }

        public override bool IsDeepDirty()
        {
            // For example, if this object is clean, user information is clean and company
            // information is dirty, the method returns true after three checks and never calls the
            // remaining six children.
            return this.Dirty ||
                this._userInformations.IsDeepDirty() ||
                this._companyInformations.IsDeepDirty() ||
                this._projectInformations.IsDeepDirty() ||
                this._projectProtection.IsDeepDirty() ||
                this._applicationProtection.IsDeepDirty() ||
                this._remoteIpAddresses.IsDeepDirty() ||
                this._modemConfigurations.IsDeepDirty() ||
                this._downloadSettings.IsDeepDirty();
        }

        public override bool IsLocalDeepDirty()
        {
            // This works like IsDeepDirty but tests the local flags, with the same order and
            // short-circuiting.
            return this.LocalDirty ||
                this._userInformations.IsLocalDeepDirty() ||
                this._companyInformations.IsLocalDeepDirty() ||
                this._projectInformations.IsLocalDeepDirty() ||
                this._projectProtection.IsLocalDeepDirty() ||
                this._applicationProtection.IsLocalDeepDirty() ||
                this._remoteIpAddresses.IsLocalDeepDirty() ||
                this._modemConfigurations.IsLocalDeepDirty() ||
                this._downloadSettings.IsLocalDeepDirty();


        }

        public override void SetLocalDeepClean()
        {
            // Clears this object's local flag first, then each child's local state in the same
            // order used by the checks.
            this.SetLocalClean();
            this._userInformations.SetLocalDeepClean();
            this._companyInformations.SetLocalDeepClean();
            this._projectInformations.SetLocalDeepClean();
            this._projectProtection.SetLocalDeepClean();
            this._applicationProtection.SetLocalDeepClean();
            this._remoteIpAddresses.SetLocalDeepClean();
            this._modemConfigurations.SetLocalDeepClean();
            this._downloadSettings.SetLocalDeepClean();
        }
    }
}
