/*
 * Holds one line of IL text with its comment, plus three lists of decomposed instructions:
 * multi-operand, loop or condition, and InitUdfbInstances. Each list is replaced as a whole by its
 * Add method, emptied by its Remove method, and read through its Has check or its getter. The copy
 * constructor and Clone carry over only the text and comment, so copies start with empty
 * decomposition lists. The entity has no children, so its deep dirty checks and clean calls use
 * only its own flags, and Load does nothing.
 */
using System.Collections.Generic;
using System.Linq;
using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder
{
    /// <summary>
    /// Stores an instruction line
    /// </summary>
    [Serializable]
    public class InstructionLineEntity : EntityId
    {
        #region Private Attributes

        private String _instructionLine;
        private String _comment;
        /// <summary>
        /// The three lists are readonly and created in every constructor, so they are never null;
        /// changing their contents raises no property change.
        /// </summary>
        private readonly List<string> _multiopDecomposedInstructions;
        private readonly List<string> _loopOrCondDecomposedInstructions;
        private readonly List<string> _initUdfbInstancesDecomposedInstructions;
        #endregion
        #region Public Properties

        public String InstructionLine
        {
            get { return _instructionLine; }
            set
            {
                // String != compares by value, so assigning the same text raises no change.
                if (_instructionLine != value)
                {
                    _instructionLine = value;
                    RaisePropertyChanged("InstructionLine", true, true);
                }
            }
         
        }
        public String Comment
        {
            get { return _comment; }
            set
            {
                if (_comment != value)
                {
                    _comment = value;
                    RaisePropertyChanged("Comment", true, true);
                }
            }
         
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public InstructionLineEntity()
            : base()
        {
            // Text and comment start empty rather than null, so ToString returns an empty string
            // for a new line.
            _instructionLine = string.Empty;
            _comment = string.Empty;
            _multiopDecomposedInstructions = new List<string>();
            _loopOrCondDecomposedInstructions = new List<string>();
            _initUdfbInstancesDecomposedInstructions = new List<string>();
        }

        /// <summary>
        /// Constructor: CopyCtr
        /// </summary>
        public InstructionLineEntity(InstructionLineEntity instructionLineEntity, Guid? instructionLineGuid = null)
            : base(instructionLineGuid)
        {
            // Only the text and comment are copied. The id comes from the optional Guid passed to
            // the base, and the decomposition lists start empty.
            _instructionLine = instructionLineEntity.InstructionLine;
            _comment = instructionLineEntity.Comment;
            _multiopDecomposedInstructions = new List<string>();
            _loopOrCondDecomposedInstructions = new List<string>();
            _initUdfbInstancesDecomposedInstructions = new List<string>();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Clone
        /// </summary>
        /// <returns>A InstructionLineEntity</returns>
        public InstructionLineEntity Clone()
        {
            // Built with the parameterless constructor and the property setters, so a non-empty
            // text or comment raises change notifications; the decomposition lists are not copied.
            InstructionLineEntity instructionLineEntity = new InstructionLineEntity
                {
                    InstructionLine = _instructionLine,
                    Comment = _comment
                };
            return instructionLineEntity;
        }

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

        /// <summary>
        /// Does nothing, so loading from another entity copies no data.
        /// </summary>
        public override void Load(BaseEntity source)
        {
        }

        public override string ToString()
        {
            return _instructionLine;
        }

        #endregion

        #region Decomposition

        public bool HasMultiOperandDecompositionInstructions
        {
            get { return _multiopDecomposedInstructions.Any(); }
        }

        public void AddMultiOperandDecompositionInstructions(IEnumerable<string> multiOperandDecompositionInstructions)
        {
            // Replaces rather than appends: adding {a, b} after {c} leaves {a, b}, and an empty
            // sequence just clears the list.
            RemoveMultiOperandDecomposition();
            _multiopDecomposedInstructions.AddRange(multiOperandDecompositionInstructions);
        }

        public void RemoveMultiOperandDecomposition()
        {
            _multiopDecomposedInstructions.Clear();
        }

        public IEnumerable<string> GetMultiOperandDecompositionInstructions
        {
            // Returns the live list, so a later Add or Remove call changes what an earlier caller
            // enumerates.
            get { return _multiopDecomposedInstructions; }
        }

        public bool HasLoopOrConditionDecompositionInstructions
        {
            get { return _loopOrCondDecomposedInstructions.Any(); }
        }

        public void AddLoopOrCondDecompositionInstructions(IEnumerable<string> loopOrCondDecompositionInstructions)
        {
            RemoveLoopOrCondDecomposition();
            _loopOrCondDecomposedInstructions.AddRange(loopOrCondDecompositionInstructions);
        }

        public void RemoveLoopOrCondDecomposition()
        {
            _loopOrCondDecomposedInstructions.Clear();
        }

        public IEnumerable<string> GetLoopOrCondDecompositionInstructions
        {
            get { return _loopOrCondDecomposedInstructions; }
        }

        public bool HasInitUdfbInstancesDecompositionInstructions
        {
            get { return _initUdfbInstancesDecomposedInstructions.Any(); }
        }

        public void AddInitUdfbInstancesDecompositionInstructions(IEnumerable<string> initUdfbInstancesDecomposedInstructions)
        {
            RemoveInitUdfbInstancesDecomposition();
            // The same replace-not-append rule as the other two decompositions.
            _initUdfbInstancesDecomposedInstructions.AddRange(initUdfbInstancesDecomposedInstructions);
        }

        public void RemoveInitUdfbInstancesDecomposition()
        {
            _initUdfbInstancesDecomposedInstructions.Clear();
        }

        public IEnumerable<string> GetInitUdfbInstancesDecompositionInstructions
        {
            get { return _initUdfbInstancesDecomposedInstructions; }
        }

        #endregion

    }
}
