/*
 * Common base for Grafcet elements, typed by whether From and To hold one element or a collection,
 * with the untyped IGrafcetElement view returning the same values as object. An element has no
 * children, so the deep dirty checks and cleans look only at its own flags. OnPropertyChanged
 * marks the element dirty before notifying listeners.
 */
using System;
using System.ComponentModel;

// ReSharper disable once CheckNamespace
namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet
{
    [Serializable]
	public abstract class GrafcetElementBase<TFrom, TTo> : EntityId, IGrafcetElement<TFrom, TTo>, IGrafcetElement, ICloneable, INotifyPropertyChanged
		where TFrom : class where TTo : class
	{
		#region Properties

		public abstract GrafcetElementType ElementType { get; }

		public abstract TFrom From { get; set; }

		public abstract TTo To { get; set; }

		object IGrafcetElement.From
		{
			get { return From; }
		}

		object IGrafcetElement.To
		{
			get { return To; }
		}

		#endregion

		#region Constructors and Finalizer

		protected GrafcetElementBase()
			: base(null)
		{
		}

		#endregion
		#region Methods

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

		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Marks dirty only when isDirty is set and DirtyService has notification on; local dirty
		/// also needs IsNotificationActivated(true). The handler is copied to a local so an
		/// unsubscribe between the check and the call can't leave it null.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName, bool isDirty = true)
		{
			if (isDirty && DirtyService.IsNotificationActivated())
			{
				ForceDirty();
				if (DirtyService.IsNotificationActivated(true))
				{
					ForceLocalDirty();
				}
			}

            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

		public virtual object Clone()
		{
			// Elements that can be copied must override this.
			throw new NotSupportedException();
		}
		#endregion
	}
}
