/*
 * A single watch-list entry: the address to watch, whether it is traced, and how its value is
 * shown. Setters for IsTraced and ValueRepresentation notify only on a real change, while Address
 * notifies on every assignment. The entry has no children, so its deep dirty/clean methods use
 * only its own flags.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Program
{
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
    using System;

    [Serializable]
    public class WatchListItemEntity : EntityId
    {
        private string _address;
        private bool _isTraced;
        private ValueRepresentationTypeEnum _valueRepresentation;

        public string Address
        {
            get
            {
                return this._address;
            }
            set
            {
                this._address = value;
                base.RaisePropertyChanged("Address", true, true);
            }
        }

        public bool IsTraced
        {
            get
            {
                return this._isTraced;
            }
            set
            {
                if (this._isTraced != value)
                {
                    this._isTraced = value;
                    base.RaisePropertyChanged("IsTraced", true, true);
                }
            }
        }

        public ValueRepresentationTypeEnum ValueRepresentation
        {
            get
            {
                return this._valueRepresentation;
            }
            set
            {
                if (this._valueRepresentation != value)
                {
                    this._valueRepresentation = value;
                    base.RaisePropertyChanged("ValueRepresentation", true, true);
                }
            }
        }

        /// <summary>
        /// A plain auto-property: changing it raises no notification.
        /// </summary>
        public bool ValueRepresentationKnown { get; set; }

        public WatchListItemEntity()
        {
            this._isTraced = false;
            this.ValueRepresentationKnown = false;
            // New entries show their value as Decimal until a representation is set.
            this._valueRepresentation = ValueRepresentationTypeEnum.Decimal;
        }

        public override void SetDeepClean()
        {
            this.SetClean();
        }

        public override bool IsDeepDirty()
        {
            return base.Dirty;
        }

        public override bool IsLocalDeepDirty()
        {
            return base.LocalDirty;
        }

        public override void SetLocalDeepClean()
        {
            this.SetLocalClean();
        }

        public override void Load(BaseEntity source)
        {
            WatchListItemEntity entity = source as WatchListItemEntity;
            if (entity != null)
            {
                // The base class copies its part first. The fields here are then written directly,
                // so Load raises no property change notifications of its own. A source of another
                // type is ignored.
                base.Load(source);
                this._address = entity.Address;
                this._isTraced = entity.IsTraced;
                this._valueRepresentation = entity.ValueRepresentation;
                this.ValueRepresentationKnown = entity.ValueRepresentationKnown;
            }
        }
    }
}
