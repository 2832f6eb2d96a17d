/*
 * Holds a sample project's name, description, file info and associated files. AssociatedFiles
 * never returns null: while unset, it returns a new empty list on each call, so items added to
 * that list are not kept.
 */
using System.Collections.Generic;
using System.IO;

namespace JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties
{
    public class SampleProjectInformation
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public FileInfo Infos { get; set; }

		private List<string>_associatedFiles;
        public bool HasAssociatedFiles { get { return AssociatedFiles.Count > 0; } }
        public List<string> AssociatedFiles
        {
            get {
                if (_associatedFiles == null)
                    return new List<string>();
                return _associatedFiles;
            }
            set{ _associatedFiles = value;}
        }
    }
}
