using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;

namespace JaldeMex.Automation.SoMachineBasic.Entities
{
    ///<summary>
    ///Class which represents an user settings
    ///</summary>
    public class UserSettings : INotifyPropertyChanged
    {
        /// <summary>
        /// Holds only a file name, with no directory part.
        /// </summary>
        public const String FileName = "UserSettings.xml";

        ///<summary>
        ///Gets the singleton
        ///</summary>
        public static UserSettings Instance
        {
            // Created on first read. Every later read returns the same object, so these settings
            // are shared across the whole process.
            get
            {
                return _instance ?? (_instance = new UserSettings());
            }
        }

        ///<summary>
        ///Gets or sets the prefered plc name
        ///</summary>
        public string PreferedPlcName
        {
            get { return _preferedPlcName; }
            set
            {
                // Each setter stores the value and raises PropertyChanged only when the value
                // differs, so writing the current value again notifies no one. Strings compare by
                // value, so null and String.Empty count as different.
                if (_preferedPlcName != value)
                {
                    _preferedPlcName = value;
                    RaisePropertyChanged("PreferedPlcName");
                }
            }
        }

        ///<summary>
        ///Gets or sets a value indicating whether AutoCompletion feature is enabled
        ///</summary>
        public bool SmartCodingAutoCompletion
        {
            get
            {
                return _smartCodingAutoCompletion;
            }
            set
            {
                if (_smartCodingAutoCompletion != value)
                {
                    _smartCodingAutoCompletion = value;
                    RaisePropertyChanged("SmartCodingAutoCompletion");
                }
            }
        }

        ///<summary>
        ///Gets or sets a value indicating whether TooltipHelper feature is enabled
        ///</summary>
        public bool SmartCodingTooltipHelper
        {
            get
            {
                return _smartCodingTooltipHelper;
            }
            set
            {
                if (_smartCodingTooltipHelper != value)
                {
                    _smartCodingTooltipHelper = value;
                    RaisePropertyChanged("SmartCodingTooltipHelper");
                }
            }
        }

        ///<summary>
        ///Gets or sets a value indicating ladder gridlines style
        ///</summary>
        public string LadderGridLinesStyle
        {
            get
            {
                // Default is "Dots". Any string is stored as given.
                return _ladderGridLinesStyle;
            }
            set
            {
                if (_ladderGridLinesStyle != value)
                {
                    _ladderGridLinesStyle = value;
                    RaisePropertyChanged("LadderGridLinesStyle");
                }
            }
        }

        ///<summary>
        ///Gets or sets a value indicating ladder shortcut set
        ///</summary>
        public string LadderShortcutSet
        {
            get
            {
                return _ladderShortcutSet;
            }
            set
            {
                if (_ladderShortcutSet != value)
                {
                    _ladderShortcutSet = value;
                    RaisePropertyChanged("LadderShortcutSet");
                }
            }
        }

        ///<summary>
        ///Gets or sets a value indicating whether the ladder uses only symbols
        ///</summary>
        public bool LadderUseOnlySymbols
        {
            get
            {
                return _ladderUseOnlySymbols;
            }
            set
            {
                if (_ladderUseOnlySymbols != value)
                {
                    _ladderUseOnlySymbols = value;
                    RaisePropertyChanged("LadderUseOnlySymbols");
                }
            }
        }

        ///<summary>
        ///Gets or sets a value indicating whether the ladder pointer is reset
        ///</summary>
        public bool LadderResetPointer
        {
            get
            {
                return _ladderResetPointer;
            }
            set
            {
                if (_ladderResetPointer != value)
                {
                    _ladderResetPointer = value;
                    RaisePropertyChanged("LadderResetPointer");
                }
            }
        }

        ///<summary>
        ///Gets or sets a value indicating the column count
        ///</summary>
        public int LadderColumnCount
        {
            get
            {
                return _ladderColumnCount;
            }
            set
            {
                // Any int, including zero or a negative value, is stored as is. The default is 11.
                if (_ladderColumnCount != value)
                {
                    _ladderColumnCount = value;
                    RaisePropertyChanged("LadderColumnCount");
                }
            }
        }

        ///<summary>
        ///Gets or sets the last folder dialog path
        ///</summary>
        public string LastFolderDialogPath
        {
            get { return _lastFolderDialogPath; }
            set
            {
                if (_lastFolderDialogPath != value)
                {
                    _lastFolderDialogPath = value;
                    RaisePropertyChanged("LastFolderDialogPath");
                }
            }
        }

        ///<summary>
        ///Gets or sets a value indicating whether InvertHelpShortcut feature is enabled
        ///</summary>
        public bool InvertHelpShortcut
        {
            get
            {
                return _invertHelpShortcut;
            }
            set
            {
                if (_invertHelpShortcut != value)
                {
                    _invertHelpShortcut = value;
                    RaisePropertyChanged("InvertHelpShortcut");
                }
            }
        }

