/*
 * Keeps the application state around the project as named values in one dictionary, read and
 * written through Get and Set, plus a set of traced watch-list ids. Set raises PropertyChanged for
 * the stored name and for each computed property that reads it, so bindings on ConnectedAndSync or
 * the CanEdit flags refresh without any storage of their own. The four status properties also
 * raise their own typed event after storing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities.Events;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Entities
{
    /// <summary>
    /// The state of the application around the current project: culture, connection to the
    /// controller, running operations, tracing and the statuses of each part. Every change is
    /// announced through PropertyChanged, and each status also through its own event.
    /// </summary>
    public class ApplicationContext : IApplicationContext
    {
        /// <summary>
        /// Ids of the watch lists being traced. Because this is a set, adding the same id twice
        /// counts once, and IsTracing stays true until every added id is removed.
        /// </summary>
        private readonly HashSet<Guid> _tracedWatchLists = new HashSet<Guid>();
        /// <summary>
        /// Backing store of the simple properties, keyed by property name; a name missing from it
        /// reads as the type's default.
        /// </summary>
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public ApplicationContext(ProjectDescriptor project)
        {
            // The cultures are taken from the calling thread once, at construction, and later
            // changes to the thread's culture are not followed. CanWriteController starts true;
            // every other bool property reads false until it is set.
            ApplicationCulture = CultureInfo.CurrentCulture;
            ApplicationUiCulture = CultureInfo.CurrentUICulture;
            CanWriteController = true;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler<GlobalPropertiesStatusEventArgs> GlobalPropertiesStatusChanged;

        public event EventHandler<ProgramStatusEventArgs> ProgramStatusChanged;

        public event EventHandler<DisplayStatusEventArgs> DisplayStatusChanged;

        public event EventHandler<HardwareStatusEventArgs> HardwareStatusChanged;

        public CultureInfo ApplicationCulture { get { return Get<CultureInfo>("ApplicationCulture"); } set { Set("ApplicationCulture", value); } }

        public CultureInfo ApplicationUiCulture { get { return Get<CultureInfo>("ApplicationUiCulture"); } set { Set("ApplicationUiCulture", value); } }

        public bool IsLaunchedByExternalApplication { get { return Get<bool>("IsLaunchedByExternalApplication"); } set { Set("IsLaunchedByExternalApplication", value); } }

        /// <summary>
        /// IsRunning feeds RunningAndSync, so a change to it is announced under that name too.
        /// </summary>
        public bool IsRunning { get { return Get<bool>("IsRunning"); } set { Set("IsRunning", value, "RunningAndSync"); } }

        public bool IsSimuLaunched { get { return Get<bool>("IsSimuLaunched"); } set { Set("IsSimuLaunched", value); } }

        /// <summary>
        /// OperationInProgress is read by CanEditProgram, CanEditConfiguration,
        /// CanEditFunctionalMode and CanEditMetadataObject, and all four are announced with it.
        /// </summary>
        public bool OperationInProgress { get { return Get<bool>("OperationInProgress"); } set { Set("OperationInProgress", value, "CanEditProgram", "CanEditConfiguration", "CanEditFunctionalMode", "CanEditMetadataObject"); } }

        public bool HasProgressStatus { get { return Get<bool>("HasProgressStatus"); } set { Set("HasProgressStatus", value); } }

        public double ProgressValue { get { return Get<double>("ProgressValue"); } set { Set("ProgressValue", value); } }

        public string ProgressLibelle { get { return Get<string>("ProgressLibelle"); } set { Set("ProgressLibelle", value); } }

        /// <summary>
        /// IsConnected is read by ConnectedAndSync, through it by RunningAndSync, and by the two
        /// configuration edit flags; all four are announced with it.
        /// </summary>
        public bool IsConnected { get { return Get<bool>("IsConnected"); } set { Set("IsConnected", value, "ConnectedAndSync", "RunningAndSync", "CanEditConfiguration", "CanEditFunctionalMode"); } }

        public bool IsSyncWithPlc { get { return Get<bool>("IsSyncWithPlc"); } set { Set("IsSyncWithPlc", value, "ConnectedAndSync", "RunningAndSync"); } }

        public bool IsHalted { get { return Get<bool>("IsHalted"); } set { Set("IsHalted", value); } }

        public bool IsPowerLess { get { return Get<bool>("IsPowerLess"); } set { Set("IsPowerLess", value); } }

        public bool IsStep1Firmware { get { return Get<bool>("IsStep1Firmware"); } set { Set("IsStep1Firmware", value); } }

        /// <summary>
        /// True while at least one watch list is traced.
        /// </summary>
        public bool IsTracing
        {
            get { return _tracedWatchLists.Count > 0; }
        }

        public bool CanAddWatchListTracing(Guid watchListId)
        {
            return !_tracedWatchLists.Contains(watchListId);
        }

        public void AddWatchListTracing(Guid watchListId)
        {
            // HashSet.Add returns false for an id already traced, so a duplicate raises nothing. A
            // second, distinct id still announces IsTracing, even though its value stays true.
            if (_tracedWatchLists.Add(watchListId))
            {
                RaisePropertyChanged("IsTracing");
            }
        }

        public void RemoveWatchListTracing(Guid watchListId)
        {
            // Removing an id that is not traced raises nothing.
            if (_tracedWatchLists.Remove(watchListId))
            {
                RaisePropertyChanged("IsTracing");
            }
        }

        public bool ConnectedAndSync
        {
            get { return IsConnected && IsSyncWithPlc; }
        }

        public bool RunningAndSync
        {
            // True only when the controller is running, connected and in sync; if any of the three
            // turns false, this turns false.
            get { return IsRunning && ConnectedAndSync; }
        }

        public bool CanEditProgram
        {
            get { return !OperationInProgress; }
        }

        public string CannotEditProgramReason
        {
            // Empty while the program can be edited; otherwise the current progress text, which is
            // null if none was ever set.
            get { return CanEditProgram ? string.Empty : ProgressLibelle; }
        }

        public bool CanEditConfiguration
        {
            // Configuration and functional mode are locked both during an operation and while
            // connected, whereas program and metadata are locked only during an operation.
            get { return !OperationInProgress && !IsConnected; }
        }

        public bool CanEditFunctionalMode
        {
            get { return !OperationInProgress && !IsConnected; }
        }

        public bool CanEditMetadataObject
        {
            get { return !OperationInProgress; }
        }

        public bool CanWriteController { get { return Get<bool>("CanWriteController"); } set { Set("CanWriteController", value); } }

        public bool AreMonitoredValuesInHexadecimal { get { return Get<bool>("AreMonitoredValuesInHexadecimal"); } set { Set("AreMonitoredValuesInHexadecimal", value); } }

        public MessageLevel GlobalPropertiesStatus
        {
            get { return Get<MessageLevel>("GlobalPropertiesStatus"); }
            set
            {
                Set("GlobalPropertiesStatus", value);
                // Set announces only a real change, but this event fires on every assignment, even
                // when the value is already held; the three status setters below behave the same
                // way.
                GlobalPropertiesStatusChanged?.Invoke(this, new GlobalPropertiesStatusEventArgs(value));
            }
        }

        public MessageLevel ProgramStatus
        {
            get { return Get<MessageLevel>("ProgramStatus"); }
            set
            {
                Set("ProgramStatus", value);
                ProgramStatusChanged?.Invoke(this, new ProgramStatusEventArgs(value));
            }
        }

        public DeviceMessageLevel DisplayStatus
        {
            get { return Get<DeviceMessageLevel>("DisplayStatus"); }
            set
            {
                Set("DisplayStatus", value);
                DisplayStatusChanged?.Invoke(this, new DisplayStatusEventArgs(value));
            }
        }

        public MessageLevel HardwareStatus
        {
            get { return Get<MessageLevel>("HardwareStatus"); }
            set
            {
                Set("HardwareStatus", value);
                HardwareStatusChanged?.Invoke(this, new HardwareStatusEventArgs(value));
            }
        }

        public MessageLevel CommissioningStatus { get { return Get<MessageLevel>("CommissioningStatus"); } set { Set("CommissioningStatus", value); } }

        public bool IsValidationButtonEnabled { get { return Get<bool>("IsValidationButtonEnabled"); } set { Set("IsValidationButtonEnabled", value); } }

        public bool AllowProjectReload { get { return Get<bool>("AllowProjectReload"); } set { Set("AllowProjectReload", value); } }

        /// <summary>
        /// Tells the views that show bits by index that their values changed.
        /// </summary>
        public void RaiseBitIndexedValueChanged()
        {
            // No property of this class has this name; listeners react to the string alone.
            RaisePropertyChanged("BitIndexedValue");
        }

        private T Get<T>(string name)
        {
            object value;
            // The stored object is unboxed back to T. A key never set gives default(T), for
            // example false or null.
            return _values.TryGetValue(name, out value) ? (T)value : default(T);
        }

        /// <summary>
        /// Stores a value and announces it, with the derived properties it changes, when it
        /// differs from the one held.
        /// </summary>
        private void Set<T>(string name, T value, params string[] derived)
        {
            // Equals compares boxed values by value, so assigning true over a stored true does
            // nothing. A key never set is always stored and announced, even when the value equals
            // the default Get returned: the first IsRunning = false still raises PropertyChanged.
            if (_values.ContainsKey(name) && Equals(_values[name], value))
            {
                return;
            }
            _values[name] = value;
            RaisePropertyChanged(name);
            // Derived names are raised after the stored one, so a listener on a derived property
            // reads the new stored value.
            foreach (string property in derived)
            {
                RaisePropertyChanged(property);
            }
        }

        private void RaisePropertyChanged(string propertyName)
        {
            // With no subscriber, nothing is raised.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
