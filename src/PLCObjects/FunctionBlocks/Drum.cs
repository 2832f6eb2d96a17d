/*
 * Models a drum function block: a fixed collection of 16 BitForDrum entries, a configured step
 * count, and nullable runtime CurrentStep and Full values exposed to monitoring through
 * attributes. Deep dirty and clean operations combine this object's own flags with those of each
 * bit. Load and RestoreFromMetadatas go through SpecificLoad, which assigns the source's Bits
 * collection itself. LoadConfiguration and Clone deep-copy it instead. Pin and extension names are
 * built as upper-case "address.pin" strings from the static lists.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
	using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper.Exceptions;
	using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;
	using JaldeMex.Automation.SoMachineBasic.Entities.Program;
	using JaldeMex.Automation.SoMachineBasic.LanguageModel;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.ComponentModel;
	using System.Globalization;
	using System.Linq;

	public class Drum : BasePlcObject, IMonitorableFunctionBlock, IAllocatedManually, IOtherFunctionBlock, ICopyableFunctionBlock
    {
        /// <summary>
        /// Bounds for StepsNumber; the maximum is also the default used by the constructor and
        /// IsConfigurationByDefault.
        /// </summary>
        public const ushort MaxSteps = 8;
        public const ushort MinSteps = 1;

        /// <summary>
        /// Number of BitForDrum entries the constructor creates, indexed 0 to 15.
        /// </summary>
        public const ushort BitsNumber = 16;

        #region Inputs :

        public static readonly List<string> DrumInputs = new List<string>
        {
            "R",
            "U"
        };

        #endregion

        #region Outputs :

        public static readonly List<string> DrumOutputs = new List<string>
        {
            "F"
        };

        #endregion

        #region Extensions :

        public static readonly List<string> DrumExtensionsWord = new List<string>
        {
            "S"
        };

        public static readonly List<string> DrumExtensionsDoubleWord = new List<string>();
        #endregion

        private const string CurrentStepPropertyName = "CurrentStep";
        private const string FullPropertyName = "Full";

        /// <summary>
        /// Replaced by a populated collection in the constructor.
        /// </summary>
        private ObservableCollection<BitForDrum> _bits = null;

        /// <summary>
        ///     Gets the bits.
        /// </summary>
        /// <value>The bits.</value>
        public ObservableCollection<BitForDrum> Bits
        {
            get { return _bits; }
            set
            {
                _bits = value;
                RaisePropertyChanged("Bits");
            }
        }

        /// <summary>The _steps number</summary>
        private ushort _stepsNumber;


        /// <summary>
        ///     Gets or sets the step number.
        /// </summary>
        /// <value>The step number.</value>
        [DefaultValue(MaxSteps)]
        public ushort StepsNumber
        {
            get
            {
                return _stepsNumber;
            }
            set
            {
                if (_stepsNumber != value)
                {
                    _stepsNumber = value;
                    RaisePropertyChanged("StepsNumber");
                }
            }
        }

        /// <summary>
        /// The field is set to MaxSteps before the property, so the property setter sees no change
        /// and raises no notification.
        /// </summary>
        public Drum()
        {
            _bits = new ObservableCollection<BitForDrum>();
            _stepsNumber = MaxSteps;
            for (uint bitIndex = 0; bitIndex < BitsNumber; bitIndex++)
            {
                _bits.Add(new BitForDrum { Index = bitIndex });
            }
            StepsNumber = MaxSteps;
        }

        /// <summary>
        /// Current step, readable and writable from the program view under extension "S".
        /// </summary>
        [MonitorableField(MonitoredItem.Program, AccessRight.ReadWrite, CurrentStepPropertyName, "S", TypeClass.Number)]
        private ushort? _currentStep;

        [MonitorableValue(MonitoredItem.Program, AccessRight.ReadWrite, CurrentStepPropertyName, "S", TypeClass.Number)]
        public ushort? CurrentStep
        {
            get
            {
                return _currentStep;
            }
            set
            {
                if (_currentStep != value)
                {
                    _currentStep = value;
                    RaisePropertyChanged(CurrentStepPropertyName, false);
                }
            }
        }

        [MonitorableField(MonitoredItem.Program, AccessRight.Read, FullPropertyName, "F", TypeClass.BOOL)]
        private bool? _full;

        [MonitorableValue(MonitoredItem.Program, AccessRight.Read, FullPropertyName, "F", TypeClass.BOOL)]
        public bool? Full
        {
            get
            {
                return _full;
            }
            set
            {
                if (_full != value)
                {
                    _full = value;
                    RaisePropertyChanged(FullPropertyName, false);
                }
            }
        }

        public void ResetRuntimeValues(string param = null)
        {
            MonitorableValueHelper.ResetMonitorableValues(this, param);
        }

        public string GetRuntimeValue(string propertyName, out string functionBlockExtension)
        {
            return MonitorableValueHelper.GetMonitorableValue(this, propertyName, out functionBlockExtension);
        }


        /// <summary>
        /// Cleans this object, then each bit, iterating over a snapshot array of the collection.
        /// </summary>
        public override void SetDeepClean()
        {
            SetClean();
            foreach (var bit in _bits.ToArray())
            {
                bit.SetDeepClean();
            }
        }

        /// <summary>
        /// Short-circuits: if this object is dirty the bits are not examined; otherwise the drum is
        /// dirty when any bit is deep dirty.
        /// </summary>
        public override bool IsDeepDirty()
        {
            if (!Dirty)
            {
				return _bits.Any(a => a.IsDeepDirty());
			}
            return true;
        }

		/// <summary>
		/// Same rule as IsDeepDirty, using the local flags.
		/// </summary>
		public override bool IsLocalDeepDirty()
		{
			if (!LocalDirty)
			{
				return _bits.Any(a => a.IsLocalDeepDirty());
			}
			
			return true;
        }

		public override void SetLocalDeepClean()
		{
			SetLocalClean();
            foreach (var bit in Bits)
            {
                bit.SetLocalDeepClean();
            }
		}

        public override void Load(BaseEntity source)
        {
            SpecificLoad(source);
        }

        /// <summary>
        /// Bits is assigned by reference, so both drums then hold the same BitForDrum objects; a
        /// non-Drum source is ignored, including the base load.
        /// </summary>
        private void SpecificLoad(BaseEntity source)
        {
            Drum collection = source as Drum;
            if (collection != null)
            {
                base.Load(collection);

                Bits = collection.Bits;
                StepsNumber = collection.StepsNumber;
            }
        }

        public override void RestoreFromMetadatas(BasePlcObject metadatas)
        {
            SpecificLoad(metadatas);
        }


        /// <summary>
        /// Default only when there are 8 steps and every bit reports default; 5 steps gives false
        /// without checking bits.
        /// </summary>
        public override bool IsConfigurationByDefault()
        {
			if (_stepsNumber == MaxSteps)
			{
				return Bits.All(bitForDrum => bitForDrum.IsDefault());
			}
			
			return false;
        }

        /// <summary>
        /// Copies the identifying fields and deep copies of Bits and Usages; the runtime
        /// CurrentStep and Full are not carried over.
        /// </summary>
        public override object Clone()
        {
            var drum = new Drum
                         {
                             Address = Address,
                             Comment = Comment,
                             Symbol = Symbol,
                             Index = Index,
                             StepsNumber = StepsNumber,
                             Bits = Bits.DeepCopy()
                         };
            foreach (var item in Usages.DeepCopy())
            {
                drum.AddUsage(item);
            }

            // Marks the copy clean after the property assignments and usage additions above.
            drum.SetClean();
            return drum;
        }

        #region IOtherFunctionBlock

        public ProgramElementTypes FunctionBlockType => ProgramElementTypes.Drum;

        public IEnumerable<string> GetFunctionBlockInputs => 
            DrumInputs.Select(input => string.Format(CultureInfo.InvariantCulture, "{0}.{1}", Address, input).ToUpperInvariant())
                                 .ToList();

        public IEnumerable<string> GetFunctionBlockOutputs => 
            DrumOutputs.Select(output => string.Format(CultureInfo.InvariantCulture, "{0}.{1}", Address, output).ToUpperInvariant())
                                  .ToList();


        /// <summary>
        /// Yields "ADDRESS.S", upper-cased with the invariant culture.
        /// </summary>
        public IEnumerable<string> GetFunctionBlockExtensions => 
            DrumExtensionsWord.Concat(DrumExtensionsDoubleWord)
                                  .Select(parameter => string.Format(CultureInfo.InvariantCulture, "{0}.{1}", Address, parameter).ToUpperInvariant())
                                  .ToList();

        public IEnumerable<string> GetFunctionBlockReadableOutputs => GetFunctionBlockOutputs;

        public void LoadConfiguration(BasePlcObject functionBlock)
        {
            Drum drum = functionBlock as Drum;
            if (drum != null)
            {
                // Unlike SpecificLoad, the bits collection is copied from the source drum, not
                // shared.
                Bits = drum.Bits.DeepCopy();
                // Assigned after Bits; the setter notifies only when the count differs.
                StepsNumber = drum.StepsNumber;
            }
        }

        #endregion
    }
}
