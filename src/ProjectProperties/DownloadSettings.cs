/*
 * Holds nine boolean download options, including whether memories are reset and which comments,
 * watch lists, properties and project info are included, and sets all of them to true on
 * construction. Each property setter raises a change notice only when its value really changes.
 * Load copies another instance through those setters and then marks the object clean. Equals
 * compares all nine flags, and Clone copies the fields straight into a fresh instance.
 */
using System;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;

namespace JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties
{
    public class DownloadSettings : BaseEntity, ICloneable
    {
        /// <summary>
        /// The constructor and Clone write these backing fields directly, bypassing the setters, so
        /// neither path raises change notices.
        /// </summary>
        private bool _resetMemories;
        private bool _downloadSymbolsComments;
        private bool _downloadWatchLists;
        private bool _downloadPouNamesComments;
        private bool _downloadRungNamesComments;
        private bool _downloadIlComments;
        private bool _downloadFrontPageProperties;
        private bool _downloadCompanyProperties;
        private bool _downloadProjectInfo;

        public bool DownloadSymbolsComments
        {
            get
            {
                return _downloadSymbolsComments;
            }
            set
            {
                // Every setter uses the same guard: assigning the current value does nothing and
                // raises no notice.
                if (_downloadSymbolsComments != value)
                {
                    _downloadSymbolsComments = value;
                    RaisePropertyChanged("DownloadSymbolsComments");
                }
            }
        }

        public bool DownloadWatchLists
        {
            get
            {
                return _downloadWatchLists;
            }
            set
            {
                if (_downloadWatchLists != value)
                {
                    _downloadWatchLists = value;
                    RaisePropertyChanged("DownloadWatchLists");
                }
            }
        }

        public bool DownloadPouNamesComments
        {
            get
            {
                return _downloadPouNamesComments;
            }
            set
            {
                if (_downloadPouNamesComments != value)
                {
                    _downloadPouNamesComments = value;
                    RaisePropertyChanged("DownloadPouNamesComments");
                }
            }
        }

        public bool DownloadRungNamesComments
        {
            get
            {
                return _downloadRungNamesComments;
            }
            set
            {
                if (_downloadRungNamesComments != value)
                {
                    _downloadRungNamesComments = value;
                    RaisePropertyChanged("DownloadRungNamesComments");
                }
            }
        }

        public bool DownloadIlComments
        {
            get
            {
                return _downloadIlComments;
            }
            set
            {
                if (_downloadIlComments != value)
                {
                    _downloadIlComments = value;
                    RaisePropertyChanged("DownloadIlComments");
                }
            }
        }

        public bool DownloadFrontPageProperties
        {
            get
            {
                return _downloadFrontPageProperties;
            }
            set
            {
                if (_downloadFrontPageProperties != value)
                {
                    _downloadFrontPageProperties = value;
                    RaisePropertyChanged("DownloadFrontPageProperties");
                }
            }
        }

        public bool DownloadCompanyProperties
        {
            get
            {
                return _downloadCompanyProperties;
            }
            set
            {
                if (_downloadCompanyProperties != value)
                {
                    _downloadCompanyProperties = value;
                    RaisePropertyChanged("DownloadCompanyProperties");
                }
            }
        }

        public bool DownloadProjectInfo
        {
            get
            {
                return _downloadProjectInfo;
            }
            set
            {
                if (_downloadProjectInfo != value)
                {
                    _downloadProjectInfo = value;
                    RaisePropertyChanged("DownloadProjectInfo");
                }
            }
        }

        public bool ResetMemories
        {
            get
            {
                return _resetMemories;
            }
            set
            {
                if (_resetMemories != value)
                {
                    _resetMemories = value;
                    RaisePropertyChanged("ResetMemories");
                }
            }
        }
        /// <summary>
        /// Every option starts enabled. The fields are set directly, so a new instance raises no
        /// property notifications while it is constructed.
        /// </summary>
        public DownloadSettings()
        {
            _resetMemories = true;
            _downloadSymbolsComments = true;
            _downloadWatchLists = true;
            _downloadPouNamesComments = true;
            _downloadRungNamesComments = true;
            _downloadIlComments = true;
            _downloadFrontPageProperties = true;
            _downloadCompanyProperties = true;
            _downloadProjectInfo = true;
        }

