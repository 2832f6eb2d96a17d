using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities
{

    /// <summary>
    /// A service you can use to transform a project to dirty state (which means it has been modified)
    /// </summary>
    public interface IProjectDirtyService : IDisposable
    {
        /// <summary>
        /// Stack the deactivations of dirty
        /// </summary>
        void StackDeactivation(bool isLocal = false);

        /// <summary>
        /// Stack the activations of dirty
        /// </summary>
        void StackActivation(bool isLocal = false);

        /// <summary>
        /// UnStack the deactivations of dirty
        /// </summary>
        void UnStackDeactivation(bool isLocal = false);

        /// <summary>
        /// Know if the notification has been deactivated
        /// </summary>
        /// <returns>True if not deactivated</returns>
        bool IsNotificationActivated(bool isLocal = false);

        /// <summary>
        /// Request to set the projet dirty
        /// </summary>
        void RequestMonitorDirty();

        /// <summary>
        /// Request to set the projet local dirty
        /// </summary>
        void RequestMonitorLocalDirty();

        /// <summary>
        /// Start monitoring a project dirty state
        /// </summary>
        void StartMonitoring(ProjectDescriptor monitoredProject);

        /// <summary>
        /// Stop monitoring a project dirty state
        /// </summary>
        void StopMonitoring();

    }
}
