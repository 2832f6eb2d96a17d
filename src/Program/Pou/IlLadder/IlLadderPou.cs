/*
 * IL/Ladder POU holding an ordered list of rungs and a column count with a floor of MinColumns.
 * Every constructor creates the rung collection and hooks its CollectionChanged to raise a
 * RungEntities change; the copy constructors fill it before hooking, so copying raises no
 * notifications. Dirty checks and cleans cover the POU's own flags and then each rung, and
 * InitIndexes renumbers rungs by position.
 */
using System.Collections.Generic;
using System.Linq;

// ReSharper disable once CheckNamespace
namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder
{

	/// <summary>
	/// POU for IL and Ladder programming languages
	/// </summary>
	[System.Serializable]
	public class IlLadderPou : ProgramOrganizationUnits
	{
		#region Constants

		/// <summary>
		/// Floor for ColumnCount; the stored value may be lower, but readers never see less than
		/// this.
		/// </summary>
		private const int MinColumns = 11;
		#endregion

		#region Fields

		private readonly Common.CommonCore.Collections.ObservableCollectionExtended<RungEntity> _rungEntities;
		/// <summary>
		/// Starts empty in every constructor and is not copied by the copy constructors.
		/// </summary>
		private readonly List<string> _bodyCompiledInstructions;
		private int _columnCount;

		#endregion

		#region Properties

		/// <summary>
		/// Gets the rung entities.
		/// </summary>
		/// <value>The rung entities.</value>
		public Common.CommonCore.Collections.ObservableCollectionExtended<RungEntity> RungEntities
		{
			get
			{
				return _rungEntities;
			}
		}

		public List<string> BodyCompiledInstructions
		{
			get
			{
				return _bodyCompiledInstructions;
			}
		}

		/// <summary>
		/// Gets or sets the column count.
		/// </summary>
		/// <value>The column count.</value>
		public int ColumnCount
		{
			get
			{
				// Example: a stored 0 or 5 reads as 11, a stored 14 reads as 14. The setter
				// compares with the stored value, so setting 5 on a new POU stores it and raises a
				// change while the reading stays 11.
				return _columnCount < MinColumns ? MinColumns : _columnCount;
			}

			set
			{
				if (_columnCount == value)
				{
					return;
				}

				_columnCount = value;
				RaisePropertyChanged("ColumnCount");
			}
		}

	    /// <summary>
	    /// Fixed at 1 here: the setter ignores values and SetDepth reports false.
	    /// </summary>
	    public virtual int Depth { get { return 1; } set { } }
		#endregion
		#region Constructors and Finalizer

		/// <summary>
		/// Initializes a new instance of the <see cref="IlLadderPou"/> class.
		/// </summary>
		public IlLadderPou()
		{
			_rungEntities = new Common.CommonCore.Collections.ObservableCollectionExtended<RungEntity>();
			_rungEntities.CollectionChanged += (s, e) => RaisePropertyChanged("RungEntities");
			_bodyCompiledInstructions = new List<string>();
		}

		public IlLadderPou(string name) : base(name)
		{
			_rungEntities = new Common.CommonCore.Collections.ObservableCollectionExtended<RungEntity>();
			_rungEntities.CollectionChanged += (s, e) => RaisePropertyChanged("RungEntities");
			_bodyCompiledInstructions = new List<string>();
		}

		public IlLadderPou(IlLadderPou ilLadderPou, System.Guid? idRestored) : base(ilLadderPou, idRestored)
		{
			if (ilLadderPou == null)
			{
				throw new System.ArgumentNullException("ilLadderPou");
			}

			// Reads through the getter, so a source storing 0 gives the copy a stored 11.
			_columnCount = ilLadderPou.ColumnCount;
			_rungEntities = new Common.CommonCore.Collections.ObservableCollectionExtended<RungEntity>();
			_bodyCompiledInstructions = new List<string>();
			// With a restored id each rung copy is given its source rung's Id; without one the
			// single-argument RungEntity copy constructor is used.
			if (idRestored != null)
			{
				foreach (RungEntity rung in ilLadderPou.RungEntities)
				{
					_rungEntities.Add(new RungEntity(rung, rung.Id));
				}
			}
			else
			{
				foreach (RungEntity rung in ilLadderPou.RungEntities)
				{
					_rungEntities.Add(new RungEntity(rung));
				}
			}

			// Hooked only after the copies are added, so filling the collection raises no
			// RungEntities change.
			_rungEntities.CollectionChanged += (s, e) => RaisePropertyChanged("RungEntities");
		}

		/// <summary>
		/// Same copy as the two-argument constructor, also passing index to the base.
		/// </summary>
		public IlLadderPou(IlLadderPou ilLadderPou, System.Guid? idRestored, int index) : base(ilLadderPou, idRestored, index)
		{
			if (ilLadderPou == null)
			{
				throw new System.ArgumentNullException("ilLadderPou");
			}

			_columnCount = ilLadderPou.ColumnCount;
			_rungEntities = new Common.CommonCore.Collections.ObservableCollectionExtended<RungEntity>();
			_bodyCompiledInstructions = new List<string>();
			if (idRestored != null)
			{
				foreach (RungEntity rung in ilLadderPou.RungEntities)
				{
					_rungEntities.Add(new RungEntity(rung, rung.Id));
				}
			}
			else
			{
				foreach (RungEntity rung in ilLadderPou.RungEntities)
				{
					_rungEntities.Add(new RungEntity(rung));
				}
			}

			_rungEntities.CollectionChanged += (s, e) => RaisePropertyChanged("RungEntities");
		}

		public IlLadderPou(IlLadderPou ilLadderPou):this(ilLadderPou,null)
		{
		    
		}
		#endregion

		#region Methods

		/// <summary>
		/// Sets each rung's RungIndex to its position, e.g. three rungs get 0, 1 and 2.
		/// </summary>
		public void UpdateRungIndexes()
		{
			for (int i = 0; i < RungEntities.Count; i ++)
			{
				RungEntities[i].RungIndex = i;
			}
		}

        public virtual bool SetDepth(int depth) {
            return false;
        }

        public override void SetDeepClean()
		{
			base.SetDeepClean();

			// clone RungEntities before iterating on it to make SetDeepClean : no side effect can affect enumeration
			foreach (var r in _rungEntities.ToArray())
			{
				r.SetDeepClean();
			}
		}

		public override bool IsDeepDirty()
		{
			// True if the POU itself or any rung is dirty; Any stops at the first dirty rung.
			return Dirty || _rungEntities.Any(r => r.IsDeepDirty());
		}

		public override bool IsLocalDeepDirty()
		{
			return LocalDirty || _rungEntities.Any(r => r.IsLocalDeepDirty());
		}

		public override void SetLocalDeepClean()
		{
			base.SetLocalDeepClean();
			foreach (RungEntity r in _rungEntities)
			{
				r.SetLocalDeepClean();
			}
		}

		public override object Clone()
		{
			return new IlLadderPou(this,null);
		}

		public override void InitIndexes()
		{
			UpdateRungIndexes();
		}

		/// <summary>
		/// Applies the base load, then takes ColumnCount only when the source is an IlLadderPou;
		/// the assignment raises a change when the stored value differs.
		/// </summary>
		public override void Load(BaseEntity source)
		{
			base.Load(source);

			var ilLadderPou = source as IlLadderPou;
			if (ilLadderPou != null)
			{
				ColumnCount = ilLadderPou.ColumnCount;
			}
		}

        #endregion
    }
}
