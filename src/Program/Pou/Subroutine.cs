/*
 * Ladder POUs for tasks, identified by a Number that Subroutine copies from another Subroutine and
 * reloads in Load. EventPou adds a linked event name, while FreePou adds only conversion
 * constructors. Constructors taking a specific POU pass its Id as the restored id, those taking a
 * plain IlLadderPou pass none, and LinkedEvent is carried only between EventPous.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou
{
	/// <summary>
	/// POU for event tasks or for free tasks
	/// </summary>
	[System.Serializable]
	public abstract class Subroutine : IlLadderPou
	{
		#region Fields

		private int _number;

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the number.
		/// </summary>
		/// <value>The number.</value>
		public int Number
		{
			get
			{
				return _number;
			}

			set
			{
				if (_number == value)
				{
					return;
				}

				_number = value;
				RaisePropertyChanged("Number");
			}
		}

		#endregion

		#region Constructors and Finalizer

		/// <summary>
		/// Initializes a new instance of the <see cref="Subroutine"/> class.
		/// </summary>
		protected Subroutine()
		{
		}

		/// <summary>
		/// Uses the parameterless IlLadderPou constructor, so no name is set.
		/// </summary>
		protected Subroutine(int number)
		{
			_number = number;
		}

		protected Subroutine(string name) : base(name)
		{
		}

		protected Subroutine(Subroutine subroutine, System.Guid? guid) : base(subroutine, guid)
		{
			_number = subroutine.Number;
		}

		/// <summary>
		/// A plain IlLadderPou has no number, so Number stays 0.
		/// </summary>
		protected Subroutine(IlLadderPou pou, System.Guid? guid) : base(pou, guid)
		{
		}
	    #endregion

        #region Methods

        /// <summary>
        /// Loads base-first: POU data, then Number here, then LinkedEvent in EventPou.
        /// </summary>
        public override void Load(BaseEntity source)
		{
			base.Load(source);

			var subroutine = source as Subroutine;
			if (subroutine != null)
			{
				Number = subroutine.Number;
			}
		}

        #endregion
    }

    #region EventPou
    /// <summary>
    /// POU for an EVENT task
    /// </summary>
    [System.Serializable]
	public sealed class EventPou : Subroutine
    {
        #region Fields

        private string _linkedEvent;

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the linked event.
		/// </summary>
		/// <value>The linked event.</value>
		public string LinkedEvent
		{
			get
			{
				return _linkedEvent;
			}

			set
			{
				if (_linkedEvent == value)
				{
					return;
				}

				_linkedEvent = value;
				RaisePropertyChanged("LinkedEvent");
			}
		}

		#endregion

		#region Constructors and Finalizer

		/// <summary>
		/// Initializes a new instance of the <see cref="EventPou"/> class.
		/// </summary>
		public EventPou()
		{
		}

		public EventPou(int number, string linkedEvent) : base(number)
		{
			_linkedEvent = linkedEvent;
		}

		public EventPou(EventPou eventPou, System.Guid? guid) : base(eventPou, guid)
		{
			_linkedEvent = eventPou.LinkedEvent;
		}
		#endregion

		/// <summary>
		/// Keeps the source's Id and Number but not any event link, so LinkedEvent starts null.
		/// </summary>
		public EventPou(Subroutine subroutine)
			: base(subroutine, subroutine.Id)
		{
		}

		public EventPou(EventPou pou)
			: base(pou, pou.Id)
		{
			_linkedEvent = pou.LinkedEvent;
		}

		/// <summary>
		/// Passes no restored id, and Number stays 0.
		/// </summary>
		public EventPou(IlLadderPou pou)
			: base(pou, null)
		{
		}

        #region Methods

        public override void Load(BaseEntity source)
		{
			base.Load(source);

			var eventPou = source as EventPou;
			if (eventPou != null)
			{
				LinkedEvent = eventPou.LinkedEvent;
			}
		}

		/// <summary>
		/// A null guid makes the rung copies use the RungEntity constructor without an id.
		/// </summary>
		public override object Clone()
		{
			return new EventPou(this, null);
		}
        #endregion
    }
    #endregion

    #region FreePou
    /// <summary>
    /// POU for a FREE task
    /// </summary>
    [System.Serializable]
	public sealed class FreePou : Subroutine
    {
        #region Constructors and Finalizer

        public FreePou()
        {
        }
		public FreePou(int number) : base(number)
		{
		}

		public FreePou(FreePou freePou, System.Guid? guid) : base(freePou, guid)
		{
		}
		public FreePou(PeriodicPou periodicPou)
			: base(periodicPou, periodicPou.Id)
		{
		}

		/// <summary>
		/// Keeps the event POU's Id and Number; its LinkedEvent is dropped.
		/// </summary>
		public FreePou(EventPou eventPou)
			: base(eventPou, eventPou.Id)
		{
		}

		public FreePou(FreePou pou)
			: base(pou, pou.Id)
		{
		}

		public FreePou(IlLadderPou pou)
			: base(pou, null)
		{
		}
        #endregion

        #region Methods
        public override object Clone()
		{
			return new FreePou(this, null);
		}
        /// <summary>
        /// Unlike Clone, passes this POU's Id as the restored id, so each rung copy is given its
        /// source rung's Id.
        /// </summary>
        public FreePou CopyFreePou()
        {
            return new FreePou(this, Id);
        }
        #endregion
    }
    #endregion
}
