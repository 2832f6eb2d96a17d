/*
 * Abstract base for the constant objects; its Load passes the source on to the parent Load only
 * when that source is a ConstantObject.
 */
using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects
{
    [Serializable]
    public abstract class ConstantObject : EqUsedSupportObject
    {
        public override void Load(BaseEntity source)
        {
            ConstantObject entity = source as ConstantObject;
            if (entity != null)
            {
                base.Load(entity);
            }
        }
    }
}
