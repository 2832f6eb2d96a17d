using System;
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet
{
    /// <summary>
    /// Grafcet element. This element always has an IL/ladder POU associated to it.
    /// </summary>
    /// <remarks>
    /// One and only one input and one output allowed.
    /// </remarks>
    [Serializable]
    public class GrafcetNodeStep : GrafcetSingleInputOutputElement, IGrafcetStaticElement
    {
        private int _column;
        private int _row;
        private GrafcetStepPou _stepIlLadderPou;
        /// <summary>
        /// Store compiled instructions use for the export step in the same workspace
        /// </summary>
        private readonly List<string> _compiledInstructions;
        private bool _isInitialStep;

        public override GrafcetElementType ElementType
        {
            get
            {
                return GrafcetElementType.Step;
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
        /// Owning table row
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
        /// IL/ladder POU associated to this step.
        /// </summary>
        public GrafcetStepPou StepIlLadderPou
        {
            get
            {
                return _stepIlLadderPou;
            }

            set
            {
                if (value != _stepIlLadderPou)
                {
                    _stepIlLadderPou = value;
                    OnPropertyChanged("StepIlLadderPou", true);
                }
            }
        }

        /// <summary>
        /// Compiled instructions for the associated IL/Ladder POU
        /// </summary>
        public List<string> CompiledInstructions
        {
            get
            {
                return _compiledInstructions;
            }
        }

        /// <summary>
        /// Indicates whether this step is an initial step or not
        /// </summary>
        public bool IsInitialStep
        {
            get { return _isInitialStep; }
            set
            {
                if (value != _isInitialStep)
                {
                    _isInitialStep = value;
                    OnPropertyChanged("IsInitialStep", true);
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GrafcetNodeStep"/> class.
        /// </summary>
        public GrafcetNodeStep(int row, int column, int stepNumber)
        {
            // Assigned through the properties, so construction already raises Column and Row
            // changes.
            Column = column;
            Row = row;

            _compiledInstructions = new List<string>();

            // The default name is built by formatting the step number into the localized name
            // pattern.
            _stepIlLadderPou = new GrafcetStepPou(String.Format(LocalizationResources.DefaultGrafcetStepName, stepNumber), stepNumber);
        }

        /// <summary>
        /// Sets the object and its IL/ladder POU to unmodified.
        /// </summary>
        public override void SetDeepClean()
        {
            base.SetDeepClean();

            // Set IlLadder clean
            _stepIlLadderPou.SetDeepClean();
        }

        /// <summary>
        /// Indicates whether the object or any of its children elements is modified.
        /// </summary>
        /// <returns>true if the object or any children elements are dirty, else false.</returns>
        public override bool IsDeepDirty()
        {
            // The step counts as modified if either itself or its IL/ladder POU is dirty.
            return Dirty || _stepIlLadderPou.IsDeepDirty();
        }

        /// <summary>
        /// Indicates whether the object or any of its children elements is modified.
        /// </summary>
        /// <returns>true if the object or any children elements are dirty, else false.</returns>
        public override bool IsLocalDeepDirty()
        {
            return LocalDirty || _stepIlLadderPou.IsLocalDeepDirty();
        }

        /// <summary>
        /// Sets the object and its IL/ladder POU to unmodified.
        /// </summary>
        public override void SetLocalDeepClean()
        {
            base.SetLocalDeepClean();

            // Set IlLadder clean
            _stepIlLadderPou.SetLocalDeepClean();
        }

        /// <summary>
        /// Performs a clone of the object.
        /// </summary>
        /// <returns>
        /// a new object which is a clone of this instance.
        /// </returns>
        public override object Clone()
        {
            // The clone shares From and To with the source until the owning GrafcetPou relinks
            // them; CompiledInstructions are not copied and start empty.
            var result = new GrafcetNodeStep(_row, _column, _stepIlLadderPou.StepNumber)
                {
                    IsInitialStep = _isInitialStep,
                    To = _to,
                    From = _from,
                    StepIlLadderPou = new GrafcetStepPou(_stepIlLadderPou, null) { StepNumber = StepIlLadderPou.StepNumber }
                };
            return result;
        }
    }
}
