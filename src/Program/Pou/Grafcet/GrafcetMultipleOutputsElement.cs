/*
 * Base for elements with one input and many outputs: From is a single element whose change raises
 * a notification, and To is a fixed collection created in the constructor.
 */
using System.Collections.ObjectModel;
using System.Windows;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Collections;

// ReSharper disable once CheckNamespace
namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet
{
	[System.Serializable]
	public abstract class GrafcetMultipleOutputsElement : GrafcetElementBase<IGrafcetElement, ObservableCollection<IGrafcetElement>>, IGrafcetMultipleOutputsElement
	{		
		#region Fields
		protected IGrafcetElement _from;
		protected readonly ObservableCollection<IGrafcetElement> _to;
		#endregion

		public override IGrafcetElement From
		{
			get { return _from; }
			set
			{
				// Assigning the same reference returns early, so no notification and no dirty
				// marking follow.
				if(value == _from)
				{
					return;
				}

				_from = value;
				OnPropertyChanged("From");
			}
		}

		public override ObservableCollection<IGrafcetElement> To
		{
			get { return _to; }
			set
			{
				// To cannot be replaced; callers change the contents of the existing collection.
				throw new System.NotSupportedException();				
			}
		}

		#region Constructors and Finalizer
		protected GrafcetMultipleOutputsElement()
		{			
			_to = new ObservableCollection<IGrafcetElement>();
		}		
		#endregion		
	}
}
