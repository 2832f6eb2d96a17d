using System.Runtime.Serialization;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    /// <summary>
    /// Base class of all keypad objects
    /// </summary>
    public class KP_Base : BaseEntity
    {
        /// <summary>
        /// Position representing last export for this element
        /// </summary>
        [IgnoreDataMember()]
        public virtual uint Position
        {
            get;
            set;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public KP_Base()
        {
        }

        /// <summary>
        /// Reset the export position without raising any event
        /// </summary>
        public virtual void ResetPositionWithoutEvent()
        {
            Position = 0;
        }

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

        public override void Load(BaseEntity source)
        {
        }

        /// <summary>
        /// Set the object dirty when notifications are activated
        /// </summary>
        public void ForceDirtyIfNeeded()
        {
            // Same gating as in RaisePropertyChanged, but without raising an event and always
            // including the local flag.
            if (DirtyService.IsNotificationActivated(false))
            {
                ForceDirty();

                if (DirtyService.IsNotificationActivated(true))
                {
                    ForceLocalDirty();
                }
            }
        }
    }
}
