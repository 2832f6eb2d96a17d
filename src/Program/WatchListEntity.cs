/*
 * A named watch list that owns an observable collection of watch items. It tracks whether anything
 * has changed since the last compile through a flag that is set on a successful rename or on any
 * change to the collection, and is cleared only by ResetHasChangedSinceLastCompile. Renames are
 * first offered to Renaming handlers, and any of them can veto the change. The deep dirty/clean
 * methods combine the list's own flags with those of its items.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Program
{
    using Microsoft.Practices.Prism;
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading;
    using System.Xml.Serialization;

    [Serializable]
    public class WatchListEntity : EntityId
    {
        private string _name;
        private bool _hasChangedSinceLastCompile;
        private ObservableCollection<WatchListItemEntity> _watchListItemEntities;
        /// <summary>
        /// Subscribers are excluded from binary serialization, so a deserialized list starts with
        /// no Renaming handlers.
        /// </summary>
        [NonSerialized]
        private EventHandler<PropertyChangingCancelEventArgs> RenamingEvent;

        public event EventHandler<PropertyChangingCancelEventArgs> Renaming
        {
            // Compare-and-swap loop: if another thread replaced the delegate between the read and
            // the exchange, the combine is retried on the newer value, so no subscription is lost.
            add
            {
                EventHandler<PropertyChangingCancelEventArgs> expected;
                EventHandler<PropertyChangingCancelEventArgs> current = this.RenamingEvent;
                do
                {
                    expected = current;
                    EventHandler<PropertyChangingCancelEventArgs> combined = (EventHandler<PropertyChangingCancelEventArgs>) Delegate.Combine(expected, value);
                    current = Interlocked.CompareExchange<EventHandler<PropertyChangingCancelEventArgs>>(ref this.RenamingEvent, combined, expected);
                }
                while (current != expected);
            }
            remove
            {
                EventHandler<PropertyChangingCancelEventArgs> expected;
                EventHandler<PropertyChangingCancelEventArgs> current = this.RenamingEvent;
                do
                {
                    expected = current;
                    EventHandler<PropertyChangingCancelEventArgs> reduced = (EventHandler<PropertyChangingCancelEventArgs>) Delegate.Remove(expected, value);
                    current = Interlocked.CompareExchange<EventHandler<PropertyChangingCancelEventArgs>>(ref this.RenamingEvent, reduced, expected);
                }
                while (current != expected);
            }
        }

        /// <summary>
        /// Excluded from XML; besides, the property has no setter, so only code in this class
        /// changes the flag.
        /// </summary>
        [XmlIgnore]
        public bool HasChangedSinceLastCompile
        {
            get
            {
                return this._hasChangedSinceLastCompile;
            }
        }

        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                // Assigning the current name does nothing: no event, no notification, no flag
                // change.
                if (this._name != value)
                {
                    bool cancel = false;
                    if (this.RenamingEvent != null)
                    {
                        PropertyChangingCancelEventArgs e = new PropertyChangingCancelEventArgs(value, this._name);
                        // All handlers share one args object, so the Cancel value left after the
                        // last handler runs decides whether the rename goes ahead.
                        this.RenamingEvent(this, e);
                        cancel = e.Cancel;
                    }
                    if (!cancel)
                    {
                        this._name = value;
                        this._hasChangedSinceLastCompile = true;
                    }
                    // Raised even when the rename was vetoed. Example: renaming "A" to "B" with
                    // Cancel set keeps "A" and leaves the flag as it was, but still notifies
                    // "Name".
                    base.RaisePropertyChanged("Name", true, true);
                }
            }
        }

        public ObservableCollection<WatchListItemEntity> WatchListItemEntities
        {
            get
            {
                return this._watchListItemEntities;
            }
        }

        public WatchListEntity()
        {
            this._watchListItemEntities = new ObservableCollection<WatchListItemEntity>();
            // Any add, remove, replace or clear of items is reported as a change to this entity's
            // WatchListItemEntities property.
            this._watchListItemEntities.CollectionChanged += delegate (object s, System.Collections.Specialized.NotifyCollectionChangedEventArgs e) {
                base.RaisePropertyChanged("WatchListItemEntities", true, true);
            };
            this._watchListItemEntities.CollectionChanged += delegate (object s, System.Collections.Specialized.NotifyCollectionChangedEventArgs e) {
                // A change to the collection marks the list as changed since the last compile.
                // Edits inside an existing item do not raise CollectionChanged, so they leave this
                // flag unset.
                this._hasChangedSinceLastCompile = true;
            };
        }

        public void ResetHasChangedSinceLastCompile()
        {
            this._hasChangedSinceLastCompile = false;
        }

        public override void SetDeepClean()
        {
            // Items are cleaned before the list itself.
            foreach (WatchListItemEntity item in this._watchListItemEntities)
            {
                item.SetDeepClean();
            }
            this.SetClean();
        }

        public override bool IsDeepDirty()
        {
            // Checks each item's Dirty flag; for WatchListItemEntity that is the same value its
            // IsDeepDirty returns. An empty list depends only on its own flag.
            return (base.Dirty || this._watchListItemEntities.Any<WatchListItemEntity>(i => i.Dirty));
        }

        public override bool IsLocalDeepDirty()
        {
            return (base.LocalDirty || this._watchListItemEntities.Any<WatchListItemEntity>(i => i.LocalDirty));
        }

        public override void SetLocalDeepClean()
        {
            foreach (WatchListItemEntity item in this._watchListItemEntities)
            {
                item.SetLocalDeepClean();
            }
            this.SetLocalClean();
        }

        /// <summary>
        /// The name is assigned directly, so it raises no Renaming. The items go into the list's
        /// own collection, whose handlers stay attached and report the change. A source of another
        /// type is ignored.
        /// </summary>
        public override void Load(BaseEntity source)
        {
            WatchListEntity entity = source as WatchListEntity;
            if (entity != null)
            {
                this._name = entity.Name;
                // The collection holds the same item objects as the source, not copies.
                var items = entity.WatchListItemEntities.ToList();
                // The snapshot is taken before Clear, so loading a list from itself keeps its
                // items. Clear raises CollectionChanged even when the list is empty, which sets
                // the changed-since-compile flag.
                this._watchListItemEntities.Clear();
                this._watchListItemEntities.AddRange<WatchListItemEntity>(items);
            }
        }
    }
}
