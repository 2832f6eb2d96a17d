using System;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.UserLabels;
using JaldeMex.Automation.SoMachineBasic.Entities.Events;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;

namespace JaldeMex.Automation.SoMachineBasic.Entities
{
    /// <summary>
    /// A project: its hardware and software configurations and its functional level. Whoever
    /// loads a project into it raises the loading and loaded events around the load, so that
    /// the objects built over the project (PlcObjects) drop and rebuild what they hold.
    /// </summary>
    public class ProjectDescriptor
    {
        private readonly HardwareConfiguration _hardwareConfiguration;
        private readonly SoftwareConfiguration _softwareConfiguration;
        private readonly KP_Application _displayConfiguration;
        private readonly DisplayUserLabelsConfiguration _displayUserLabelsConfiguration;

        public ProjectDescriptor(string path, bool isNew)
        {
            ManagementLevel = ManagementLevel.ML7;
            _hardwareConfiguration = new HardwareConfiguration();
            _softwareConfiguration = new SoftwareConfiguration();
            _displayConfiguration = new KP_Application();
            _displayUserLabelsConfiguration = new DisplayUserLabelsConfiguration();
        }

        public event EventHandler<ProjectLoadedEventArgs> NewProjectLoading;

        public event EventHandler<ProjectLoadedEventArgs> NewProjectLoaded;

        public event EventHandler<ProjectLoadedEventArgs> NewProjectReLoading;

        public event EventHandler<ProjectLoadedEventArgs> NewProjectReLoaded;

        /// <summary>
        /// The functional level the project is built for; it decides which features and which
        /// file formats are used.
        /// </summary>
        public ManagementLevel ManagementLevel { get; set; }

        public HardwareConfiguration HardwareConfiguration
        {
            get { return _hardwareConfiguration; }
        }

        public SoftwareConfiguration SoftwareConfiguration
        {
            get { return _softwareConfiguration; }
        }

        /// <summary>
        /// The keypad display application: its pages, actions and alarms.
        /// </summary>
        public KP_Application DisplayConfiguration
        {
            get { return _displayConfiguration; }
        }

        /// <summary>
        /// The user labels of the keypad display, in each language.
        /// </summary>
        public DisplayUserLabelsConfiguration DisplayUserLabelsConfiguration
        {
            get { return _displayUserLabelsConfiguration; }
        }

        public void RaiseNewProjectLoading(ProjectLoadedEventArgs e)
        {
            NewProjectLoading?.Invoke(this, e);
        }

        public void RaiseNewProjectLoaded(ProjectLoadedEventArgs e)
        {
            NewProjectLoaded?.Invoke(this, e);
        }

        public void RaiseNewProjectReLoading(ProjectLoadedEventArgs e)
        {
            NewProjectReLoading?.Invoke(this, e);
        }

        public void RaiseNewProjectReLoaded(ProjectLoadedEventArgs e)
        {
            NewProjectReLoaded?.Invoke(this, e);
        }
    }
}
