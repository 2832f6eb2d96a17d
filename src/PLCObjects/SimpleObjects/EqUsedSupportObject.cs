using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects
{
    /// <summary>
    /// Counts as allocated when it is allocated itself or when any registered linked object is
    /// used.
    /// </summary>
    [Serializable]
    public abstract class EqUsedSupportObject : BasePlcObject
    {
        /// <summary>
        /// Not serialized, so after deserialization this field is null until it is set again, and
        /// links must be registered again after loading.
        /// </summary>
        [NonSerialized]
        private ObservableCollection<BasePlcObject> _eqUsedObjects = new ObservableCollection<BasePlcObject>();

        public override bool IsAllocated
        {
            get
            {
                return base.IsAllocated || EqUsed;
            }
        }

        #region IPrintObject
        /// <summary>
        /// Initial method for Clean.
        /// </summary>
        public override void SetDeepClean()
        {
            this.SetClean();
        }

        /// <summary>
        /// Initial method to check dirty property.
        /// </summary>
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
        #endregion

        /// <summary>
        /// Attaches to base object and subscribes to usages changes
        /// </summary>
        /// <param name="baseObject"></param>
        public void Register(BasePlcObject baseObject)
        {
            // Null and duplicate objects are skipped, so each object is subscribed to at most
            // once.
            if (baseObject != null && !_eqUsedObjects.Contains(baseObject))
            {
                _eqUsedObjects.Add(baseObject);
            }

            // Registering does not subscribe; Subscribe must be called for changes to keep EqUsed
            // current.
            UpdateEqUsed();
        }

        /// <summary>
        /// removes base objects and unsubscribes to usages changes
        /// </summary>
        public void UnregisterAll()
        {
            // Handlers are removed before the list is cleared; in reverse order the registered
            // objects would keep their handlers.
            UnSubscribe();
            _eqUsedObjects.Clear();
        }

        /// <summary>
        /// subscribes to usages changes based on the objects added by the registerr method
        /// </summary>
        public void Subscribe()
        {
            // Calling Subscribe twice attaches the handler twice, since nothing prevents a repeat.
            foreach (var obj in _eqUsedObjects)
            {
                obj.PropertyChanged += this.OnBaseObjectPropertyChanged;
            }

            UpdateEqUsed();
        }

        /// <summary>
        /// removes subscribers to usages changes
        /// </summary>
        public void UnSubscribe()
        {
            foreach (var obj in _eqUsedObjects)
            {
                obj.PropertyChanged -= this.OnBaseObjectPropertyChanged;
            }
        }

        /// <summary>
        /// Update the equsage variable
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnBaseObjectPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only changes to the Used property trigger a recount.
            if (e.PropertyName == BasePlcObjectProperties.Used.ToString())
            {
                UpdateEqUsed();
            }
        }

        private void UpdateEqUsed()
        {
            // An empty list makes EqUsed false.
            EqUsed = _eqUsedObjects.Any(o => o.Used);
        }
    }
}
