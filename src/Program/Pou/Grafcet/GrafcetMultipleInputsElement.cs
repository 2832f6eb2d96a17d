/*
 * Base for elements with many inputs and one output: From is a fixed collection created in the
 * constructor, and To is a single element whose change raises a notification.
 */
using System.Collections.ObjectModel;

// ReSharper disable once CheckNamespace
namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet
{
	[System.Serializable]
	public abstract class GrafcetMultipleInputsElement 
		: GrafcetElementBase<ObservableCollection<IGrafcetElement>, IGrafcetElement>, IGrafcetMultipleInputsElement
	{
		#region Fields

		protected readonly ObservableCollection<IGrafcetElement> _from;
		protected IGrafcetElement _to;
		#endregion

		public override ObservableCollection<IGrafcetElement> From
		{
			get { return _from; }
			set
			{
				// From cannot be replaced; callers add to or remove from the existing collection
				// instead.
				throw new System.NotSupportedException();
			}
		}

		public override IGrafcetElement To
		{
			get { return _to; }
			set
			{
				// Assigning the same reference does nothing, so no notification and no dirty
				// marking follow.
				if (_to == value)
				{
					return;
				}

				_to = value;
				OnPropertyChanged("To");
			}
		}

		#region Constructors and Finalizer

		protected GrafcetMultipleInputsElement()
		{
			_from = new ObservableCollection<IGrafcetElement>();
		}
		#endregion
	}
}
