/*
 * Ladder POU tied to a Grafcet step through StepNumber, adding step numbering on top of the rungs,
 * column count and copying of IlLadderPou.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

// ReSharper disable once CheckNamespace
namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet
{
	/// <summary>
	/// POU for Grafcet steps
	/// Ladder code is linked to a Grafcet step
	/// </summary>
	[System.Serializable]
	public class GrafcetStepPou : IlLadderPou
    {
        #region Fields

        private int _stepNumber;
		
		#endregion

		#region Properties

		public int StepNumber
		{
			get
			{
				return _stepNumber;
			}

			set
			{
				if (value == _stepNumber)
				{
					return;
				}

				_stepNumber = value;
				RaisePropertyChanged("StepNumber");
			}
		}

		#endregion

		#region Constructors and Finalizer

		public GrafcetStepPou(string name, int stepNumber) : base(name)
		{
			_stepNumber = stepNumber;
			RungEntities.CollectionChanged += (sender, args) => RaisePropertyChanged("RungEntities");
		}

		/// <summary>
		/// Copies rungs and column count from the source but leaves the step number at zero;
		/// callers set it afterwards, as Clone does.
		/// </summary>
		public GrafcetStepPou(GrafcetStepPou grafcetStepPou, System.Guid? idRestored = null) : base(grafcetStepPou, idRestored)
		{
			RungEntities.CollectionChanged += (sender, args) => RaisePropertyChanged("RungEntities");
		}

        #endregion

        #region Methods

        public override object Clone()
		{
			// A null restored id makes the rung copies use the RungEntity constructor without an
			// id; StepNumber is set in the initializer because the copy constructor does not carry
			// it.
			return new GrafcetStepPou(this, null) { StepNumber = _stepNumber };
		}

        #endregion
    }
}
