/*
 * Represents a ladder or instruction-list unit holding an observable list of rungs and a column
 * count. Every constructor creates the rung list and subscribes to its CollectionChanged, so any
 * change to the list raises a RungEntities change on the unit. The copy constructors subscribe
 * only after copying the rungs, so filling a copy raises nothing. Deep dirty and deep clean
 * operations combine the unit's own flags with those of every rung. UpdateRungIndexes rewrites
 * each rung's RungIndex from its position in the list.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder
{
    [Serializable]
    public class IlLadderPou : ProgramOrganizationUnits
    {

        /// <summary>
        /// Lower bound applied when ColumnCount is read; the stored field may hold a smaller value.
        /// </summary>
        private const int MinColumns = 11;
        private readonly ObservableCollection<RungEntity> _rungEntities;
        private int _columnCount;

        public ObservableCollection<RungEntity> RungEntities
        {
            get { return _rungEntities; }
        }

        public int ColumnCount
        {
            get
            {
                // Example: a stored 0 or 5 reads as 11, and a stored 14 reads as 14. The setter
                // compares against the raw field, so setting 5 over 0 still raises a change even
                // though the read value stays 11.
                if (_columnCount < MinColumns)
                {
                    return MinColumns;
                }
                return _columnCount;
            }
            set
            {
                if (_columnCount != value)
                {
                    _columnCount = value;
                    RaisePropertyChanged("ColumnCount");
                }
            }
        }

        public IlLadderPou()
        {
            _rungEntities = new ObservableCollection<RungEntity>();
            _rungEntities.CollectionChanged += (s, e) =>
            {
                RaisePropertyChanged("RungEntities");
            };
        }

        public IlLadderPou(string name)
            : base(name)
        {
            _rungEntities = new ObservableCollection<RungEntity>();
            _rungEntities.CollectionChanged += (s, e) =>
            {
                RaisePropertyChanged("RungEntities");
            };
        }

        public IlLadderPou(string name, int index)
            : base(name, index)
        {
            _rungEntities = new ObservableCollection<RungEntity>();
            _rungEntities.CollectionChanged += (s, e) =>
            {
                RaisePropertyChanged("RungEntities");
            };
        }


        public IlLadderPou(IlLadderPou ilLadderPou, Guid? idRestored)
            : base(ilLadderPou, idRestored)
        {
            if (ilLadderPou == null)
            {
                throw new ArgumentNullException("ilLadderPou");
            }
            // Read through the getter, so a copy always stores at least 11.
            _columnCount = ilLadderPou.ColumnCount;

            // Clone rungs
            _rungEntities = new ObservableCollection<RungEntity>();
            // When an id is to be restored, each rung keeps its own Id. Otherwise every rung is
            // copied through the constructor that takes no id.
            if (idRestored != null)
            {
                foreach (var rung in ilLadderPou.RungEntities)
                {
                    _rungEntities.Add(new RungEntity(rung, rung.Id));
                }
            }
            else
            {
                foreach (var rung in ilLadderPou.RungEntities)
                {
                    _rungEntities.Add(new RungEntity(rung));
                }
            }

            _rungEntities.CollectionChanged += (s, e) =>
            {
                RaisePropertyChanged("RungEntities");
            };
        }

        public IlLadderPou(IlLadderPou ilLadderPou, Guid? idRestored, int index)
            : base(ilLadderPou, idRestored, index)
        {
            if (ilLadderPou == null)
            {
                throw new ArgumentNullException("ilLadderPou");
            }
            _columnCount = ilLadderPou.ColumnCount;

            // Clone rungs
            _rungEntities = new ObservableCollection<RungEntity>();
            if (idRestored != null)
            {
                foreach (var rung in ilLadderPou.RungEntities)
                {
                    _rungEntities.Add(new RungEntity(rung, rung.Id));
                }
            }
            else
            {
                foreach (var rung in ilLadderPou.RungEntities)
                {
                    _rungEntities.Add(new RungEntity(rung));
                }
            }

            _rungEntities.CollectionChanged += (s, e) =>
            {
                RaisePropertyChanged("RungEntities");
            };
        }

        public IlLadderPou(IlLadderPou ilLadderPou) : this(ilLadderPou, null) { }
        /// <summary>
        /// Indexes are zero-based. After a rung is removed from the middle, the later rungs shift
        /// down by one only once this method runs.
        /// </summary>
        public void UpdateRungIndexes()
        {
            for (var i = 0; i < RungEntities.Count; i++)
            {
                RungEntities[i].RungIndex = i;
            }
        }

        public override void SetDeepClean()
        {
            base.SetDeepClean();
            // ToArray takes a snapshot, so the loop works on a fixed array instead of the live
            // collection.
            foreach (var rungEntity in _rungEntities.ToArray())
            {
                rungEntity.SetDeepClean();
            }
        }

        public override bool IsDeepDirty()
        {
            // Stops early: when the unit itself is dirty, the rungs are not checked.
            return Dirty || _rungEntities.ToArray().Any(r => r.IsDeepDirty());
        }

        public override bool IsLocalDeepDirty()
        {
            return LocalDirty || _rungEntities.ToArray().Any(r => r.IsLocalDeepDirty());
        }

        public override void SetLocalDeepClean()
        {
            base.SetLocalDeepClean();
            foreach (var rungEntity in _rungEntities.ToArray())
            {
                rungEntity.SetLocalDeepClean();
            }
        }
        public override object Clone()
        {
            // Goes through the copy constructor with no id, so the clone's rungs are new copies.
            return new IlLadderPou(this);
        }

        public override void InitIndexes()
        {
            UpdateRungIndexes();
        }

        public override void Load(BaseEntity source)
        {
            base.Load(source);

            var ilLadderPou = source as IlLadderPou;
            if (ilLadderPou != null)
            {
                // Only ColumnCount is added here; the rung list is left as it is.
                ColumnCount = ilLadderPou.ColumnCount;
            }
        }
    }
}
