using System.Collections.Generic;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    /// <summary>
    /// Defines the relation between temp memory and project sections
    /// is ised mostly to detect dirty temp memories and remove them from PLC.
    /// </summary>
    public class TempMemoryRelation
    {
        #region Attributes

        /// <summary>
        /// The list is created in every constructor and has no setter, so callers change it in
        /// place and it is never null.
        /// </summary>
        private List<string> _tempMemoryAddresss;
        private int _sectionNumber;
        private int _rungIndex;

        #endregion

        #region Properties

        /// <summary>
        /// Temp array objects.
        /// </summary>
        public List<string> TempMemoryAddresses
        {
            // The live list is returned, not a copy, so changes made by callers become part of
            // this relation.
            get { return _tempMemoryAddresss; }
        }

        /// <summary>
        /// The section number from 0 to End Program Control minus one.
        /// </summary>
        public int SectionNumber
        {
            get { return _sectionNumber; }
            set
            {
                // Assigning an equal value returns early and leaves the field untouched.
                if (_sectionNumber == value)
                {
                    return;
                }
                _sectionNumber = value;
            }
        }

        /// <summary>
        /// The rung index number.
        /// </summary>
        public int RungIndex
        {
            get { return _rungIndex; }
            set
            {
                if (_rungIndex == value)
                {
                    return;
                }
                _rungIndex = value;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Standard constructor..
        /// </summary>
        public TempMemoryRelation()
        {
            // The list must exist before the other constructor runs AddRange, which is why that
            // one chains to this().
            _tempMemoryAddresss = new List<string>();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="tempMemoryAddresses"></param>
        /// <param name="sectionNumber"></param>
        /// <param name="rungIndex"></param>
        public TempMemoryRelation(IEnumerable<string> tempMemoryAddresses, int sectionNumber, int rungIndex) : this()
        {
            // A null sequence makes AddRange throw ArgumentNullException. An empty one leaves the
            // list empty.
            _tempMemoryAddresss.AddRange(tempMemoryAddresses);
            _sectionNumber = sectionNumber;
            _rungIndex = rungIndex;
        }

        #endregion
    }
}
