/*
 * Holds the master task's scan settings, a period and a period scan mode flag, as a BaseEntity
 * whose setters report each change through RaisePropertyChanged. Clone builds a clean copy, Load
 * copies values into an existing instance, and the deep dirty and clean methods forward to the
 * entity's own flags.
 */
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Common.CommonUtility;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program
{
	public class MastTaskConfiguration : BaseEntity
	{
		public const int MinPeriod1Ms = 1;

		public const int MinPeriod2Ms = 2;

		public const int MaxPeriod = 150;

		/// <summary>
		/// Defaults to 100, inside the 1 to 150 span given by the constants above.
		/// </summary>
		private int _periodScan = 100;

		private bool _usePeriodScan;

		public bool UsePeriodScanMode
		{
			get
			{
				return _usePeriodScan;
			}
			set
			{
				_usePeriodScan = value;
				RaisePropertyChanged("UsePeriodScanMode", true, true);
			}
		}

		public int PeriodScan
		{
			get
			{
				return _periodScan;
			}
			set
			{
				_periodScan = value;
				RaisePropertyChanged("PeriodScan", true, true);
			}
		}

		public object Clone()
		{
			MastTaskConfiguration mastTaskConfiguration = new MastTaskConfiguration();
			mastTaskConfiguration.PeriodScan = PeriodScan;
			mastTaskConfiguration.UsePeriodScanMode = UsePeriodScanMode;
			// The setters above raise change notifications, so SetClean runs last to return the
			// clone in the clean state; Load does not do this.
			mastTaskConfiguration.SetClean();
			return mastTaskConfiguration;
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
			MastTaskConfiguration mastTaskConfiguration = source as MastTaskConfiguration;
			if (mastTaskConfiguration != null)
			{
				PeriodScan = mastTaskConfiguration.PeriodScan;
				UsePeriodScanMode = mastTaskConfiguration.UsePeriodScanMode;
			}
		}
	}
}