        /// <summary>
        /// These settings have no nested entities, so this and the other deep and local-deep
        /// variants just forward to the object's own dirty flags.
        /// </summary>
        public override void SetDeepClean()
        {
            SetClean();
        }

        public override bool IsDeepDirty()
        {
            return Dirty;
        }

        public override bool IsLocalDeepDirty()
        {
            return LocalDirty;
        }

        public override void SetLocalDeepClean()
        {
            SetLocalClean();
        }

        public override void Load(BaseEntity source)
        {
            // Any other source type, including null, leaves the settings and their dirty state
            // untouched.
            DownloadSettings downloadSettings = source as DownloadSettings;

            if (downloadSettings != null)
            {
                // Values are copied through the setters, so each flag that differs raises its own
                // change notice while equal ones stay silent.
                ResetMemories = downloadSettings.ResetMemories;
                DownloadSymbolsComments = downloadSettings.DownloadSymbolsComments;
                DownloadWatchLists = downloadSettings.DownloadWatchLists;
                DownloadPouNamesComments = downloadSettings.DownloadPouNamesComments;
                DownloadRungNamesComments = downloadSettings.DownloadRungNamesComments;
                DownloadIlComments = downloadSettings.DownloadIlComments;
                DownloadFrontPageProperties = downloadSettings.DownloadFrontPageProperties;
                DownloadCompanyProperties = downloadSettings.DownloadCompanyProperties;
                DownloadProjectInfo = downloadSettings.DownloadProjectInfo;
                // Runs only after all nine assignments, so the object is marked clean after the
                // last notification of the copy.
                SetClean();
            }
        }

        public override bool Equals(object obj)
        {
            // Null or a different type compares unequal. Otherwise all nine private fields of both
            // instances must match; for example, two new instances are equal until
            // DownloadWatchLists is turned off on one of them.
            DownloadSettings downloadSettings = obj as DownloadSettings;

            return downloadSettings != null
                && downloadSettings._resetMemories == _resetMemories
                && downloadSettings._downloadSymbolsComments == _downloadSymbolsComments
                && downloadSettings._downloadWatchLists == _downloadWatchLists
                && downloadSettings._downloadPouNamesComments == _downloadPouNamesComments
                && downloadSettings._downloadRungNamesComments == _downloadRungNamesComments
                && downloadSettings._downloadIlComments == _downloadIlComments
                && downloadSettings._downloadFrontPageProperties == _downloadFrontPageProperties
                && downloadSettings._downloadCompanyProperties == _downloadCompanyProperties
                && downloadSettings._downloadProjectInfo == _downloadProjectInfo;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Returns object to satisfy ICloneable, so callers cast the result back to
        /// DownloadSettings.
        /// </summary>
        public object Clone()
        {
            // The object initializer can set private fields because it runs inside the class. The
            // clone starts from the constructor's defaults, gets each field overwritten, and
            // raises no notices. Its dirty state is that of a new instance, not the source's.
            return (new DownloadSettings()
            {
                _resetMemories = _resetMemories,
                _downloadSymbolsComments = _downloadSymbolsComments,
                _downloadWatchLists = _downloadWatchLists,
                _downloadPouNamesComments = _downloadPouNamesComments,
                _downloadRungNamesComments = _downloadRungNamesComments,
                _downloadIlComments = _downloadIlComments,
                _downloadFrontPageProperties = _downloadFrontPageProperties,
                _downloadCompanyProperties = _downloadCompanyProperties,
                _downloadProjectInfo = _downloadProjectInfo
            });
        }
    }
}
