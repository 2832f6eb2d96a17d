using System;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet
{
    /// <summary>
    /// Entity inheriting from IlLadderPou. The IL/ladder POU is fully part of Grafcet POU.
    /// This entity also has a StepNumber property.
    /// </summary>
    [Serializable]
    public class GrafcetStepPou : IlLadderPou
    {
        private int _stepNumber;

        /// <summary>
        /// Gets or sets the index of the step number.
        /// </summary>
        /// <value>
        /// The index of the step number.
        /// </value>
        public int StepNumber
        {
            get
            {
                return _stepNumber;
            }

            set
            {
                // Only a real change raises a notification, so setting the same number leaves the
                // dirty state untouched.
                if (value != _stepNumber)
                {
                    _stepNumber = value;

                    RaisePropertyChanged("StepNumber", true, true);
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GrafcetStepPou"/> class.
        /// </summary>
        /// <param name="name">The name of the step.</param>
        /// <param name="stepNumber">the number of the step.</param>
        public GrafcetStepPou(string name, int stepNumber) : base(name)
        {
            _stepNumber = stepNumber;
            // The copy constructor hooks the same handler, so rung edits in both fresh and copied
            // steps are reported as a StepNumber-level POU change through RaisePropertyChanged.
            RungEntities.CollectionChanged += 
                (sender, args) => RaisePropertyChanged("RungEntities", true, true);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GrafcetStepPou"/> class.
        /// </summary>
        public GrafcetStepPou(GrafcetStepPou grafcetStepPou, Guid? idRestored)
            : base(grafcetStepPou, idRestored)
        {
            RungEntities.CollectionChanged +=
                (sender, args) => RaisePropertyChanged("RungEntities", true, true);
        }

        /// <summary>
        /// Create a new instance of this entity with all attributes having the same value.
        /// </summary>
        /// <returns>
        /// A clone.
        /// </returns>
        public override object Clone()
        {
            // StepNumber is set after construction because the copy constructor does not take it
            // over; without this the clone keeps its default step number of zero.
            return new GrafcetStepPou(this, null) { StepNumber = _stepNumber };
        }
    }
}
