/*
 * Describes a PWM output as a pulse-train-output mapping by fixing the base type to
 * PtoTypeEnum.PWM and adding one PropertyMapping for the output. Properties lists only that
 * mapping's name. Load copies the source's mapping into a fresh PropertyMapping. Clone builds a
 * new instance with the same index pair and a cloned mapping, so neither path makes two instances
 * share one mapping object.
 */
using System;
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    public class PwmMapping : PulseTrainOutputMapping
    {
        public PwmMapping(int index, int sharedIndex) : base(PtoTypeEnum.PWM, index, sharedIndex)
        {
        }

        public const string PwmOutputMappingPropertyName = "PwmOutputMapping";

        [PropertyIdentifier(PwmOutputMappingPropertyName)]
        public PropertyMapping PwmOutputMapping
        {
            get { return _pwmOutputMapping; }
            // No property-changed notification is raised when the mapping is replaced.
            set { _pwmOutputMapping = value; }
        }

        private PropertyMapping _pwmOutputMapping;

        public override IEnumerable<String> Properties
        {
            get
            {
                return new List<string>
                {
                    PwmOutputMappingPropertyName
                };
            }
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
            var src = source as PwmMapping;
            // When the source is not a PwmMapping or has no mapping, the current mapping is kept
            // as it is, not cleared.
            if (src != null && src.PwmOutputMapping != null)
            {
                // A new PropertyMapping is created before loading, so later edits to either
                // object's mapping do not reach the other.
                this.PwmOutputMapping = new PropertyMapping();
                this.PwmOutputMapping.Load(src.PwmOutputMapping);
            }
        }

        public override object Clone()
        {
            // Index and SharedIndex go back through the constructor, which again passes
            // PtoTypeEnum.PWM to the base.
            return new PwmMapping(Index, SharedIndex)
            {
                PwmOutputMapping = PwmOutputMapping == null ? null : PwmOutputMapping.Clone() as PropertyMapping
            };
        }
    }
}
