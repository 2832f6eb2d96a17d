/*
 * Holds the company details and logo shown in a report header, with every property guaranteed
 * non-null. The constructor first sets all nine fields to empty strings, then overwrites only the
 * ones the company information supplies with non-empty text. IsEmpty reports whether nothing was
 * supplied at all.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    using System;

    using ProjectProperties;

    public class ReportHeaderData
    {
        public String Name { get; private set; }
        public String PhoneNumber { get; private set; }
        public String Street { get; private set; }
        public String City { get; private set; }
        public String ZipCode { get; private set; }
        public String State { get; private set; }
        public String Country { get; private set; }
        public String WebSite { get; private set; }
        public String Logo { get; private set; }

        /// <summary>
        /// True only when all nine fields are empty, so a header with just a logo or just a website
        /// is not empty.
        /// </summary>
        public Boolean IsEmpty 
        {
            get
            {
                return String.IsNullOrEmpty(Name) &&
                    String.IsNullOrEmpty(PhoneNumber) &&
                    String.IsNullOrEmpty(Street) &&
                    String.IsNullOrEmpty(City) &&
                    String.IsNullOrEmpty(ZipCode) &&
                    String.IsNullOrEmpty(State) &&
                    String.IsNullOrEmpty(Country) &&
                    String.IsNullOrEmpty(WebSite) &&
                    String.IsNullOrEmpty(Logo);
            }
        }

        /// <summary>
        /// Defaults are set before the null check so that an early return on a null argument still
        /// leaves every property as an empty string rather than null.
        /// </summary>
        public ReportHeaderData(CompanyInformations information)
        {
            InitializeFields();

            if(information == null)
            {
                return;
            }

            InitializeWithCompanyInformation(information);
        }

        private void InitializeFields()
        {
            Name = String.Empty;
            PhoneNumber = String.Empty;
            Street = String.Empty;
            City = String.Empty;
            ZipCode = String.Empty;
            State = String.Empty;
            Country = String.Empty;
            WebSite = String.Empty;
            Logo = String.Empty;
        }

        /// <summary>
        /// Requires a non-null argument, which the constructor ensures. A null or empty source
        /// value is skipped, keeping the String.Empty default from InitializeFields.
        /// </summary>
        private void InitializeWithCompanyInformation(CompanyInformations information)
        {

            if (!String.IsNullOrEmpty(information.Name))
            {
                Name = information.Name;
            }

            if (!String.IsNullOrEmpty(information.PhoneNumber))
            {
                PhoneNumber = information.PhoneNumber;
            }

            if (!String.IsNullOrEmpty(information.Street))
            {
                Street = information.Street;
            }
            if (!String.IsNullOrEmpty(information.City))
            {
                City = information.City;
            }

            if (!String.IsNullOrEmpty(information.ZipCode))
            {
                ZipCode = information.ZipCode;
            }

            if (!String.IsNullOrEmpty(information.State))
            {
                State = information.State;
            }

            if (!String.IsNullOrEmpty(information.Country))
            {
                Country = information.Country;
            }

            if (!String.IsNullOrEmpty(information.WebSite))
            {
                WebSite = information.WebSite;
            }

            if (!String.IsNullOrEmpty(information.Logo))
            {
                Logo = information.Logo;
            }
        }
    }
}
