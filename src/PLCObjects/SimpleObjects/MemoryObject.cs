/*
 * Abstract base for memory objects. Load routes through LoadSpecific, which passes the source on
 * only when it is a MemoryObject, and Clone delegates to ReflectionHelper.Clone.
 */
using System;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects
{
    [Serializable]
    public abstract class MemoryObject : EqUsedSupportObject
    {
        public override void Load(BaseEntity source)
        {
            LoadSpecific(source);
        }

        protected void LoadSpecific(BaseEntity source)
        {
            MemoryObject entity = source as MemoryObject;
            if (entity != null)
            {
                // base.Load calls the parent implementation directly rather than this class's
                // override, so Load and LoadSpecific do not recurse into each other.
                base.Load(entity);
            }    
        }

        public override object Clone()
        {
            return ReflectionHelper.Clone(this);
        }
    }
}