        ///<summary>
        ///Gets or sets the last execution of licensing mechanism
        ///</summary>
        public DateTime LastLicenseCheck
        {
            get
            {
                return _lastLicenseCheck;
            }
            set
            {
                // DateTime != compares ticks only. A value that differs only in Kind is therefore
                // not stored and raises no notification.
                if (_lastLicenseCheck != value)
                {
                    _lastLicenseCheck = value;
                    RaisePropertyChanged("LastLicenseCheck");
                }
            }
        }

        ///<summary>
        ///Gets or sets a value indicating whether auto save is enabled or not
        ///</summary>
        public bool AutoSave
        {
            get
            {
                return _autoSave;
            }
            set
            {
                if (_autoSave != value)
                {
                    _autoSave = value;
                    RaisePropertyChanged("AutoSave");
                }
            }
        }

        ///<summary>
        ///Gets or sets a value indicating auto save feature
        ///</summary>
        public int AutoSaveInterval
        {
            get
            {
                return _autoSaveInterval;
            }
            set
            {
                // Default is 5. No unit or range is enforced here.
                if (_autoSaveInterval != value)
                {
                    _autoSaveInterval = value;
                    RaisePropertyChanged("AutoSaveInterval");
                }
            }
        }

        ///<summary>
        ///Gets or sets a value indicating whether COM ports should be displayed
        ///</summary>
        public bool ShowComPorts
        {
            get
            {
                return _showComPorts;
            }
            set
            {
                if (_showComPorts != value)
                {
                    _showComPorts = value;
                    RaisePropertyChanged("ShowComPorts");
                }
            }
        }

        ///<summary>
        ///Gets or sets a value indicating whether NET services should be enabled
        ///</summary>
        public bool ShowNetManage
        {
            get
            {
                return _showNetManage;
            }
            set
            {
                if (_showNetManage != value)
                {
                    _showNetManage = value;
                    RaisePropertyChanged("ShowNetManage");
                }
            }
        }

        /// <summary>
        /// Backed by _dllVerifier, but the notification carries the property name, which is what
        /// binding listeners match on.
        /// </summary>
        public string DllVerifierLevel
        {
            get
            {
                return _dllVerifier;
            }
            set
            {
                if (_dllVerifier != value)
                {
                    _dllVerifier = value;
                    RaisePropertyChanged("DllVerifierLevel");
                }
            }
        }

        public bool MultipleViews
        {
            get
            {
                return _multipleViews;
            }
            set
            {
                if (_multipleViews != value)
                {
                    _multipleViews = value;
                    RaisePropertyChanged("MultipleViews");
                }
            }
        }

        /// <summary>
        /// Created in the constructor and cannot be replaced from outside, so it is never null.
        /// Adding to it raises no notification.
        /// </summary>
        public List<string> AlreadySavedList { get; private set; }

        /// <summary>
        /// These two default to false, unlike most bool settings here, which start true.
        /// </summary>
        private bool _ladderUseOnlySymbols;
        private bool _multipleViews;

        /// <summary>
        /// Global Ip definitions
        /// </summary>
        public ObservableCollection<string> GlobalIps { get; private set; }

        /// <summary>
        /// This method is only used to notify that the observable collection has changed
        /// </summary>
        public void GlobalIpsUpdated()
        {
            // Changing GlobalIps raises CollectionChanged on the collection only. Callers invoke
            // this so that listeners on this object's PropertyChanged also hear of the change.
            RaisePropertyChanged("GlobalIps");
        }

        /// <summary>
        /// This list represents global modems
        /// </summary>
        public ObservableCollection<SerialLineConfigurationEntity> GlobalModems { get; private set; }

        /// <summary>
        /// Notifies that the global modens have changed.
        /// </summary>
        public void GlobalModemsUpdated()
        {
            // Same role as GlobalIpsUpdated, for GlobalModems.
            RaisePropertyChanged("GlobalModems");
        }

        #region Event notification

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            // With no subscribers the event field is null, so nothing is raised.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        /// <summary>
        /// Private, so Instance is the only way to get an object. The three collections are created
        /// here and start empty, and none of them is ever null.
        /// </summary>
        private UserSettings()
        {
            AlreadySavedList = new List<string>();
            GlobalIps = new ObservableCollection<string>();

            #region Initialization of GlobalModems collection

            GlobalModems = new ObservableCollection<SerialLineConfigurationEntity>();

            #endregion
        }


        /// <summary>
        /// A fresh instance starts with the field values below until something assigns them.
        /// </summary>
        private static UserSettings _instance;
        private string _preferedPlcName = String.Empty;
        private bool _smartCodingAutoCompletion = true;
        private bool _smartCodingTooltipHelper = true;
        private string _ladderGridLinesStyle = "Dots";
        private string _ladderShortcutSet = String.Empty;
        private bool _ladderResetPointer = true;
        private int _ladderColumnCount = 11;
        private string _lastFolderDialogPath = String.Empty;
        private string _dllVerifier = String.Empty;
        private bool _invertHelpShortcut = true;
        private DateTime _lastLicenseCheck = new DateTime(1900, 01, 01);
        private bool _autoSave = true;
        private int _autoSaveInterval = 5;
        private bool _showComPorts = true;
        private bool _showNetManage = true;
    }
}
