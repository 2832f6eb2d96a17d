/*
 * Models one GRAFCET transition: a grid position, an optional label index, a table of compiled
 * instruction lists keyed by Guid, and an IlLadderPou holding the transition's own program. Dirty
 * checks and clean calls combine this element's flags with those of that POU. Clone copies the POU
 * and keeps the same From and To references for GrafcetPou's copy constructor to remap.
 */
using System;
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet
{
    /// <summary>
    /// Represents a transition of GRAFCET POU.
    /// </summary>
    [Serializable]
    public class GrafcetTransition : GrafcetSingleInputOutputElement, IGrafcetStaticElement
	{
        #region Private fields

        private int _row;
        private int _column;
        private IlLadderPou _transitionPou;
        /// <summary>
        /// Keyed by Guid, unlike the int keys of a step; it is readonly and not copied by Clone, so
        /// a clone starts with an empty table.
        /// </summary>
        private readonly Dictionary<Guid, List<string>> _compiledInstructions;

        #endregion Private fields

        #region Public Properties

        public override GrafcetElementType ElementType
        {
            get { return GrafcetElementType.Transition; }
        }

        #region Layout

        /// <summary>
        /// Gets or sets the row.
        /// </summary>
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
        /// Gets or sets the column.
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

        #endregion Layout

        /// <summary>
        /// Gets or sets grafcet linked IL/LD  POU.
        /// </summary>
        public IlLadderPou TransitionPou
        {
            get { return _transitionPou; }
            set
            {
                if (!ReferenceEquals(value, _transitionPou))
                {
                    _transitionPou = value;
                    OnPropertyChanged("TransitionPou", true);
                }
            }
        }

        /// <summary>
        /// Gets the compiled IL instructions.
        /// </summary>
        public Dictionary<Guid, List<string>> CompiledInstructions
        {
            get { return _compiledInstructions; }
        }

        /// <summary>
        /// Neither set by the constructor nor copied by Clone, so it is null until assigned.
        /// </summary>
        public int? LabelIndex { get; set; }
        #endregion Public Properties
        /// <summary>
        /// Initializes a new instance of the <see cref="GrafcetTransition"/> class.
        /// </summary>
        public GrafcetTransition(int row, int column)
        {
            // Fields are set directly, so unlike a step no change notification is raised during
            // construction.
            _row = row;
			_column = column;            
            // Every transition starts with its own empty IL/LD program.
            _transitionPou = new IlLadderPou();
            _compiledInstructions = new Dictionary<Guid, List<string>>();
        }

        public override void SetDeepClean()
        {
            base.SetDeepClean();

            _transitionPou.SetDeepClean();
        }

        public override bool IsDeepDirty()
        {
            // A change inside the transition POU makes the transition dirty even when its own flag
            // is clear.
            return Dirty || _transitionPou.IsDeepDirty();
        }

        public override bool IsLocalDeepDirty()
        {
            return LocalDirty || _transitionPou.IsLocalDeepDirty();
        }

        public override void SetLocalDeepClean()
        {
            base.SetLocalDeepClean();
            _transitionPou.SetLocalDeepClean();
        }

        public override Object Clone()
		{
            // The constructor's empty POU is replaced by a copy of the original POU made with the
            // IlLadderPou copy constructor.
            var toClone = new GrafcetTransition(_row,_column)
            {
                TransitionPou = new IlLadderPou(_transitionPou),
                To = _to,
                From = _from
            };
			return toClone;
		}
	}

}
