using System.Xml.Serialization;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    /// <summary>
    /// Defines the relation between a forloop circuit and a label ans also
    /// is used to help restore the issue when loop circuit and label have different index values.
    /// </summary>
    public class LoopCondLabelRelation
    {
        #region Attributes

        /// <summary>
        /// The type is virtual so a subclass can pin it; ForLabelRelation always reports For and
        /// ignores the stored value.
        /// </summary>
        private ProgramElementTypes _type;

        /// <summary>
        /// A Label of -1 means the loop or condition has no label; the two-argument constructor
        /// sets it that way.
        /// </summary>
        private int _index, _label;

        #endregion

        #region Properties

        /// <summary>
        /// Type of loop circuit
        /// </summary>
        public virtual ProgramElementTypes Type
        {
            get { return _type; }
            set
            {
                // Setting the same value again is a no-op, so repeated assignments during restore
                // leave the object unchanged.
                if (_type == value)
                {
                    return;
                }
                _type = value;
            }
        }

        /// <summary>
        /// Index of loop circuit in ladder program file.
        /// </summary>
        public int Index
        {
            get { return _index; }
            set
            {
                if (_index == value)
                {
                    return;
                }
                _index = value;
            }
        }

        /// <summary>
        /// Label associate to index
        /// </summary>
        public int Label
        {
            get { return _label; }
            set
            {
                if (_label == value)
                {
                    return;
                }
                _label = value;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Standard constructor..
        /// </summary>
        public LoopCondLabelRelation()
        {
        }

        /// <summary>
        /// Default Constructor : Get the loopCircuit type and index in
        /// the ladder program file.
        /// </summary>
        /// <param name="loopOrCondType"></param>
        /// <param name="index"></param> 
        /// <param name="label"></param> 
        public LoopCondLabelRelation(ProgramElementTypes loopOrCondType, int index, int label)
        {
            // Fields are written directly here, so a subclass override of Type does not take part
            // in construction.
            this._type = loopOrCondType;
            this._index = index;
            this._label = label;
        }

        /// <summary>
        /// Constructor to use when the loop circuit does not have any label.
        /// </summary>
        /// <param name="loopOrCondType"></param>
        /// <param name="index"></param>
        public LoopCondLabelRelation(ProgramElementTypes loopOrCondType, int index)
        {
            this._type = loopOrCondType;
            this._index = index;
            // -1 marks "no label"; callers must test for it before using Label as a real label
            // index.
            this._label = -1;
        }

        #endregion
    }
}
