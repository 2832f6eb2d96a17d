namespace JaldeMex.Automation.SoMachineBasic.Entities
{
    using JaldeMex.Automation.SoMachineBasic.LanguageModel;

    /// <summary>
    /// Event data raised once a project has been saved
    /// </summary>
    public class ProjectSavedEventArgs : System.EventArgs
    {
        /// <summary>
        /// Save project result
        /// </summary>
        public SaveProjectResult SaveProjectResult { get; set; }

        /// <summary>
        /// Project file path
        /// </summary>
        public string ProjectFilePath { get; set; }
    }
}
