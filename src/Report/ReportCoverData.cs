/*
 * Holds the project name, photo and description shown on a report cover, each normalised to a
 * non-null string, and IsEmpty tells whether any of them has content.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    using ProjectProperties;
    using System;

    public class ReportCoverData
    {
        public ReportCoverData(ProjectInformations projectInformation)
        {
            // A null projectInformation gives three empty strings, and any null or empty field
            // also becomes String.Empty, so none of the properties is ever null after
            // construction.
            if (projectInformation != null)
            {
                Name = String.IsNullOrEmpty(projectInformation.Name) ? String.Empty : projectInformation.Name;
                Photo = String.IsNullOrEmpty(projectInformation.Photo) ? String.Empty : projectInformation.Photo;
                Description = String.IsNullOrEmpty(projectInformation.Description) ? String.Empty : projectInformation.Description;
            }
            else
            {
                Name = String.Empty;
                Photo = String.Empty;
                Description = String.Empty;
            }
        }

        public String Name { get; private set; }

        public String Photo { get; private set; }

        public String Description { get; private set; }

        /// <summary>
        /// True only when all three are empty; a cover with just a photo counts as not empty.
        /// </summary>
        public Boolean IsEmpty
        {
            get
            {
                return String.IsNullOrEmpty(Name) &&
                       String.IsNullOrEmpty(Photo) &&
                       String.IsNullOrEmpty(Description);
            }
        }
    }
}
