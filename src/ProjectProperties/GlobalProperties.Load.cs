/*
 * Loads into the existing child entities rather than replacing the references, so the child
 * instances held here stay the same, and each child's Load decides what is copied. Two scalar
 * settings are then copied through their setters. A null source or any source that is not a
 * GlobalProperties leaves everything unchanged.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties
{
    public partial class GlobalProperties
    {
        public override void Load(BaseEntity source)
        {
            GlobalProperties globalProperties = source as GlobalProperties;
            if (globalProperties != null)
            {
                this._userInformations.Load(globalProperties.UserInformations);
                this._companyInformations.Load(globalProperties.CompanyInformations);
                this._projectInformations.Load(globalProperties.ProjectInformations);
                this._projectProtection.Load(globalProperties.ProjectProtection);
                this._applicationProtection.Load(globalProperties.ApplicationProtection);
                this._remoteIpAddresses.Load(globalProperties.RemoteIpAddresses);
                this._modemConfigurations.Load(globalProperties.ModemConfigurations);
                this._downloadSettings.Load(globalProperties.DownloadSettings);
                // The KeepModbusParameters setter notifies on every assignment. The UnitId setter
                // notifies only when the value changes.
                this.KeepModbusParameters = globalProperties.KeepModbusParameters;
                this.UnitId = globalProperties.UnitId;
            }
        }
    }
}
