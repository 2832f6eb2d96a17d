using System;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet;
using System.Xml.Serialization;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou
{
    /// <summary>
    /// Represents a Program Organization Unit.
    /// </summary>
    [XmlRoot("POU")]
    [XmlInclude(typeof(IlLadderPou))]
    [XmlInclude(typeof(GrafcetPou))]
    [Serializable]
    public abstract class ProgramOrganizationUnits : EntityId, ICloneable
    {
        #region private member
        private string _name;
        /// <summary>
        /// Copied by the copy constructors and by Load; subclasses may write it directly, which
        /// raises no change notice.
        /// </summary>
        protected int _pouIndex = 0;
        private string _comment;
        private LanguageType _languageType;
        #endregion private member

        #region Public Properties (5) 

        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                if (_name != value)
                {
                    _name = value;
                    // Raised only when the value really changes, so setting the same value does
                    // not mark the POU modified.
                    RaisePropertyChanged("Name", true, true);
                }
            }
        }

        /// <summary>
        /// Plain auto-property; setting it raises no change notice, unlike the other properties.
        /// </summary>
        public int SectionNumber { get; set; }

        public int PouIndex
        {
            get { return _pouIndex; }
            set 
            {
                if (_pouIndex != value)
                {
                    _pouIndex = value;
                    RaisePropertyChanged("PouIndex", true, true);
                }
            }
        }

        public string Comment
        {
            get
            {
                return _comment;
            }
            set
            {
                if (_comment != value)
                {
                    _comment = value;
                    RaisePropertyChanged("Comment", true, true);
                }
            }
        }

        public LanguageType LanguageType
        {
            get
            {
                return _languageType;
            }

            set
            {
                if (_languageType != value)
                {
                    _languageType = value;
                    RaisePropertyChanged("LanguageType", true, true);
                }
            }
        }
        #endregion Public Properties

        #region default constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ProgramOrganizationUnits"/> class.
        /// </summary>
        /// <param name="pouId">The pou id.</param>
        protected ProgramOrganizationUnits(Guid pouId)
            : base(pouId)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProgramOrganizationUnits"/> class.
        /// </summary>
        protected ProgramOrganizationUnits()
            : base()
        {
        }
        #endregion default constructors

        #region base constructors
        /// <summary>
        /// Initializes a new instance of the ProgramOrganizationUnits class.
        /// </summary>
        /// <param name="name">Name of the ProgramOrganizationUnits.</param>
        protected ProgramOrganizationUnits(string name)
            : base()
        {
            _name = name;
        }
        #endregion base constructors

        #region copy constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ProgramOrganizationUnits"/> class.
        /// </summary>
        /// <param name="pou">The pou.</param>
        /// <param name="idRestored">The id restored.</param>
        protected ProgramOrganizationUnits(ProgramOrganizationUnits pou, Guid? idRestored)
            : base(idRestored)
        {
            // Fields are set directly, so copying raises no change notices.
            _name = pou.Name;
            _comment = pou.Comment;
            _languageType = pou.LanguageType;
            _pouIndex = pou.PouIndex;
            this.SectionNumber = pou.SectionNumber;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProgramOrganizationUnits"/> class.
        /// </summary>
        /// <param name="pou">The pou.</param>
        /// <param name="idRestored">The id restored.</param>
        /// <param name="pouIndex">Index of the pou.</param>
        protected ProgramOrganizationUnits(ProgramOrganizationUnits pou, Guid? idRestored, int pouIndex)
            : this(pou, idRestored)
        {
            // Runs after the other copy constructor, so this index replaces the one copied from
            // the source.
            this._pouIndex = pouIndex;
        }

        #endregion copy constructor

        #region Methods

        /// <summary>
        /// Inits the indexes.
        /// </summary>
        public abstract void InitIndexes();

        /// <summary>
        /// Updates the index of the pou.
        /// </summary>
        /// <param name="pouIndex">Index of the pou.</param>
        public virtual void UpdatePouIndex(int pouIndex)
        {
            PouIndex = pouIndex;
        }

        /// <summary>
        /// Loads from BaseEntity.
        /// </summary>
        /// <param name="source">The source.</param>
        public override void Load(BaseEntity source)
        {
            // A source that is not a ProgramOrganizationUnits is ignored without any error.
            // LanguageType is not copied here, unlike in the copy constructor.
            ProgramOrganizationUnits typedSource = source as ProgramOrganizationUnits;
            if (typedSource != null)
            {
                Name = typedSource.Name;
                SectionNumber = typedSource.SectionNumber;
                PouIndex = typedSource.PouIndex;
                Comment = typedSource.Comment;
            }
        }

        /// <summary>
        /// Set this instance and all its children (recursively) as UnModified
        /// </summary>
        public override void SetDeepClean()
        {
            // This base type has no children, so a deep clean is the same as a local one;
            // subclasses with children must override it.
            this.SetClean();
        }

        /// <summary>
        /// Set this instance as UnModified only
        /// </summary>
        public override void SetLocalDeepClean()
        {
            this.SetLocalClean();
        }

        /// <summary>
        /// Clone this instance
        /// </summary>
        /// <returns>The cloned object</returns>
        public abstract object Clone();

        #endregion
    }
}
