namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    using System;
    using System.Collections.Generic;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;

    /// <summary>
    /// Represents the output mapping of pto.
    /// </summary>
    /// <remarks>Seem to be similar to a property mapping, but we do not want to be related with the Dendrimatic layer</remarks>
    public class PtoMapping : PulseTrainOutputMapping
    {
        /// <summary>
        /// Each name must match its catalog key and its PropertyIdentifier attribute.
        /// </summary>
        public const string PulseDirectionFirstOutputMappingPropertyName = "PulseDirectionFirstOutputMapping";
        public const string PulseDirectionSecondOutputMappingPropertyName = "PulseDirectionSecondOutputMapping";
        public const string CwCcwFirstOutputMappingPropertyName = "CwCcwFirstOutputMapping";
        public const string CwCcwSecondOutputMappingPropertyName = "CwCcwSecondOutputMapping";
        public const string RefInputMappingPropertyName = "RefInputMapping";
        public const string ZPhaseInputMappingPropertyName = "ZPhaseInputMapping";
        public const string ProbeInputMappingPropertyName = "ProbeInputMapping";


        private PropertyMapping _pulseDirectionFirstOutputMapping;
        private PropertyMapping _pulseDirectionSecondOutputMapping;
        private PropertyMapping _cwCcwFirstOutputMapping;
        private PropertyMapping _cwCcwSecondOutputMapping;
        private PropertyMapping _refInputMapping;
        private PropertyMapping _zPhaseInputMapping;
        private PropertyMapping _probeInputMapping;

        /// <summary>
        /// get all properties field
        /// </summary>
        public override IEnumerable<string> Properties
        {
            get { return new List<string> { PulseDirectionFirstOutputMappingPropertyName, PulseDirectionSecondOutputMappingPropertyName, CwCcwFirstOutputMappingPropertyName, CwCcwSecondOutputMappingPropertyName, RefInputMappingPropertyName, ZPhaseInputMappingPropertyName, ProbeInputMappingPropertyName }; }
        }

        /// <summary>
        /// Gets or sets the first output mapping in pulse/direction mode.
        /// </summary>
        [PropertyIdentifier(PulseDirectionFirstOutputMappingPropertyName)]
        public PropertyMapping PulseDirectionFirstOutputMapping
        {
            get
            {
                return this._pulseDirectionFirstOutputMapping;
            }

            set
            {
                this._pulseDirectionFirstOutputMapping = value;
            }
        }

        /// <summary>
        /// Gets or sets the second output mapping in pulse/direction mode.
        /// </summary>
        [PropertyIdentifier(PulseDirectionSecondOutputMappingPropertyName)]
        public PropertyMapping PulseDirectionSecondOutputMapping
        {
            get
            {
                return this._pulseDirectionSecondOutputMapping;
            }

            set
            {
                this._pulseDirectionSecondOutputMapping = value;
            }
        }

        /// <summary>
        /// Gets or sets the first output mapping in CW/CCW mode.
        /// </summary>
        [PropertyIdentifier(CwCcwFirstOutputMappingPropertyName)]
        public PropertyMapping CwCcwFirstOutputMapping
        {
            get
            {
                return this._cwCcwFirstOutputMapping;
            }

            set
            {
                this._cwCcwFirstOutputMapping = value;
            }
        }


        /// <summary>
        /// Gets or sets the second output mapping in CW/CCW mode.
        /// </summary>
        [PropertyIdentifier(CwCcwSecondOutputMappingPropertyName)]
        public PropertyMapping CwCcwSecondOutputMapping
        {
            get
            {
                return this._cwCcwSecondOutputMapping;
            }

            set
            {
                this._cwCcwSecondOutputMapping = value;
            }
        }

        /// <summary>
        /// Gets or sets the reference input mapping.
        /// </summary>
        [PropertyIdentifier(RefInputMappingPropertyName)]
        public PropertyMapping RefInputMapping
        {
            get
            {
                return this._refInputMapping;
            }

            set
            {
                this._refInputMapping = value;
            }
        }

        /// <summary>
        /// Gets or sets the Z phase input mapping.
        /// </summary>
        [PropertyIdentifier(ZPhaseInputMappingPropertyName)]
        public PropertyMapping ZPhaseInputMapping
        {
            get
            {
                return this._zPhaseInputMapping;
            }

            set
            {
                this._zPhaseInputMapping = value;
            }
        }

        /// <summary>
        /// Gets or sets the probe input mapping.
        /// </summary>
        [PropertyIdentifier(ProbeInputMappingPropertyName)]
        public PropertyMapping ProbeInputMapping
        {
            get
            {
                return this._probeInputMapping;
            }

            set
            {
                this._probeInputMapping = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PtoMapping"/> class.
        /// </summary>
        public PtoMapping(int index, int sharedIndex)
            : base(PtoTypeEnum.PTO, index, sharedIndex)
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
            var mapping = source as PtoMapping;
            if (mapping != null)
            {
                // Only non-null sources are copied; a null in the source leaves this object's
                // value in place.
                if (mapping.PulseDirectionFirstOutputMapping != null)
                {
                    this.PulseDirectionFirstOutputMapping = new PropertyMapping();
                    this.PulseDirectionFirstOutputMapping.Load(mapping.PulseDirectionFirstOutputMapping);
                }

                if (mapping.PulseDirectionSecondOutputMapping != null)
                {
                    this.PulseDirectionSecondOutputMapping = new PropertyMapping();
                    this.PulseDirectionSecondOutputMapping.Load(mapping.PulseDirectionSecondOutputMapping);
                }

                if (mapping.CwCcwFirstOutputMapping != null)
                {
                    this.CwCcwFirstOutputMapping = new PropertyMapping();
                    this.CwCcwFirstOutputMapping.Load(mapping.CwCcwFirstOutputMapping);
                }

                if (mapping.CwCcwSecondOutputMapping != null)
                {
                    this.CwCcwSecondOutputMapping = new PropertyMapping();
                    this.CwCcwSecondOutputMapping.Load(mapping.CwCcwSecondOutputMapping);
                }

                if (mapping.RefInputMapping != null)
                {
                    this.RefInputMapping = new PropertyMapping();
                    this.RefInputMapping.Load(mapping.RefInputMapping);
                }

                if (mapping.ZPhaseInputMapping != null)
                {
                    this.ZPhaseInputMapping = new PropertyMapping();
                    this.ZPhaseInputMapping.Load(mapping.ZPhaseInputMapping);
                }

                if (mapping.ProbeInputMapping != null)
                {
                    this.ProbeInputMapping = new PropertyMapping();
                    this.ProbeInputMapping.Load(mapping.ProbeInputMapping);
                }
            }
        }

        /// <summary>
        /// clone a Pto Mapping
        /// </summary>
        public override object Clone()
        {
            // A null mapping is cloned as null, since the parser may leave
            // any of them unset.
            var clone = new PtoMapping(this.Index, this.SharedIndex)
            {
                PulseDirectionFirstOutputMapping = PulseDirectionFirstOutputMapping == null ? null : PulseDirectionFirstOutputMapping.Clone() as PropertyMapping,
                PulseDirectionSecondOutputMapping = PulseDirectionSecondOutputMapping == null ? null : PulseDirectionSecondOutputMapping.Clone() as PropertyMapping,
                CwCcwFirstOutputMapping = CwCcwFirstOutputMapping == null ? null : CwCcwFirstOutputMapping.Clone() as PropertyMapping,
                CwCcwSecondOutputMapping = CwCcwSecondOutputMapping == null ? null : CwCcwSecondOutputMapping.Clone() as PropertyMapping,
                RefInputMapping = RefInputMapping == null ? null : RefInputMapping.Clone() as PropertyMapping,
                ZPhaseInputMapping = ZPhaseInputMapping == null ? null : ZPhaseInputMapping.Clone() as PropertyMapping,
                ProbeInputMapping = ProbeInputMapping == null ? null : ProbeInputMapping.Clone() as PropertyMapping,
            };
            return clone;
        }
    }
}
