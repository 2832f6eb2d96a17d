/*
 * Holds one mapping's access right, required flag, default value and bit mask as plain
 * auto-properties that raise no change notification. It copies these four values between
 * instances, either in place through Load or into a new object through Clone.
 */
using System;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    public class PropertyMapping : BaseEntity, ICloneable
    {
        public AccessRight Access
        {
            get;
            set;
        }

        public bool Required
        {
            get;
            set;
        }

        public int DefaultValue
        {
            get;
            set;
        }

        public ushort Mask
        {
            get;
            set;
        }


        public const string AccessAttributeName = "access";
        public const string RequiredAttributeName = "required";
        public const string DefaultValueAttributeName = "defaultValue";

        /// <summary>
        /// There are no child entities, so the deep dirty and clean operations reduce to this
        /// object's own flags.
        /// </summary>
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
            // A source of another type, or null, is ignored and leaves all four values as they
            // were.
            var src = source as PropertyMapping;
            if (src != null)
            {
                this.Access = src.Access;
                this.Mask = src.Mask;
                this.Required = src.Required;
                this.DefaultValue = src.DefaultValue;
            }
        }

        public object Clone()
        {
            // Only the four mapping values are copied into the new instance.
            return new PropertyMapping
            {
                Access = Access,
                Mask = Mask,
                Required = Required,
                DefaultValue = DefaultValue
            };
        }
    }
}
