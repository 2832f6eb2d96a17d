/*
 * Wraps a Guid as an entity's identity, either one supplied by the caller or a freshly generated
 * one. Two EntityId objects are equal, and hash alike, exactly when their Guids match, whatever
 * their dirty state. Dirty tracking covers only its own flags, and loading leaves the id
 * unchanged.
 */
using System;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Entities
{
    [Serializable]
    public class EntityId: BaseEntity
    {
        private readonly Guid _id;
        public Guid Id
        {
            get
            {
                return _id;
            }
        }

        public EntityId(Guid? requestedId = null)
        {
            // Passing null, the default, gives a new random Guid; passing a value, such as one
            // read back from storage, keeps that identity.
            _id = requestedId.HasValue ? requestedId.Value : Guid.NewGuid();
        }

        protected bool Equals(EntityId other)
        {
            if (other == null)
                return false;

            return _id.Equals(other.Id);
        }

        public override int GetHashCode()
        {
            return _id.GetHashCode();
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

        /// <summary>
        /// The id is fixed at construction, so there is nothing to load.
        /// </summary>
        public override void Load(BaseEntity source)
        {
        }

        /// <summary>
        /// Any object that is not an EntityId, including null, compares unequal; otherwise the Guid
        /// comparison in the protected overload decides.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as EntityId;
            if (other == null)
                return false;
            return Equals(other);
        }
    }

}
