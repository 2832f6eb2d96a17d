using System;
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet
{
    /// <summary>
    /// Grafcet transition element
    /// </summary>
    /// <remarks>One and only one input and one output allowed</remarks>
    [Serializable]
    public class GrafcetTransition : GrafcetSingleInputOutputElement, IGrafcetStaticElement
    {
        private int _row;
        private int _column;
        /// <summary>
        /// Owned by this transition; clean and dirty checks are forwarded to it.
        /// </summary>
        private IlLadderPou _transitionPou;
        /// <summary>
        /// Store compiled instructions use for the export step in the same workspace.
        /// If the number of modules changed, new instructions will be added to this list.
        /// </summary>
        private readonly Dictionary<Guid, List<string>> _compiledInstructions;
        /// <summary>
        /// User defined label index.
        /// </summary>
        public int? LabelIndex { get; set; }

        public override GrafcetElementType ElementType
        {
            get
            {
                return GrafcetElementType.Transition;
            }
        }

        public int Row
        {
            get
            {
                return _row;
            }

            set
            {
                if (value != _row)
                {
                    _row = value;
                    OnPropertyChanged("Row", true);
                }
            }
        }

        /// <summary>
        /// Owning table column
        /// </summary>
        public int Column
        {
            get
            {
                return _column;
            }

            set
            {
                if (value != _column)
                {
                    _column = value;
                    OnPropertyChanged("Column", true);
                }
            }
        }

        /// <summary>
        /// IL/ladder POU associated to this transition.
        /// </summary>
        public IlLadderPou TransitionPou
        {
            get
            {
                return _transitionPou;
            }

            set
            {
                if (value != _transitionPou)
                {
                    _transitionPou = value;
                    OnPropertyChanged("TransitionPou", true);
                }
            }
        }

        /// <summary>
        /// Compiled instructions of the associated modules.
        /// Each module is associated to a compiled instructions list.
        /// </summary>
        public Dictionary<Guid, List<string>> CompiledInstructions
        {
            get { return _compiledInstructions; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GrafcetTransition"/> class.
        /// </summary>
        public GrafcetTransition(int row, int column)
        {
            // Fields are set directly, so construction raises no change notification, unlike
            // GrafcetNodeStep.
            _row = row;
            _column = column;
            _transitionPou = new IlLadderPou();
            _compiledInstructions = new Dictionary<Guid, List<string>>();
        }

        /// <summary>
        /// Sets the object and its IL/ladder POU to unmodified.
        /// </summary>
        public override void SetDeepClean()
        {
            base.SetDeepClean();

            // Set IlLadder clean
            _transitionPou.SetDeepClean();
        }

        /// <summary>
        /// Indicates whether the object or any of its children elements is modified.
        /// </summary>
        /// <returns>true if the object or any children elements are dirty, else false.</returns>
        public override bool IsDeepDirty()
        {
            return Dirty || _transitionPou.IsDeepDirty();
        }

        /// <summary>
        /// Indicates whether the object or any of its children elements is modified.
        /// </summary>
        /// <returns>true if the object or any children elements are dirty, else false.</returns>
        public override bool IsLocalDeepDirty()
        {
            return LocalDirty || _transitionPou.IsLocalDeepDirty();
        }

        /// <summary>
        /// Sets the object and its IL/ladder POU to unmodified.
        /// </summary>
        public override void SetLocalDeepClean()
        {
            base.SetLocalDeepClean();

            // Set IlLadder clean
            _transitionPou.SetLocalDeepClean();
        }

        /// <summary>
        /// Performs a clone of the object.
        /// </summary>
        /// <returns>
        /// a new object which is a clone of this instance.
        /// </returns>
        public override object Clone()
        {
            // The transition POU is deep-copied while From and To stay shared until relinked;
            // CompiledInstructions and LabelIndex start empty.
            var result = new GrafcetTransition(_row, _column)
                {
                    TransitionPou = new IlLadderPou(_transitionPou),
                    To = _to,
                    From = _from
                };
            return result;
        }
    }
}
