using System;
using System.ComponentModel;
using System.Globalization;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Entities.Events;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Entities
{
    /// <summary>
    /// Describes a application context
    /// </summary>
    public interface IApplicationContext : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets or sets the application culture
        /// </summary>
        CultureInfo ApplicationCulture { get; set; }

        /// <summary>
        /// Gets or sets the application ui culture
        /// </summary>
        CultureInfo ApplicationUiCulture { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if SoMachineBasic is launched by an external application
        /// </summary>
        bool IsLaunchedByExternalApplication { get; set; }

        /// <summary>
        /// Gets or sets if SoMachineBasic is currently running
        /// </summary>
        bool IsRunning { get; set; }

        /// <summary>
        /// Gets or sets if SoMachineBasic has launched the simulator
        /// </summary>
        bool IsSimuLaunched { get; set; }

        /// <summary>
        /// Gets or sets if an operation is in progress
        /// </summary>
        bool OperationInProgress { get; set; }

        /// <summary>
        /// Gets or sets if an operation has a progress status
        /// </summary>
        bool HasProgressStatus { get; set; }

        /// <summary>
        /// Gets or sets the operation progress value
        /// </summary>
        double ProgressValue { get; set; }

        /// <summary>
        /// Gets or sets the operation progress libelle
        /// </summary>
        string ProgressLibelle { get; set; }

        /// <summary>
        /// These state flags are settable, whereas ConnectedAndSync and RunningAndSync below are
        /// read-only.
        /// </summary>
        bool IsConnected { get; set; }

        bool IsSyncWithPlc { get; set; }

        bool IsHalted { get; set; }

        bool IsPowerLess { get; set; }

        bool IsStep1Firmware { get; set; }

        /// <summary>
        /// IsTracing has no setter here. The interface changes tracing only through the three
        /// methods below, each keyed by a watch-list Guid.
        /// </summary>
        bool IsTracing { get; }

        /// <summary>
        /// A query that pairs with AddWatchListTracing for the same Guid.
        /// </summary>
        bool CanAddWatchListTracing(Guid watchListId);

        void AddWatchListTracing(Guid watchListId);

        void RemoveWatchListTracing(Guid watchListId);

        #region handle read only state

        /// <summary>
        /// Gets if controller is connected and project is synchronized
        /// </summary>
        bool ConnectedAndSync { get; }

        /// <summary>
        /// Gets if controller is running and project is synchronized
        /// </summary>
        bool RunningAndSync { get; }

        /// <summary>
        /// Gets or sets wether the program is editable
        /// </summary>
        bool CanEditProgram { get; }
        /// <summary>
        /// Pairs with CanEditProgram. It is read-only, as is every Can member here except
        /// CanWriteController.
        /// </summary>
        string CannotEditProgramReason { get; }

        bool CanEditConfiguration { get; }

        bool CanEditFunctionalMode { get; }

        bool CanEditMetadataObject { get; }

        /// <summary>
        /// The only Can member with a setter, so callers may assign it directly.
        /// </summary>
        bool CanWriteController { get; set; }

        bool AreMonitoredValuesInHexadecimal { get; set; }

        #endregion

        #region handle statuses

        #region declare events used to update statuses

        /// <summary>
        /// One event exists for each of four statuses. CommissioningStatus has no matching event.
        /// DisplayStatus uses UserNotification.DeviceMessageLevel, while the others use
        /// MessageLevel.
        /// </summary>
        event EventHandler<GlobalPropertiesStatusEventArgs> GlobalPropertiesStatusChanged;
        event EventHandler<ProgramStatusEventArgs> ProgramStatusChanged;
        event EventHandler<DisplayStatusEventArgs> DisplayStatusChanged;
        event EventHandler<HardwareStatusEventArgs> HardwareStatusChanged;

        #endregion

        /// <summary>
        /// Gets or set the message status of the global properties
        /// </summary>
        MessageLevel GlobalPropertiesStatus { get; set; }

        /// <summary>
        /// Gets or set the message status of the program
        /// </summary>
        MessageLevel ProgramStatus { get; set; }

        /// <summary>
        /// Gets or set the message status of the display
        /// </summary>
        Common.CommonCore.UserNotification.DeviceMessageLevel DisplayStatus { get; set; }

        /// <summary>
        /// Gets or set the message status of the hardware
        /// </summary>
        MessageLevel HardwareStatus { get; set; }

        /// <summary>
        /// Gets or set the message status of the Commissioning
        /// </summary>
        MessageLevel CommissioningStatus { get; set; }

        bool IsValidationButtonEnabled { get; set; }

        #endregion

        bool AllowProjectReload { get; set; }

        #region INDEXED BIT DISPLAY

        void RaiseBitIndexedValueChanged();

        #endregion
    }
}
