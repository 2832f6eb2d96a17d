using System.Drawing.Printing;
using DevExpress.XtraReports.UI;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    /// <summary>
    /// Entity that represented the page setup.
    /// </summary>
    [System.Serializable]
    public class PageSetup : BaseEntity
    {
        #region Fields

        private bool _isLandscape;
        /// <summary>
        /// The defaults are A4 paper, portrait, the default ReportUnit, and 100 on every margin.
        /// The margins are measured in whatever unit ReportUnit names.
        /// </summary>
        private PaperKind _paperKind = PaperKind.A4;
        private ReportUnit _reportUnit;
        private double _top = 100;
        private double _bottom = 100;
        private double _left = 100;
        private double _right = 100;

        #endregion Fields

        #region Properties

        /// <summary>
        /// PaperKind, ex: A4, Letter
        /// </summary>
        public PaperKind PaperKind
        {
            get
            {
                return _paperKind;
            }

            set
            {
                // Change notification is raised only on a real change, so setting the same value
                // does not mark the entity modified.
                if (_paperKind != value)
                {
                    _paperKind = value;

                    RaisePropertyChanged("PaperKind");
                }
            }
        }

        /// <summary>
        /// True to Landscape, False to Portrait
        /// </summary>
        public bool IsLandscape
        {
            get
            {
                return _isLandscape;
            }

            set
            {
                if (_isLandscape != value)
                {
                    _isLandscape = value;

                    RaisePropertyChanged("IsLandscape");
                }
            }
        }

        /// <summary>
        /// Page Top
        /// </summary>
        public double Top
        {
            get
            {
                return _top;
            }
            set
            {
                // The margin values are doubles, so this is an exact comparison. Tiny differences
                // still count as a change.
                if (_top != value)
                {
                    _top = value;

                    RaisePropertyChanged("Top");
                }
            }
        }

        /// <summary>
        /// Page Bottom
        /// </summary>
        public double Bottom
        {
            get
            {
                return _bottom;
            }

            set
            {
                if (_bottom != value)
                {
                    _bottom = value;

                    RaisePropertyChanged("Bottom");
                }
            }
        }


        /// <summary>
        /// Page Left
        /// </summary>
        public double Left
        {
            get
            {
                return _left;
            }

            set
            {
                if (_left != value)
                {
                    _left = value;

                    RaisePropertyChanged("Left");
                }
            }
        }


        /// <summary>
        /// Page Right
        /// </summary>
        public double Right
        {
            get
            {
                return _right;
            }

            set
            {
                if (_right != value)
                {
                    _right = value;

                    RaisePropertyChanged("Right");
                }
            }
        }

        /// <summary>
        /// PrintDocument Margins
        /// </summary>
        public Margins Margins
        {
            get
            {
                // A new Margins object is built on each read. The doubles are truncated, not
                // rounded, toward zero, so 99.9 becomes 99. The values are passed through as they
                // are, in the current report unit, without conversion.
                return new Margins((int)_left, (int)_right, (int)_top, (int)_bottom);
            }
        }

        /// <summary>
        /// XtraReport.PageSettings.PageUnits property
        /// </summary>
        public ReportUnit ReportUnit
        {
            get
            {
                return _reportUnit;
            }
            set
            {
                // The margins are stored as raw numbers, so a change of unit changes what they
                // mean. Notifying all four margin properties lets bound views read them again. The
                // numbers themselves are not converted.
                if (_reportUnit != value)
                {
                    _reportUnit = value;

                    RaisePropertyChanged("ReportUnit");
                    RaisePropertyChanged("Top");
                    RaisePropertyChanged("Bottom");
                    RaisePropertyChanged("Left");
                    RaisePropertyChanged("Right");
                }
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Set the entity clean (Dirty = false)
        /// Don't call this method it's used in the Entity Services.
        /// </summary>
        public override void SetDeepClean()
        {
            SetClean();
        }

        /// <summary>
        /// Determines whether this instance is dirty.
        /// </summary>
        /// <returns></returns>
        public override bool IsDeepDirty()
        {
            // We don't check children
            return Dirty;
        }

        /// <summary>
        /// Return true if the aggregation contains a modified instance
        /// </summary>
        /// <returns>true if the aggregation contains a modified instance</returns>
        public override bool IsLocalDeepDirty()
        {
            return LocalDirty;
        }

        /// <summary>
        /// Set the entity clean (Dirty = false)
        /// Don't call this method it's used in the general aggregation rule for "save" message.
        /// </summary>
        public override void SetLocalDeepClean()
        {
            SetLocalClean();
        }


        /// <summary>
        /// Loads the specified source.
        /// </summary>
        /// <param name="source">The source.</param>
        public override void Load(BaseEntity source)
        {
            // A source that is null or not a PageSetup is ignored, and the current values are
            // kept.
            var pageSetup = source as PageSetup;

            if (pageSetup != null)
            {
                // Orientation and paper kind go through their setters, so they raise change
                // notification when they differ. The unit and the margins are written to the
                // fields directly, so copying them raises no notification.
                IsLandscape = pageSetup.IsLandscape;
                PaperKind = pageSetup.PaperKind;
                _reportUnit = pageSetup.ReportUnit;

                _top = pageSetup.Top;
                _bottom = pageSetup.Bottom;
                _left = pageSetup.Left;
                _right = pageSetup.Right;
            }
        }

        #endregion Methods
    }
}
