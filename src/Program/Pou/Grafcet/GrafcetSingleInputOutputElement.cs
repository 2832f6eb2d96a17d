/*
 * Base for GRAFCET elements linked to one predecessor and one successor; the links sit in
 * protected fields so a subclass's Clone can copy them directly.
 */
using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet
{
    /// <summary>
    /// Base class for all GRAFCET element IO bound objects.
    /// </summary>
	[Serializable]
    public abstract class GrafcetSingleInputOutputElement : GrafcetElementBase<IGrafcetElement, IGrafcetElement>, IGrafcetSingleInputElement, IGrafcetSingleOutputElement
	{
		#region Private Fields 

		protected IGrafcetElement _from;
		protected IGrafcetElement _to;

		#endregion Private Fields 

		#region Public Properties

		public override IGrafcetElement From
		{
			get { return _from; }
			set
			{
				// Compared by identity, so a change notification is raised only when a different
				// object is linked.
				if (!ReferenceEquals(value, _from))
				{
					_from = value;
					OnPropertyChanged("From", true);
				}
			}
		}

		public override IGrafcetElement To
		{
			get { return _to; }
			set
			{
				if (!ReferenceEquals(value, _to))
				{
					_to = value;
					OnPropertyChanged("To", true);
				}
			}
		}

		#endregion Public Properties
	}
}
