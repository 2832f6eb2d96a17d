/*
 * Generic base for Grafcet elements with typed From and To links. The same links are also exposed
 * without their types through the explicit IGrafcetElement members. It has no child entities, so
 * the deep dirty and deep clean overrides touch only its own flags. OnPropertyChanged both marks
 * the element dirty and raises PropertyChanged, so a derived setter that calls it gets both
 * effects.
 */
using System;
using System.ComponentModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet
{
    [Serializable]
    public abstract class GrafcetElementBase<TFrom, TTo> : EntityId, IGrafcetElement<TFrom, TTo>, IGrafcetElement, INotifyPropertyChanged
        where TFrom : class
        where TTo : class
    {
        #region IGrafcetElement Properties

        public abstract GrafcetElementType ElementType { get; }

        public abstract TFrom From { get; set; }

        public abstract TTo To { get; set; }

        /// <summary>
        /// These explicit members return the typed links as object, so a caller that only holds
        /// IGrafcetElement can read them without knowing TFrom or TTo.
        /// </summary>
        object IGrafcetElement.From
        {
            get
            {
                return From;
            }
        }

        object IGrafcetElement.To
        {
            get
            {
                return To;
            }
        }

        #endregion

        #region EntityId methods

        /// <summary>
        /// Constructor
        /// </summary>
        protected GrafcetElementBase() : base(null) { }

        /// <inheritdoc />
        public override void SetDeepClean()
        {
            SetClean();
        }

        /// <inheritdoc />
        public override bool IsDeepDirty()
        {
            return Dirty;
        }

        /// <inheritdoc />
        public override bool IsLocalDeepDirty()
        {
            return LocalDirty;
        }

        /// <inheritdoc />
        public override void SetLocalDeepClean()
        {
            SetLocalClean();
        }
        #endregion

        #region INotifyPropertyChanged

        /// <summary>
        /// NonSerialized on the backing field keeps subscribers out of the serialized element.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        ///  Call PropertyChanged event when a property change
        /// </summary>
        /// <param name="propertyName">The name of the changing property</param>
        /// <param name="isDirty">Should force Dirty variable to true?</param>
        protected virtual void OnPropertyChanged(string propertyName, bool isDirty = true)
        {
            // Check notification Dirty is activated 
            if (isDirty && 
                DirtyService.IsNotificationActivated(false))
            {
                // The local dirty flag is forced only inside this branch, so it is never set
                // unless the plain Dirty flag is also being forced.
                ForceDirty();
                // Check notification LocalDirty is activated 
                if (DirtyService.IsNotificationActivated(true))
                {
                    ForceLocalDirty();
                }
            }
            // The delegate is copied to a local before the null test. This avoids a failure if the
            // last handler unsubscribes between the test and the call.
            var pc = PropertyChanged;
            if (pc != null)
                pc(this, new PropertyChangedEventArgs(propertyName));
        } 
        #endregion
    }
}
