using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper.Exceptions;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects
{
    /// <summary>
    /// Freq Gen mapping declaration.
    /// </summary>
    public class FreqGenMapping : PulseTrainOutputMapping
    {
        /// <summary>
        /// The name of the property.
        /// </summary>
        public const string FreqGenOutputMappingPropertyName = "FreqGenOutputMapping";

        /// <summary>
        /// The same constant feeds both Properties and the PropertyIdentifier attribute, which
        /// keeps the two names in sync.
        /// </summary>
        private PropertyMapping _freqGenOutputMapping;

        public override IEnumerable<string> Properties
        {
            get
            {
                // A new list is built on every read, so callers may modify it freely.
                return new List<string> { FreqGenOutputMappingPropertyName };
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="PropertyMapping"/> of the FreqGen type pulse train output.
        /// </summary>
        /// <value>The <see cref="PropertyMapping"/> that referencec the FreqGen type pulse train output.</value>
        [PropertyIdentifier(FreqGenOutputMappingPropertyName)]
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", Justification = "The serialization has no setter.")]
        public PropertyMapping FreqGenOutputMapping
        {
            get
            {
                return _freqGenOutputMapping;
            }
            set
            {
                _freqGenOutputMapping = value;
            }
        }

        /// <summary>
        /// Instanciates a <see cref="FreqGenMapping"/>.
        /// </summary>
        /// <param name="index">The index of the current mapping.</param>
        /// <param name="sharedIndex">The shared index.</param>
        public FreqGenMapping(int index, int sharedIndex)
            : base(PtoTypeEnum.FREQGEN, index, sharedIndex)
        {
        }

        #region Overridden from BaseEntity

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

        /// <summary>
        /// Loads a <see cref="FreqGenMapping"/>.
        /// </summary>
        /// <param name="source">The source mapping instance to load.</param>
        /// <remarks>The current <see cref="PropertyMapping"/> is not modified if the sorce one is <code>null</code>.</remarks>
        public override void Load(BaseEntity source)
        {
            // Sources that are not a FreqGenMapping are ignored. Type, Index and SharedIndex are
            // readonly and never change through Load.
            var freqGenMapping = source as FreqGenMapping;
            if (freqGenMapping != null)
            {
                if (freqGenMapping.FreqGenOutputMapping != null)
                {
                    // A new PropertyMapping is loaded from the source, so this mapping does not
                    // share that instance with the source.
                    FreqGenOutputMapping = new PropertyMapping();
                    FreqGenOutputMapping.Load(freqGenMapping.FreqGenOutputMapping);
                }
            }
        }

        /// <summary>
        /// Clones the instance.
        /// </summary>
        /// <returns>A clone of the instance.</returns>
        public override object Clone()
        {
            // Index and SharedIndex go through the constructor because they are readonly. A null
            // output mapping stays null in the clone.
            FreqGenMapping freqGenMapping = new FreqGenMapping(Index, SharedIndex)
            {
                FreqGenOutputMapping = FreqGenOutputMapping == null ? null : FreqGenOutputMapping.Clone() as PropertyMapping
            };
            return freqGenMapping;
        }

        #endregion Overridden from BaseEntity
    }
}
