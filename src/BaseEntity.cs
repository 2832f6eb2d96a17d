using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using CommonServiceLocator;
using JaldeMex.Automation.SoMachineBasic.Entities;

namespace JaldeMex.Automation.SoMachineBasic.Entities
{
    /// <summary>
    /// Base Entity, class that is implemented by all Entities that may be used by selection lists
    /// </summary>
    [DataContract()]
    [Serializable()]
    public abstract partial class BaseEntity : System.ComponentModel.INotifyPropertyChanged
    {
        #region Constructor
        /// <summary>
        /// Constructor for Entity class
        /// </summary>
        protected BaseEntity()
        {
            // _delegates mirrors the handler list in subscription order, so handlers can be
            // detached and reattached in a chosen order. It is not serialized, which is why the
            // event accessors recreate it when it is null after deserialization.
            _delegates = new List<System.ComponentModel.PropertyChangedEventHandler>();
        }
        #endregion

        #region Members

        /// <summary>
        /// Store the delegates
        /// </summary>
        [NonSerialized]
        private List<System.ComponentModel.PropertyChangedEventHandler> _delegates;

        [NonSerialized()]
        private IProjectDirtyService _dirtyServiceField;

        /// <summary>
        /// Get the dirty service
        /// </summary>
        [XmlIgnore()]
        public IProjectDirtyService DirtyService
        {
            get
            {
                // Resolved lazily through the service locator and cached. The field is not
                // serialized, so it is resolved again after deserialization.
                return _dirtyServiceField ?? (_dirtyServiceField = ServiceLocator.Current.GetInstance<IProjectDirtyService>());
            }
        }

        [NonSerialized()]
        private System.ComponentModel.PropertyChangedEventHandler _propertyChangedEventHandler;
        #endregion

        #region Properties

        /// <summary>
        /// Gets a value indicating whether this entity is dirty. If there are any changes
        /// to any of the items, this should be set to true.  If this is set to true, and
        /// the item is saved, make sure to call <see Cref="SetClean()">SetClean()</see>
        /// </summary>
        [IgnoreDataMember()]
        [XmlIgnore()]
        public bool Dirty
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets a value indicating whether this entity is dirty. Unlike the <see Cref="Dirty">Dirty</see>
        /// It will not be cleaned after exporting to hardware
        /// </summary>
        [XmlIgnore()]
        [IgnoreDataMember()]
        public bool LocalDirty
        {
            get;
            private set;
        }
        #endregion


        /// <summary>
        /// Lock-free add and remove. CompareExchange is retried until no other thread has replaced
        /// the handler in between, so no concurrent subscription is lost.
        /// </summary>
        private event System.ComponentModel.PropertyChangedEventHandler PrivatePropertyChanged
        {
            add
            {
                System.ComponentModel.PropertyChangedEventHandler a = this._propertyChangedEventHandler;
                System.ComponentModel.PropertyChangedEventHandler b;
                do
                {
                    b = a;
                    System.ComponentModel.PropertyChangedEventHandler value2 = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Combine(b, value);
                    a = System.Threading.Interlocked.CompareExchange<System.ComponentModel.PropertyChangedEventHandler>(ref this._propertyChangedEventHandler, value2, b);
                }
                while (a != b);
            }
            remove
            {
                System.ComponentModel.PropertyChangedEventHandler a = this._propertyChangedEventHandler;
                System.ComponentModel.PropertyChangedEventHandler b;
                do
                {
                    b = a;
                    System.ComponentModel.PropertyChangedEventHandler value2 = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Remove(b, value);
                    a = System.Threading.Interlocked.CompareExchange<System.ComponentModel.PropertyChangedEventHandler>(ref this._propertyChangedEventHandler, value2, b);
                }
                while (a != b);
            }
        }

