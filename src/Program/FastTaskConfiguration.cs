/*
 * Holds a fast task's period and subroutine name as a BaseEntity, with each setter reporting its
 * change through RaisePropertyChanged. The deep dirty and clean methods only forward to the
 * entity's own flags, since it holds no child entities, and Load copies both values from another
 * configuration.
 */
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Common.CommonUtility;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program
{
	public class FastTaskConfiguration : BaseEntity
	{
		public const int MinPeriod1Ms = 1;

		public const int MinPeriod2Ms = 2;

		public const int MinPeriod5Ms = 5;

		public const int MaxPeriod = 255;

		/// <summary>
		/// A new configuration starts at MaxPeriod, 255.
		/// </summary>
		private int _period = MaxPeriod;

		private string _fastTaskSubroutine;

		public int Period
		{
			get
			{
				return _period;
			}
			set
			{
				_period = value;
				RaisePropertyChanged("Period", true, true);
			}
		}

		public string FastTaskSubroutine
		{
			get
			{
				return _fastTaskSubroutine;
			}
			set
			{
				_fastTaskSubroutine = value;
				RaisePropertyChanged("FastTaskSubroutine", true, true);
			}
		}

		public override void SetDeepClean()
		{
			SetClean();
		}

		public override bool IsDeepDirty()
		{
			return base.Dirty;
		}

		public override bool IsLocalDeepDirty()
		{
			return base.LocalDirty;
		}

		public override void SetLocalDeepClean()
		{
			SetLocalClean();
		}

		public override void Load(BaseEntity source)
		{
			FastTaskConfiguration fastTaskConfiguration = source as FastTaskConfiguration;
			// A null source, or one of another type, is ignored and leaves both values unchanged.
			if (fastTaskConfiguration != null)
			{
				FastTaskSubroutine = fastTaskConfiguration.FastTaskSubroutine;
				Period = fastTaskConfiguration.Period;
			}
		}
	}
}
