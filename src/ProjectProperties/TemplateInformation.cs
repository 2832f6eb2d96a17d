namespace JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties
{
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// This is a plain holder with no change notification or dirty tracking.
    /// </summary>
    public class TemplateInformation
    {
        private List<string> _associatedFiles = null;

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the infos.
        /// </summary>
        /// <value>
        /// The infos.
        /// </value>
        public FileInfo Infos { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance has help.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance has help; otherwise, <c>false</c>.
        /// </value>
        public bool HasAssociatedHelp { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance has associated files.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance has associated files; otherwise, <c>false</c>.
        /// </value>
        public bool HasAssociatedFiles
        {
            get
            {
                // This is false when no list is assigned.
                return this.AssociatedFiles.Count > 0;
            }
        }

        /// <summary>
        /// Gets or sets the associated files.
        /// </summary>
        /// <value>
        /// The associated files.
        /// </value>
        public List<string> AssociatedFiles
        {
            get
            {
                // When the list is unset, a fresh empty list comes back on every read, so adding
                // to it is lost until a list is assigned.
                if (this._associatedFiles == null)
                {
                    return new List<string>();
                }
                else
                {
                    return this._associatedFiles;
                }
            }

            set
            {
                this._associatedFiles = value;
            }
        }
    }
}
