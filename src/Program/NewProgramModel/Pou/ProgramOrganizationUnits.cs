/*
 * Abstract base for program units, holding the name, section number, index, comment and language
 * type. Each property's setter raises a change only when the value differs. The XmlInclude
 * attributes let XmlSerializer handle IlLadderPou and GrafcetPou instances wherever this base type
 * is declared, under the POU root element. The copy constructors write the fields directly and
 * pass the restored id to EntityId, while Load goes through the setters. Derived types supply
 * Clone and InitIndexes, and may extend the deep clean methods, which here clear only the unit's
 * own flags.
 */
using System;
using System.Xml.Serialization;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou
{
    [Serializable]
    [XmlInclude(typeof(IlLadder.IlLadderPou))]
    [XmlInclude(typeof(Grafcet.GrafcetPou))]
    [XmlRoot("POU")]
    public abstract class ProgramOrganizationUnits : EntityId, ICloneable
    {
        private string _name;
        private int _pouIndex;
        private string _comment;
        private int _sectionNumber;
        private LanguageType _languageType;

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
                    RaisePropertyChanged("Name");
                }
            }
        }

        public int SectionNumber
        {
            get
            {
                return _sectionNumber;
            }
            set
            {
                if (_sectionNumber != value)
                {
                    _sectionNumber = value;
                    RaisePropertyChanged("SectionNumber");
                }
            }
        }

        public int PouIndex
        {
            get
            {
                return _pouIndex;
            }
            set
            {
                if (_pouIndex != value)
                {
                    _pouIndex = value;
                    RaisePropertyChanged("PouIndex");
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
                    RaisePropertyChanged("Comment");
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
                    RaisePropertyChanged("LanguageType");
                }
            }
        }


        protected ProgramOrganizationUnits(Guid pouId) : base(null)
        {
        }

        protected ProgramOrganizationUnits()
        {
        }

        protected ProgramOrganizationUnits(string name)
        {
            _name = name;
        }

        protected ProgramOrganizationUnits(string name, int index)
        {
            _name = name;
            _pouIndex = index;
        }

        protected ProgramOrganizationUnits(ProgramOrganizationUnits pou, Guid? idRestored)
            : base(idRestored)
        {
            // The fields are set directly, so building a copy raises no property change
            // notifications.
            _name = pou.Name;
            _comment = pou.Comment;
            _languageType = pou.LanguageType;
            _pouIndex = pou.PouIndex;
            _sectionNumber = pou.SectionNumber;
        }

        /// <summary>
        /// Copies everything from pou, then replaces the index with pouIndex.
        /// </summary>
        protected ProgramOrganizationUnits(ProgramOrganizationUnits pou, Guid? idRestored, int pouIndex)
            : this(pou, idRestored)
        {
            _pouIndex = pouIndex;
        }

        public override void Load(BaseEntity source)
        {
            // A source that is not a program unit is ignored.
            var pou = source as ProgramOrganizationUnits;
            if (pou != null)
            {
                // Each assignment goes through its setter, so only values that differ raise
                // notifications.
                Name = pou.Name;
                SectionNumber = pou.SectionNumber;
                PouIndex = pou.PouIndex;
                Comment = pou.Comment;
            }
        }

        /// <summary>
        /// IlLadderPou implements this by renumbering its rungs from their order in the list.
        /// </summary>
        public abstract void InitIndexes();

        public override void SetDeepClean()
        {
            SetClean();
        }

        public override void SetLocalDeepClean()
        {
            SetLocalClean();
        }

        public abstract object Clone();
    }
}
