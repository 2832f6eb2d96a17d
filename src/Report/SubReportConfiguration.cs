using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    /// <summary>
    /// Holds the subreport configuration
    /// </summary>
    [Serializable]
    public class SubReportConfiguration : BaseEntity
    {
        #region fields

        private bool _isActivated;
        private bool _printOnlyUsedData;

        private Guid _id;

        #endregion

        #region properties

        /// <summary>
        /// Indicate if the subreport configuration is activated
        /// </summary>
        public bool IsActivated
        {
            get
            {
                return _isActivated;
            }
            set
            {
                // The event fires only on a real change, so setting the same value again does not
                // raise a notification.
                if (_isActivated != value)
                {
                    _isActivated = value;

                    // The two true flags are passed on to BaseEntity's change handling; every
                    // setter in this class passes the same pair.
                    RaisePropertyChanged("IsActivated", true, true);
                }
            }
        }

        /// <summary>
        /// Indicate if the subreport print only used data.
        /// </summary>
        public bool PrintOnlyUsedData
        {
            get
            {
                return _printOnlyUsedData;
            }
            set
            {
                if (_printOnlyUsedData != value)
                {
                    _printOnlyUsedData = value;

                    RaisePropertyChanged("PrintOnlyUsedData", true, true);
                }
            }
        }

        /// <summary>
        /// Gets or sets the id of the sub report configuration
        /// </summary>
        public Guid Id
        {
            get
            {
                return _id;
            }
            set
            {
                if (_id != value)
                {
                    _id = value;

                    RaisePropertyChanged("Id", true, true);
                }
            }
        }

        #endregion

        #region BaseEntity override

        /// <summary>
        /// <see cref="SetClean()"/>
        /// </summary>
        public override void SetDeepClean()
        {
            // The class has no child entities, so the deep variants just apply the local state.
            SetClean();
        }

        /// <summary>
        /// <see cref="Dirty"/>
        /// </summary>
        public override bool IsDeepDirty()
        {
            return Dirty;
        }

        /// <summary>
        /// <see cref="LocalDirty"/>
        /// </summary>
        public override bool IsLocalDeepDirty()
        {
            return LocalDirty;
        }

        /// <summary>
        /// <see cref="SetLocalClean()"/>
        /// </summary>
        public override void SetLocalDeepClean()
        {
            SetLocalClean();
        }

        /// <summary>
        /// Load an entity by copying the data from another entity
        /// </summary>
        /// <param name="source">Source entity from where date has to be copied</param>
        public override void Load(BaseEntity source)
        {
            var subReportConfiguration = source as SubReportConfiguration;
            // A source of any other type is ignored and leaves this instance unchanged.
            if (subReportConfiguration != null)
            {
                // Copying goes through the setters, so each field that differs raises its change
                // notification.
                Id = subReportConfiguration.Id;
                IsActivated = subReportConfiguration.IsActivated;
                PrintOnlyUsedData = subReportConfiguration.PrintOnlyUsedData;
            }
        }

        #endregion
    }
}
