/*
 * Copies company fields from another instance through the public setters, so each field that
 * differs raises its own change notification. Load copies every field, including Logo.
 * LoadWithoutImage copies the same text fields but leaves the current Logo in place.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties
{
    public partial class CompanyInformations
    {
        public override void Load(BaseEntity source)
        {
            // A null source or any source that is not a CompanyInformations makes Load a no-op.
            CompanyInformations companyInformations = source as CompanyInformations;
            if (companyInformations != null)
            {
                this.Name = companyInformations.Name;
                this.PhoneNumber = companyInformations.PhoneNumber;
                this.Street = companyInformations.Street;
                this.City = companyInformations.City;
                this.ZipCode = companyInformations.ZipCode;
                this.State = companyInformations.State;
                this.Country = companyInformations.Country;
                this.WebSite = companyInformations.WebSite;
                // Logo is copied through its setter, which raises its notification with different
                // flags from the text fields.
                this.Logo = companyInformations.Logo;
            }
        }

        /// <summary>
        /// A null argument is a no-op. Logo is never touched, so the text fields can be refreshed
        /// without replacing the stored image.
        /// </summary>
        public void LoadWithoutImage(CompanyInformations companyInformations)
        {
            if (companyInformations != null)
            {
                this.Name = companyInformations.Name;
                this.PhoneNumber = companyInformations.PhoneNumber;
                this.Street = companyInformations.Street;
                this.City = companyInformations.City;
                this.ZipCode = companyInformations.ZipCode;
                this.State = companyInformations.State;
                this.Country = companyInformations.Country;
                this.WebSite = companyInformations.WebSite;
            }
        }
    }
}
