/*
 * Models one GRAFCET step: a grid position, an initial-step flag, a table of compiled instruction
 * lists keyed by int, and the GrafcetStepPou that holds the step's own program, which the
 * constructor creates. Each setter raises a change notification only when the value actually
 * changes. The dirty checks and clean calls handle this element's own flags and then forward to
 * the step POU, so that POU must not be null when they run. Clone makes a new step with the same
 * position and number and copies the POU. It keeps the same From and To references, which
 * GrafcetPou's copy constructor then remaps to the cloned elements.
 */
using System;
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet
{
    /// <summary>
    /// Represents a step of GRAFCET POU.
    /// </summary>
	[Serializable]
    public class GrafcetNodeStep : GrafcetSingleInputOutputElement, IGrafcetStaticElement
	{
        #region Constants

		public const int StepPouAutomaticCodeIndex = -1;
		public const int StepPouTransitionCodeIndex = -2;

        #endregion

        #region Private fields

        private int _column;
        private int _row;
        private GrafcetStepPou _stepIlLadderPou;
        /// <summary>
        /// Created once in the constructor and exposed as the same instance, so callers fill it in
        /// place; Clone does not copy it, so a cloned step starts with an empty table.
        /// </summary>
        private readonly Dictionary<int, List<string>> _compiledInstructions;
        private bool _isInitialStep;

        #endregion Private fields

        #region Public Properties

        #region Identity

        public override GrafcetElementType ElementType
        {
            get { return GrafcetElementType.Step; }
        }

        #endregion Identity

        #region Layout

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

        #endregion Layout

        /// <summary>
        /// Gets or sets grafcet linked IL/LD  POU.
        /// </summary>
        public GrafcetStepPou StepIlLadderPou
        {
            get { return _stepIlLadderPou; }
            set
            {
                // Compared by identity, so assigning a different POU object with equal content
                // still counts as a change.
                if (!ReferenceEquals(value, _stepIlLadderPou))
                {
                    _stepIlLadderPou = value;
                    OnPropertyChanged("StepIlLadderPou", true);
                }
            }
        }

        /// <summary>
        /// Gets the compiled IL instructions.
        /// </summary>
        public Dictionary<int, List<string>> CompiledInstructions
        {
            get { return _compiledInstructions; }
        }

        /// <summary>
        /// Determines if this step is initial or not.
        /// </summary>
        public bool IsInitialStep
        {
            get
            {
                return _isInitialStep;
            }
            set
            {
                if (value != _isInitialStep)
                {
                    _isInitialStep = value;
                    OnPropertyChanged("IsInitialStep", true);
                }
            }
        }

        #endregion Public Properties

        #region Public Methods

        public override void SetDeepClean()
        {
            base.SetDeepClean();

            _stepIlLadderPou.SetDeepClean();
        }

        public override bool IsDeepDirty()
        {
            // A change inside the step POU makes the step dirty even when its own flag is clear.
            return Dirty || _stepIlLadderPou.IsDeepDirty();
        }

        public override bool IsLocalDeepDirty()
        {
            return LocalDirty || _stepIlLadderPou.IsLocalDeepDirty();
        }

        public override void SetLocalDeepClean()
        {
            base.SetLocalDeepClean();
            _stepIlLadderPou.SetLocalDeepClean();
        }
        #endregion Public Methods

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="GrafcetNodeStep"/> class.
        /// </summary>
        public GrafcetNodeStep(int row,int column, int stepNumber)
        {
			// Set through the properties, so a non-zero row or column raises a change notification
			// during construction.
			Column = column;
			Row = row;
			_compiledInstructions = new Dictionary<int, List<string>>();
            // The name is the localized default template formatted with the step number; for
            // example, step number 3 fills the template with 3.
            _stepIlLadderPou = new GrafcetStepPou(
                string.Format(LocalizationResources.DefaultGrafcetStepName, stepNumber),
                stepNumber);
        }

        #endregion Constructor

        #region Clone/Serialization

        public override Object Clone()
        {
            // The constructor builds a default POU, which is then replaced by a copy of the
            // original POU. The step number is set again on that copy, and the compiled
            // instructions are not carried over.
            var toClone = new GrafcetNodeStep(_row,_column,_stepIlLadderPou.StepNumber)
            {
                IsInitialStep = _isInitialStep,
                To = _to,
				From = _from,
				StepIlLadderPou = new GrafcetStepPou(_stepIlLadderPou){StepNumber = StepIlLadderPou.StepNumber}
            };
            return toClone;
        }

        #endregion Clone/Serialization
    }
}
