/*
 * Holds twenty integer settings and reads them from a device description's custom dictionary.
 * Parse first zeroes every setting through Reset. It then reads MotionTaskTableMax from the
 * dictionary under "Configuration" and the other nineteen from the dictionary nested under
 * "PtoTechnicalConfiguration" inside it. As a result, a key that is absent or not an integer
 * leaves its setting at zero. Every setter stores the value and raises a property-changed
 * notification under the same string constant, without comparing it to the old value. Load copies
 * all twenty values from another instance through the same setters.
 */
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
	public class PtoTechnicalConfiguration : BaseEntity, IPtoTechnicalConfiguration
	{
		/// <summary>
		/// Key of the outer dictionary inside Device.Custom; MotionTaskTableMax is read directly at
		/// this level.
		/// </summary>
		private const string CustomConfigurationFieldName = "Configuration";
		/// <summary>
		/// Key of the dictionary nested inside the Configuration dictionary, which carries the
		/// other nineteen values.
		/// </summary>
		private const string PtoTechnicalConfigurationFieldName = "PtoTechnicalConfiguration";

		/// <summary>
		/// Each of these strings serves several roles: the dictionary key that Parse looks up, the
		/// name passed to RaisePropertyChanged and, for all but McMotionTaskPtoMaxPropertyName, the
		/// PropertyIdentifier attribute value.
		/// </summary>
		public const string McPowerPtoMaxPropertyName = "McPowerPtoMax";
		public const string McMoveVelPtoMaxPropertyName = "McMoveVelPtoMax";
		public const string McMoveRelPtoMaxPropertyName = "McMoveRelPtoMax";
		public const string McMoveAbsPtoMaxPropertyName = "McMoveAbsPtoMax";
		public const string McHomePtoMaxPropertyName = "McHomePtoMax";
		public const string McSetPosPtoMaxPropertyName = "McSetPosPtoMax";
		public const string McStopPtoMaxPropertyName = "McStopPtoMax";
		public const string McHaltPtoMaxPropertyName = "McHaltPtoMax";
		public const string McReadActVelPtoMaxPropertyName = "McReadActVelPtoMax";
		public const string McReadActPosPtoMaxPropertyName = "McReadActPosPtoMax";
		public const string McReadStsPtoMaxPropertyName = "McReadStsPtoMax";
		public const string McReadMotionStatePtoMaxPropertyName = "McReadMotionStatePtoMax";
		public const string McReadAxisErrorPtoMaxPropertyName = "McReadAxisErrorPtoMax";
		public const string McResetPtoMaxPropertyName = "McResetPtoMax";
		public const string McTouchProbePtoMaxPropertyName = "McTouchProbePtoMax";
		public const string McAbortTriggerPtoMaxPropertyName = "McAbortTriggerPtoMax";
		public const string McReadParPtoMaxPropertyName = "McReadParPtoMax";
		public const string McWriteParPtoMaxPropertyName = "McWriteParPtoMax";
		public const string MotionTaskTableMaxPropertyName = "MotionTaskTableMax";
		public const string McMotionTaskPtoMaxPropertyName = "McMotionTaskPtoMax";


		#region Properties

		/// <summary>
		/// Backing fields start at zero and hold whatever the last setter, Parse, Reset or Load
		/// stored; no range check is applied, so negative or very large values are kept as given.
		/// </summary>
		private int mcPowerPtoMax;
		/// <summary>
		/// The attribute and the setter use the same constant, so the identifier the attribute
		/// exposes always matches the name that is notified.
		/// </summary>
		[PropertyIdentifier(McPowerPtoMaxPropertyName)]
		public int McPowerPtoMax
		{
			get { return mcPowerPtoMax; }
			// The setter notifies on every assignment, even when the new value equals the old one,
			// so Reset and Load raise a notification for each property every time they run.
			set
			{
				mcPowerPtoMax = value;
				RaisePropertyChanged(McPowerPtoMaxPropertyName);
			}
		}

		private int mcMoveVelPtoMax;
		[PropertyIdentifier(McMoveVelPtoMaxPropertyName)]
		public int McMoveVelPtoMax
		{
			get { return mcMoveVelPtoMax; }
			set
			{
				mcMoveVelPtoMax = value;
				RaisePropertyChanged(McMoveVelPtoMaxPropertyName);
			}
		}

		private int mcMoveRelPtoMax;
		[PropertyIdentifier(McMoveRelPtoMaxPropertyName)]
		public int McMoveRelPtoMax
		{
			get { return mcMoveRelPtoMax; }
			set
			{
				mcMoveRelPtoMax = value;
				RaisePropertyChanged(McMoveRelPtoMaxPropertyName);
			}
		}

		private int mcMoveAbsPtoMax;
		[PropertyIdentifier(McMoveAbsPtoMaxPropertyName)]
		public int McMoveAbsPtoMax
		{
			get { return mcMoveAbsPtoMax; }
			set
			{
				mcMoveAbsPtoMax = value;
				RaisePropertyChanged(McMoveAbsPtoMaxPropertyName);
			}
		}

		private int mcHomePtoMax;
		[PropertyIdentifier(McHomePtoMaxPropertyName)]
		public int McHomePtoMax
		{
			get { return mcHomePtoMax; }
			set
			{
				mcHomePtoMax = value;
				RaisePropertyChanged(McHomePtoMaxPropertyName);
			}
		}

		private int mcSetPosPtoMax;
		[PropertyIdentifier(McSetPosPtoMaxPropertyName)]
		public int McSetPosPtoMax
		{
			get { return mcSetPosPtoMax; }
			set
			{
				mcSetPosPtoMax = value;
				RaisePropertyChanged(McSetPosPtoMaxPropertyName);
			}
		}

		private int mcStopPtoMax;
		[PropertyIdentifier(McStopPtoMaxPropertyName)]
		public int McStopPtoMax
		{
			get { return mcStopPtoMax; }
			set
			{
				mcStopPtoMax = value;
				RaisePropertyChanged(McStopPtoMaxPropertyName);
			}
		}

		private int mcHaltPtoMax;
		[PropertyIdentifier(McHaltPtoMaxPropertyName)]
		public int McHaltPtoMax
		{
			get { return mcHaltPtoMax; }
			set
			{
				mcHaltPtoMax = value;
				RaisePropertyChanged(McHaltPtoMaxPropertyName);
			}
		}

		private int mcReadActVelPtoMax;
		[PropertyIdentifier(McReadActVelPtoMaxPropertyName)]
		public int McReadActVelPtoMax
		{
			get { return mcReadActVelPtoMax; }
			set
			{
				mcReadActVelPtoMax = value;
				RaisePropertyChanged(McReadActVelPtoMaxPropertyName);
			}
		}

		private int mcReadActPosPtoMax;
		[PropertyIdentifier(McReadActPosPtoMaxPropertyName)]
		public int McReadActPosPtoMax
		{
			get { return mcReadActPosPtoMax; }
			set
			{
				mcReadActPosPtoMax = value;
				RaisePropertyChanged(McReadActPosPtoMaxPropertyName);
			}
		}

		private int mcReadStsPtoMax;
		[PropertyIdentifier(McReadStsPtoMaxPropertyName)]
		public int McReadStsPtoMax
		{
			get { return mcReadStsPtoMax; }
			set
			{
				mcReadStsPtoMax = value;
				RaisePropertyChanged(McReadStsPtoMaxPropertyName);
			}
		}

		private int mcReadMotionStatePtoMax;
		[PropertyIdentifier(McReadMotionStatePtoMaxPropertyName)]
		public int McReadMotionStatePtoMax
		{
			get { return mcReadMotionStatePtoMax; }
			set
			{
				mcReadMotionStatePtoMax = value;
				RaisePropertyChanged(McReadMotionStatePtoMaxPropertyName);
			}
		}

		private int mcReadAxisErrorPtoMax;
		[PropertyIdentifier(McReadAxisErrorPtoMaxPropertyName)]
		public int McReadAxisErrorPtoMax
		{
			get { return mcReadAxisErrorPtoMax; }
			set
			{
				mcReadAxisErrorPtoMax = value;
				RaisePropertyChanged(McReadAxisErrorPtoMaxPropertyName);
			}
		}

		private int mcResetPtoMax;
		[PropertyIdentifier(McResetPtoMaxPropertyName)]
		public int McResetPtoMax
		{
			get { return mcResetPtoMax; }
			set
			{
				mcResetPtoMax = value;
				RaisePropertyChanged(McResetPtoMaxPropertyName);
			}
		}

		private int mcTouchProbePtoMax;
		[PropertyIdentifier(McTouchProbePtoMaxPropertyName)]
		public int McTouchProbePtoMax
		{
			get { return mcTouchProbePtoMax; }
			set
			{
				mcTouchProbePtoMax = value;
				RaisePropertyChanged(McTouchProbePtoMaxPropertyName);
			}
		}

		private int mcAbortTriggerPtoMax;
		[PropertyIdentifier(McAbortTriggerPtoMaxPropertyName)]
		public int McAbortTriggerPtoMax
		{
			get { return mcAbortTriggerPtoMax; }
			set
			{
				mcAbortTriggerPtoMax = value;
				RaisePropertyChanged(McAbortTriggerPtoMaxPropertyName);
			}
		}

		private int mcReadParPtoMax;
		[PropertyIdentifier(McReadParPtoMaxPropertyName)]
		public int McReadParPtoMax
		{
			get { return mcReadParPtoMax; }
			set
			{
				mcReadParPtoMax = value;
				RaisePropertyChanged(McReadParPtoMaxPropertyName);
			}
		}

		private int mcWriteParPtoMax;
		[PropertyIdentifier(McWriteParPtoMaxPropertyName)]
		public int McWriteParPtoMax
		{
			get { return mcWriteParPtoMax; }
			set
			{
				mcWriteParPtoMax = value;
				RaisePropertyChanged(McWriteParPtoMaxPropertyName);
			}
		}

		/// <summary>
		/// Unlike the others, Parse reads this value from the outer Configuration dictionary, not
		/// from the nested one.
		/// </summary>
		[PropertyIdentifier(MotionTaskTableMaxPropertyName)]
		public int MotionTaskTableMax
		{
			get { return motionTaskTableMax; }
			set
			{
				motionTaskTableMax = value;
				RaisePropertyChanged(MotionTaskTableMaxPropertyName);
			}
		}

		private int motionTaskTableMax;

		/// <summary>
		/// Carries no PropertyIdentifier attribute, although its setter notifies under
		/// McMotionTaskPtoMaxPropertyName and Parse, Reset and Load handle it like the others.
		/// </summary>
		public int McMotionTaskPtoMax
		{
			get { return mcMotionTaskPtoMax; }
			set
			{
				mcMotionTaskPtoMax = value;
				RaisePropertyChanged(McMotionTaskPtoMaxPropertyName);
			}
		}

		private int mcMotionTaskPtoMax;

		#endregion

		#region Methods

		/// <summary>
		/// Rebuilds the whole configuration from devdesc.Custom; calling it twice with different
		/// descriptions does not mix values, because Reset runs first.
		/// </summary>
		public void Parse(Device devdesc)
		{
			// Zeroing first means a description that lacks a key, or lacks the whole Configuration
			// entry, yields zero for that value instead of the previous one; it also raises twenty
			// notifications before any parsed value is set.
			Reset();
			// dico is reassigned as the lookup goes deeper, first to the Configuration dictionary
			// and then to the PtoTechnicalConfiguration dictionary.
			var dico = devdesc.Custom;
			if (dico.ContainsKey(CustomConfigurationFieldName))
			{
				dico = dico[CustomConfigurationFieldName] as IDictionary<string, object>;
				// Example: a stored 8, whether an int or the string "8", becomes "8" through
				// ToString and parses to 8; a value such as "8.5" fails TryParse, and
				// MotionTaskTableMax keeps the zero from Reset.
				var res = 0;
				if (dico.ContainsKey(MotionTaskTableMaxPropertyName)
				    && int.TryParse(dico[MotionTaskTableMaxPropertyName].ToString(), out res))
				{
					// This goes through the property setter, so a property-changed notification
					// is raised for this value during parsing.
					MotionTaskTableMax = res;
				}

				// Only reached when Configuration exists; the nested dictionary is looked up
				// inside it, not at the top level of Custom.
				if (dico.ContainsKey(PtoTechnicalConfigurationFieldName))
				{
					dico = dico[PtoTechnicalConfigurationFieldName] as IDictionary<string, object>;
					// result is shared by all nineteen checks; a failed TryParse sets it to 0 but
					// skips the assignment, so the property keeps the zero from Reset.
					var result = 0;
					// Each block stands alone, so one absent or non-numeric key does not stop the
					// later keys from being read.
					if (dico.ContainsKey(McPowerPtoMaxPropertyName) &&
					    int.TryParse(dico[McPowerPtoMaxPropertyName].ToString(), out result))
					{
						McPowerPtoMax = result;
					}
					if (dico.ContainsKey(McMoveVelPtoMaxPropertyName) &&
					    int.TryParse(dico[McMoveVelPtoMaxPropertyName].ToString(), out result))
					{
						McMoveVelPtoMax = result;
					}
					if (dico.ContainsKey(McMoveRelPtoMaxPropertyName) &&
					    int.TryParse(dico[McMoveRelPtoMaxPropertyName].ToString(), out result))
					{
						McMoveRelPtoMax = result;
					}
					if (dico.ContainsKey(McMoveAbsPtoMaxPropertyName) &&
					    int.TryParse(dico[McMoveAbsPtoMaxPropertyName].ToString(), out result))
					{
						McMoveAbsPtoMax = result;
					}
					if (dico.ContainsKey(McHomePtoMaxPropertyName) &&
					    int.TryParse(dico[McHomePtoMaxPropertyName].ToString(), out result))
					{
						McHomePtoMax = result;
					}
					if (dico.ContainsKey(McSetPosPtoMaxPropertyName) &&
					    int.TryParse(dico[McSetPosPtoMaxPropertyName].ToString(), out result))
					{
						McSetPosPtoMax = result;
					}
					if (dico.ContainsKey(McStopPtoMaxPropertyName) &&
					    int.TryParse(dico[McStopPtoMaxPropertyName].ToString(), out result))
					{
						McStopPtoMax = result;
					}
					if (dico.ContainsKey(McHaltPtoMaxPropertyName) &&
					    int.TryParse(dico[McHaltPtoMaxPropertyName].ToString(), out result))
					{
						McHaltPtoMax = result;
					}
					if (dico.ContainsKey(McReadActVelPtoMaxPropertyName) &&
					    int.TryParse(dico[McReadActVelPtoMaxPropertyName].ToString(), out result))
					{
						McReadActVelPtoMax = result;
					}
					if (dico.ContainsKey(McReadActPosPtoMaxPropertyName) &&
					    int.TryParse(dico[McReadActPosPtoMaxPropertyName].ToString(), out result))
					{
						McReadActPosPtoMax = result;
					}
					if (dico.ContainsKey(McReadStsPtoMaxPropertyName) &&
					    int.TryParse(dico[McReadStsPtoMaxPropertyName].ToString(), out result))
					{
						McReadStsPtoMax = result;
					}
					if (dico.ContainsKey(McReadMotionStatePtoMaxPropertyName) &&
					    int.TryParse(dico[McReadMotionStatePtoMaxPropertyName].ToString(), out result))
					{
						McReadMotionStatePtoMax = result;
					}
					if (dico.ContainsKey(McReadAxisErrorPtoMaxPropertyName) &&
					    int.TryParse(dico[McReadAxisErrorPtoMaxPropertyName].ToString(), out result))
					{
						McReadAxisErrorPtoMax = result;
					}
					if (dico.ContainsKey(McResetPtoMaxPropertyName) &&
					    int.TryParse(dico[McResetPtoMaxPropertyName].ToString(), out result))
					{
						McResetPtoMax = result;
					}
					if (dico.ContainsKey(McTouchProbePtoMaxPropertyName) &&
					    int.TryParse(dico[McTouchProbePtoMaxPropertyName].ToString(), out result))
					{
						McTouchProbePtoMax = result;
					}
					if (dico.ContainsKey(McAbortTriggerPtoMaxPropertyName) &&
					    int.TryParse(dico[McAbortTriggerPtoMaxPropertyName].ToString(), out result))
					{
						McAbortTriggerPtoMax = result;
					}
					if (dico.ContainsKey(McReadParPtoMaxPropertyName) &&
					    int.TryParse(dico[McReadParPtoMaxPropertyName].ToString(), out result))
					{
						McReadParPtoMax = result;
					}
					if (dico.ContainsKey(McWriteParPtoMaxPropertyName) &&
					    int.TryParse(dico[McWriteParPtoMaxPropertyName].ToString(), out result))
					{
						McWriteParPtoMax = result;
					}
					// McMotionTaskPtoMax is read from the nested dictionary like the nineteen
					// other values, unlike MotionTaskTableMax.
					if (dico.ContainsKey(McMotionTaskPtoMaxPropertyName) &&
					    int.TryParse(dico[McMotionTaskPtoMaxPropertyName].ToString(), out result))
					{
						McMotionTaskPtoMax = result;
					}
				}
			}
		}
		
		/// <summary>
		/// Sets all twenty values to zero through their setters; Parse relies on this so that
		/// unspecified keys end up at zero.
		/// </summary>
		private void Reset()
		{
			McPowerPtoMax = 0;
			McMoveVelPtoMax = 0;
			McMoveRelPtoMax = 0;
			McMoveAbsPtoMax = 0;
			McHomePtoMax = 0;
			McSetPosPtoMax = 0;
			McStopPtoMax = 0;
			McHaltPtoMax = 0;
			McReadActVelPtoMax = 0;
			McReadActPosPtoMax = 0;
			McReadStsPtoMax = 0;
			McReadMotionStatePtoMax = 0;
			McReadAxisErrorPtoMax = 0;
			McResetPtoMax = 0;
			McTouchProbePtoMax = 0;
			McAbortTriggerPtoMax = 0;
			McReadParPtoMax = 0;
			McWriteParPtoMax = 0;
            MotionTaskTableMax = 0;
            McMotionTaskPtoMax = 0;
		}

		#endregion

		#region Overrides of BaseEntity

		/// <summary>
		/// There are no child entities, so the deep operations act only on this object's own dirty
		/// flags.
		/// </summary>
		public override void SetDeepClean()
		{
			SetClean();
		}

		public override bool IsDeepDirty()
		{
			return Dirty;
		}

		public override bool IsLocalDeepDirty()
		{
			return LocalDirty;
		}

		public override void SetLocalDeepClean()
		{
			SetLocalClean();
		}

		/// <summary>
		/// Copies all twenty values through the setters, raising one notification each; a source of
		/// another type, or null, leaves everything unchanged.
		/// </summary>
		public override void Load(BaseEntity source)
		{
			var src = source as PtoTechnicalConfiguration;
			if (src != null)
			{
				McPowerPtoMax = src.McPowerPtoMax;
				McMoveVelPtoMax = src.McMoveVelPtoMax;
				McMoveRelPtoMax = src.McMoveRelPtoMax;
				McMoveAbsPtoMax = src.McMoveAbsPtoMax;
				McHomePtoMax = src.McHomePtoMax;
				McSetPosPtoMax = src.McSetPosPtoMax;
				McStopPtoMax = src.McStopPtoMax;
				McHaltPtoMax = src.McHaltPtoMax;
				McReadActVelPtoMax = src.McReadActVelPtoMax;
				McReadActPosPtoMax = src.McReadActPosPtoMax;
				McReadStsPtoMax = src.McReadStsPtoMax;
				McReadMotionStatePtoMax = src.McReadMotionStatePtoMax;
				McReadAxisErrorPtoMax = src.McReadAxisErrorPtoMax;
				McResetPtoMax = src.McResetPtoMax;
				McTouchProbePtoMax = src.McTouchProbePtoMax;
				McAbortTriggerPtoMax = src.McAbortTriggerPtoMax;
				McReadParPtoMax = src.McReadParPtoMax;
				McWriteParPtoMax = src.McWriteParPtoMax;
				MotionTaskTableMax = src.MotionTaskTableMax;
				McMotionTaskPtoMax = src.McMotionTaskPtoMax;
			}
		}

		#endregion
	}
}
