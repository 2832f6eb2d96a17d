/*
 * Copies the ten user fields through the public setters. These setters notify on every assignment,
 * even when a value is unchanged, so one Load raises ten notifications.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties
{
    public partial class UserInformations
    {
        public override void Load(BaseEntity source)
        {
            // A null source or any source that is not a UserInformations leaves this object
            // unchanged.
            UserInformations userInformations = source as UserInformations;
            if (userInformations != null)
            {
                this.FirstName = userInformations.FirstName;
                this.LastName = userInformations.LastName;
                this.PhoneNumber = userInformations.PhoneNumber;
                this.CellNumber = userInformations.CellNumber;
                this.Email = userInformations.Email;
                this.Street = userInformations.Street;
                this.City = userInformations.City;
                this.ZipCode = userInformations.ZipCode;
                this.State = userInformations.State;
                this.Country = userInformations.Country;
            }
        }
    }
}
