namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    using System;
    using System.Collections.Generic;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
    /// <summary>
    /// Represents the output mapping of PLS object
    /// </summary>
    /// <remarks>Seem to be similar to a property mapping, but we do not want to be related with the Dendrimatic layer</remarks>
    public class PlsMapping : PulseTrainOutputMapping
    {
        /// <summary>
        /// This name links Properties, the PropertyIdentifier attribute and the catalog key that
        /// the parser reads.
        /// </summary>
        public const string PlsOutputMappingPropertyName = "PlsOutputMapping";
        private PropertyMapping _plsOutputMapping;
        /// <summary>
        /// get all properties field
        /// </summary>
        public override IEnumerable<string> Properties
        {
            // The parser fills only the properties whose identifier is listed here.
            get { return new List<string> { PlsOutputMappingPropertyName }; }
        }

        /// <summary>
        /// Gets or sets the PLS output mapping.
        /// </summary>
        [PropertyIdentifier(PlsOutputMappingPropertyName)]
        public PropertyMapping PlsOutputMapping
        {
            get
            {
                return _plsOutputMapping;
            }

            set
            {
                _plsOutputMapping = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PlsMapping"/> class.
        /// </summary>
        public PlsMapping(int index, int sharedIndex)
            : base(PtoTypeEnum.PLS, index, sharedIndex)
        {
        }

        /// <summary>
        /// Clears the dirty flag of the mapping.
        /// </summary>
        public override void SetDeepClean()
        {
            SetClean();
        }

        /// <summary>
        /// The dirty flag of the mapping.
        /// </summary>
        public override bool IsDeepDirty()
        {
            return Dirty;
        }

        /// <summary>
        /// The local dirty flag of the mapping.
        /// </summary>
        public override bool IsLocalDeepDirty()
        {
            return LocalDirty;
        }

        /// <summary>
        /// Clears the local dirty flag.
        /// </summary>
        public override void SetLocalDeepClean()
        {
            SetLocalClean();
        }

        public override void Load(BaseEntity source)
        {
            var mapping = source as PlsMapping;
            if (mapping != null)
            {
                // A null mapping in the source leaves this object's current mapping unchanged
                // instead of clearing it.
                if (mapping.PlsOutputMapping != null)
                {
                    this.PlsOutputMapping = new PropertyMapping();
                    this.PlsOutputMapping.Load(mapping.PlsOutputMapping);
                }
            }
        }

        /// <summary>
        /// clone a Pls Mapping
        /// </summary>
        public override object Clone()
        {
            // A null PlsOutputMapping gives a clone with a null mapping.
            var clone = new PlsMapping(this.Index, this.SharedIndex) { PlsOutputMapping = (PlsOutputMapping != null ? PlsOutputMapping.Clone() as PropertyMapping : null) };
            return clone;
        }
    }
}
