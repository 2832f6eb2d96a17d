/*
 * Gathers the report footer content: the project name, the user's contact and address details, and
 * whether an error message should be shown. The user fields are only null-safe when no user
 * information is supplied, while the project name is always normalised.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    using System;

    using ProjectProperties;

    public class ReportFooterData
    {
        /// <summary>
        /// Passed through unchanged from showErrorInFooter.
        /// </summary>
        public Boolean ShowErrorMessage { get; private set; }
        public String ProjectName { get; private set; }
        public String LastName { get; private set; }
        public String FirstName { get; private set; }
        public String PhoneNumber { get; private set; }
        public String CellNumber { get; private set; }
        public String Email { get; private set; }
        public String Street { get; private set; }
        public String City { get; private set; }
        public String ZipCode { get; private set; }
        public String State { get; private set; }
        public String Country { get; private set; }

        public ReportFooterData(String projectName, UserInformations userInformation, bool showErrorInFooter)
        {
            ShowErrorMessage = showErrorInFooter;
            // When userInformation is supplied, its values are copied as they are, so individual
            // fields can still be null. Only a missing userInformation guarantees empty strings
            // everywhere.
            if (userInformation != null)
            {
                LastName = userInformation.LastName;
                FirstName = userInformation.FirstName;
                PhoneNumber = userInformation.PhoneNumber;
                CellNumber = userInformation.CellNumber;
                Email = userInformation.Email;
                Street = userInformation.Street;
                City = userInformation.City;
                ZipCode = userInformation.ZipCode;
                State = userInformation.State;
                Country = userInformation.Country;
            }
            else
            {
                LastName = String.Empty;
                FirstName = String.Empty;
                PhoneNumber = String.Empty;
                CellNumber = String.Empty;
                Email = String.Empty;
                Street = String.Empty;
                City = String.Empty;
                ZipCode = String.Empty;
                State = String.Empty;
                Country = String.Empty;
            }

            // A null or empty project name is stored as String.Empty regardless of the user
            // information.
            ProjectName = String.IsNullOrEmpty(projectName) ? String.Empty : projectName;
        }
    }
}
