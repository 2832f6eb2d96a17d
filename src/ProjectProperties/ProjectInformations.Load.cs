/*
 * Copies project fields through the setters. Load copies the name, description and photo.
 * LoadWithoutImage copies only the name and description and keeps the current Photo.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties
{
    public partial class ProjectInformations
    {
        public override void Load(BaseEntity source)
        {
            ProjectInformations projecInformations = source as ProjectInformations;
            // A null source or any source that is not a ProjectInformations makes Load a no-op.
            if (projecInformations != null)
            {
                this.Name = projecInformations.Name;
                // The Description setter cuts any text longer than DescriptionMaxLength.
                this.Description = projecInformations.Description;
                this.Photo = projecInformations.Photo;
            }
        }

        /// <summary>
        /// A null source is a no-op.
        /// </summary>
        public void LoadWithoutImage(ProjectInformations source)
        {
            if (source != null)
            {
                this.Name = source.Name;
                this.Description = source.Description;
            }
        }


    }
}