        /// <summary>
        /// PropertyChanged
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PrivatePropertyChanged += value;
                if (_delegates == null)
                {
                    _delegates = new List<System.ComponentModel.PropertyChangedEventHandler>();
                }
                _delegates.Add(value);
            }
            remove
            {
                PrivatePropertyChanged -= value;
                if (_delegates == null)
                {
                    _delegates = new List<System.ComponentModel.PropertyChangedEventHandler>();
                }
                _delegates.Remove(value);
            }
        }

        /// <summary>
        /// Unsubscribe all property changed handlers.
        /// </summary>
        internal void UnsubscribeAllPropertyChangedHandlers()
        {
            // If this runs while _delegates is null after deserialization, it throws, because only
            // the PropertyChanged accessors recreate the list.
            foreach (System.ComponentModel.PropertyChangedEventHandler del in _delegates)
            {
                PrivatePropertyChanged -= del;
            }
        }

        /// <summary>
        /// Subscribes all property changed handlers.
        /// </summary>
        internal void SubscribeAllPropertyChangedHandlers()
        {
            foreach (System.ComponentModel.PropertyChangedEventHandler del in _delegates)
            {
                PrivatePropertyChanged += del;
            }
        }

        /// <summary>
        /// Reorders the delegates ('last in first out' mode).
        /// </summary>
        internal void ReorderDelegates()
        {
            // Moves the most recently added handler to the front, so it is called first. The
            // invocation order follows the order of re-subscription below.
            if (_delegates != null && _delegates.Count > 1)
            {
                // unsubscribe all property changed handlers that need reordering
                UnsubscribeAllPropertyChangedHandlers();

                // last in first out
                int currentIndex = _delegates.Count - 1;
                System.ComponentModel.PropertyChangedEventHandler del = _delegates[currentIndex];
                _delegates.RemoveAt(currentIndex);
                _delegates.Insert(0, del);

                // subscribe all property changed handlers
                SubscribeAllPropertyChangedHandlers();
            }
        }

        /// <summary>
        /// Raises the property changed.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="isDirty">If set to <c>true</c> set element dirty.</param>
        /// <param name="isOfflineDirty">If set to <c>true</c> set element offline dirty.</param>
        public void RaisePropertyChanged(string propertyName, bool isDirty = true, bool isOfflineDirty = true)
        {
            if (isDirty)
            {
                // The dirty flags are set only when the service allows notifications. Local
                // dirtiness additionally needs the second level to be enabled. The event is raised
                // in either case.
                if (this.DirtyService.IsNotificationActivated(false))
                {
                    this.ForceDirty();

                    if (DirtyService.IsNotificationActivated(true))
                    {
                        if (isOfflineDirty)
                        {
                            this.ForceLocalDirty();
                        }
                    }
                }
            }

            var e = new System.ComponentModel.PropertyChangedEventArgs(propertyName);

            // Overrides run before the external handlers, and also when none is subscribed.
            this.OnPropertyChanged(e);
            if (this._propertyChangedEventHandler != null)
            {
                this._propertyChangedEventHandler(this, e);
            }
        }

        /// <summary>
        /// Defines the property as dirty.
        /// </summary>
        public void ForceDirty()
        {
            this.Dirty = true;
            this.DirtyService.RequestMonitorDirty();
        }

        /// <summary>
        /// Defines the property as LocalDirty.
        /// </summary>
        public void ForceLocalDirty()
        {
            this.LocalDirty = true;
            DirtyService.RequestMonitorLocalDirty();
        }

        protected virtual void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Set all properties to Clean, including children
        /// </summary>
        public void SetClean()
        {
            this.Dirty = false;
            // The monitor is notified again so that aggregate dirty state can be recomputed.
            // SetLocalClean does not notify it.
            this.DirtyService.RequestMonitorDirty();
        }

        /// <summary>
        /// Allows you to set all local values clean.
        /// </summary>
        public void SetLocalClean()
        {
            this.LocalDirty = false;
        }

        /// <summary>
        /// Set the object to clean.
        /// </summary>
        public abstract void SetDeepClean();

        /// <summary>
        /// Determines whether the object is deeply dirty.
        /// </summary>
        /// <returns>True if one of the elements is dirty otherwise false.</returns>
        public abstract bool IsDeepDirty();

        /// <summary>
        /// Determines whether the object is deeply dirty for the local context.
        /// </summary>
        /// <returns>True if one of the elements is dirty otherwise false.</returns>
        public abstract bool IsLocalDeepDirty();

        /// <summary>
        /// Set the object to clean for the local context.
        /// </summary>
        public abstract void SetLocalDeepClean();

        /// <summary>
        /// Load the values.
        /// </summary>
        /// <param name="source">The source entity used to fill the datas.</param>
        public abstract void Load(BaseEntity source);
    }

    #region Constants

    /// <summary>
    /// BaseEntity constants
    /// </summary>
    public abstract partial class BaseEntity
    {
        /// <summary>
        /// String empty value : ""
        /// </summary>
        internal const string StringEmptyValue = "";

        /// <summary>
        /// Boolean false value : false
        /// </summary>
        internal const bool BooleanFalseValue = false;

        /// <summary>
        /// Boolean true value : true
        /// </summary>
        internal const bool BooleanTrueValue = true;

        /// <summary>
        /// Int32 zero value : 0
        /// </summary>
        internal const Int32 Int32ZeroValue = 0;

        /// <summary>
        /// UInt32 zero value : 0
        /// </summary>
        internal const UInt32 UInt32ZeroValue = 0;

        /// <summary>
        /// Int16 zero value : 0
        /// </summary>
        internal const Int16 Int16ZeroValue = 0;

        /// <summary>
        /// Single zero value : 0
        /// </summary>
        internal const Single SingleZeroValue = 0;

        /// <summary>
        /// String value displayed in Studio = ""
        /// </summary>
        public const string DefaultStringValue = "";
    }

    #endregion // Constants
}
