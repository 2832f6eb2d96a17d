#region

using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.Report;

#endregion

namespace JaldeMex.Automation.SoMachineBasic.Entities {
    /// <summary>
    /// Store the report customer configuration
    /// </summary>
    public class ReportConfiguration : BaseEntity {
        private readonly ObservableCollection<SubReportConfiguration> _subReportConfigurations;

        private PageSetup _pageSetup;

        /// <summary>
        /// Sub reports configuration available for the report
        /// </summary>
        public ObservableCollection<SubReportConfiguration> SubReportConfigurations {
            get {
                return _subReportConfigurations;
            }
        }

        /// <summary>
        /// Report's page configuration parameters.
        /// </summary>
        public PageSetup PageSetup {
            get {
                return _pageSetup;
            }
            set {
                _pageSetup = value;
                RaisePropertyChanged("PageSetup", true, true);
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ReportConfiguration() {
            // Both members are created here and never reassigned, so the null check in
            // SearchSubReportConfiguration cannot be true for an instance built by this
            // constructor.
            _subReportConfigurations = new ObservableCollection<SubReportConfiguration>();
            _pageSetup = new PageSetup();
            // Any add, remove or clear on the list raises a change notification for the whole
            // collection property, so editing sub-reports marks the configuration as changed.
            _subReportConfigurations.CollectionChanged += (s, e) => RaisePropertyChanged("SubReportConfigurations", true, true);
        }

        /// <summary>
        /// Search a subreport configuration in the report configuration
        /// </summary>
        /// <param name="id">The id of the sub report configuration to be searched</param>
        /// <returns>The found subReportConfiguration or null if no subReportConfiguration corresponding to the id exists</returns>
        public SubReportConfiguration SearchSubReportConfiguration(System.Guid id) {
            if (_subReportConfigurations == null || _subReportConfigurations.Count == 0) {
                return null;
            }
            // Returns the first match if several entries share an id; null when none match.
            return _subReportConfigurations.FirstOrDefault(cfg => cfg.Id == id);
        }

        /// <summary>
        /// Force the reset of the both isDirty and isLocalDirty properties on the component and all its children members.
        /// </summary>
        public override void SetDeepClean() {
            SetClean();
            foreach(SubReportConfiguration c in SubReportConfigurations) {
                c.SetDeepClean();
            }
            // The page setup is cleaned after the sub-reports, so IsDeepDirty returns false
            // afterwards only if every child's SetDeepClean cleans that child fully.
            _pageSetup.SetDeepClean();
        }

        /// <summary>
        /// Determine if the component or any of its children members has changed since the last reset of the isDirty property
        /// </summary>
        /// <returns>True if the component or any of its children members is dirty</returns>
        public override bool IsDeepDirty() {
            // A single dirty child is enough to report the whole configuration as dirty; the page
            // setup is checked before the sub-reports.
            return Dirty || _pageSetup.IsDeepDirty() || SubReportConfigurations.Any(a => a.IsDeepDirty());
        }

        /// <summary>
        /// Determine if the component or any of its children members has changed since the last reset of the isLocalDirty property
        /// </summary>
        /// <returns>True if the component or any of its children members is locally dirty</returns>
        public override bool IsLocalDeepDirty() {
            return LocalDirty || _pageSetup.IsLocalDeepDirty() || SubReportConfigurations.Any(a => a.IsLocalDeepDirty());
        }

        /// <summary>
        /// Reset both isDirty and isLocalDirty properties on the component and all its children members
        /// </summary>
        public override void SetLocalDeepClean() {
            SetLocalClean();
            foreach(SubReportConfiguration c in SubReportConfigurations) {
                c.SetLocalDeepClean();
            }
            _pageSetup.SetLocalDeepClean();
        }

        /// <summary>
        /// Overriden Load method
        /// </summary>
        public override void Load(BaseEntity source) {
            // A source that is null or of another entity type is ignored, and the current state
            // stays as it is.
            ReportConfiguration sourceConfiguration = source as ReportConfiguration;
            if(sourceConfiguration != null) {
                // Clearing and re-adding each raise CollectionChanged, so loading marks the
                // configuration dirty through the constructor's handler.
                _subReportConfigurations.Clear();
                foreach(SubReportConfiguration c in sourceConfiguration.SubReportConfigurations) {
                    // Each sub-report is loaded into a new instance, so this configuration does
                    // not share SubReportConfiguration objects with the source.
                    SubReportConfiguration memberCopy = new SubReportConfiguration();
                    memberCopy.Load(c);
                    _subReportConfigurations.Add(memberCopy);
                }
                // The page setup object is kept and loaded in place, so references already held to
                // PageSetup stay valid.
                _pageSetup.Load(sourceConfiguration.PageSetup);
            }
        }
    }
}
