/*
 * Models a 256-step block that keeps one nullable flag per step plus the index of the current
 * step, with the indexer and CurrentStep kept in step with each other. Setting a step's flag to
 * true through the indexer clears the previous current step and makes the new one current, and
 * setting CurrentStep directly does the same from the other side. Only CurrentStep raises a change
 * notification, so indexer writes that don't change the current step are silent. Address lists,
 * loading, cloning and dirty tracking follow the same pattern as the other function blocks here,
 * with no configuration parameters.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.LanguageModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    [Serializable]
    public class StepCounter : BasePlcObject, IMonitorableFunctionBlock, IAllocatedManually, IOtherFunctionBlock, ICopyableFunctionBlock
    {
        #region Static Content
        public static readonly List<string> StepCounterInputs = new List<string>
        {
            "R",
            "CU",
            "CD"
        };

        public static readonly List<string> StepCounterOutputs = new List<string>
        {
            // none for this function block
        };

        /// <summary>
        /// Holds "0" to "255", one extension per step.
        /// </summary>
        public static readonly List<string> StepCounterExtensionsWord = GetExtensions().ToList();

        public static readonly List<string> StepCounterExtensionsDoubleWord = new List<string>
        {
        };

        #endregion
        #region Attributes

        private const string CurrentStepPropertyName = "CurrentStep";
        /// <summary>
        /// Per-step flags, which start as null; their length of 256 bounds every index check in the
        /// indexer and in CurrentStep.
        /// </summary>
        private readonly bool?[] _registersBits = new bool?[256];

        #region Configuration

        /// <summary>
        /// One symbol per step, the same length as the flag array; Clone gives the copy its own
        /// array.
        /// </summary>
        private string[] _stepSymbols = new string[256];
        #endregion

        #region Runtime Values
        /// <summary>
        /// Backing field for CurrentStep; it holds only null or an index from 0 to 255, since the
        /// setter stores nothing else.
        /// </summary>
        [MonitorableField(MonitoredItem.Program, AccessRight.None, CurrentStepPropertyName, "", TypeClass.DWORD)]
        private int? _currentStep;

        #endregion
        #endregion

        #region Contructors
        private static IEnumerable<string> GetExtensions()
        {
            var result = new List<string>();
            for (var i = 0; i < 256; i++)
            {
                result.Add(i.ToString(CultureInfo.InvariantCulture).ToUpperInvariant());
            }
            return result;
        }
        #endregion

        #region Public Properties
        public string[] StepSymbols
        {
            get { return _stepSymbols; }
            set { _stepSymbols = value; }
        }

        [MonitorableArray(
            MonitoredItem.Program,
            AccessRight.ReadWrite,
            256)]
        public bool? this[int step]
        {
            get
            {
                // Indices past 255 yield null.
                if (step >= _registersBits.Length)
                    return null;

                return _registersBits[step];
            }
            set
            {
                if (step < _registersBits.Length)
                {
                    // The raw value is stored first, so writing false or null to the current step
                    // clears its flag but leaves CurrentStep pointing at it.
                    _registersBits[step] = value;

                    if (value != null && value.Value)
                    {
                        // Clears the previous step before switching. Example: with CurrentStep 3,
                        // writing true to step 7 sets flag 7, clears flag 3 and makes 7 current
                        // through the setter below. Writing true to the step that is already
                        // current leaves CurrentStep alone and raises no event.
                        if (_currentStep != null && _currentStep.Value != step)
                        {
                            _registersBits[_currentStep.Value] = false;
                        }

                        CurrentStep = step;
                    }
                }
            }
        }


        [MonitorableValue(MonitoredItem.Program, AccessRight.None, CurrentStepPropertyName, "", TypeClass.DWORD)]
        public int? CurrentStep
        {
            get { return _currentStep; }
            set
            {
                if (_currentStep != value)
                {
                    // A value outside 0 to 255 is treated like null: CurrentStep becomes null
                    // while every flag, including the old current step's, keeps its value.
                    if (value != null && value >= 0 && value < _registersBits.Length)
                    {
                        // Clears the old step's flag before marking the new one.
                        if (_currentStep != null)
                            {
                                _registersBits[_currentStep.Value] = false;
                            }
                        _currentStep = value;
                        _registersBits[_currentStep.Value] = true;
                    }
                    else
                    {
                        _currentStep = null;
                    }
                    // Raised for valid and null results alike, so listeners also see the current
                    // step turning null.
                    RaisePropertyChanged(CurrentStepPropertyName, false, true);
                }
            }
        }


        #endregion
        #region Overriden Methods

        public void ResetRuntimeValues(string param = null)
        {
            this.ResetMonitorableValues(param);
        }

        public string GetRuntimeValue(string propertyName, out string functionBlockExtension)
        {
            return this.GetMonitorableValue(propertyName, out functionBlockExtension);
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
            SpecificLoad(source);
        }

        private void SpecificLoad(BaseEntity source)
        {
            // Any other source type is ignored; RestoreFromMetadatas goes through here too.
            var bf = source as StepCounter;
            if (bf != null)
                base.Load(bf);
        }

        public override void RestoreFromMetadatas(BasePlcObject metadatas)
        {
            SpecificLoad(metadatas);
        }

        public override bool IsConfigurationByDefault()
        {
            // Always true, because LoadConfiguration has nothing to copy.
            return true;
        }

        public override object Clone()
        {
            var result = this.Clone<StepCounter>();
            // Copies the symbols array so the clone and the original don't share it.
            result.StepSymbols = StepSymbols.Clone() as string[];
            return result;
        }

        #endregion
        #region ICopyableFunctionBlock Implementation

        public ProgramElementTypes FunctionBlockType
        {
            get { return ProgramElementTypes.Counter; }
        }

        public IEnumerable<string> GetFunctionBlockInputs
        {
            get { return (StepCounterInputs.Select(input => String.Format(CultureInfo.InvariantCulture, "{0}.{1}", Address, input).ToUpperInvariant())).ToList(); }
        }

        public IEnumerable<string> GetFunctionBlockOutputs
        {
            get { return (StepCounterOutputs.Select(output => String.Format(CultureInfo.InvariantCulture, "{0}.{1}", Address, output).ToUpperInvariant())).ToList(); }
        }

        public IEnumerable<string> GetFunctionBlockExtensions
        {
            get { return (StepCounterExtensionsWord.Concat(StepCounterExtensionsDoubleWord)).Select(parameter => String.Format(CultureInfo.InvariantCulture, "{0}.{1}", Address, parameter).ToUpperInvariant()).ToList(); }
        }

        public IEnumerable<string> GetFunctionBlockReadableOutputs
        {
            // The empty outputs followed by one address per step, "ADDRESS.0" to "ADDRESS.255".
            get { return new List<string>(GetFunctionBlockOutputs).Concat((GetExtensions().Select(extension => String.Format(CultureInfo.InvariantCulture, "{0}.{1}", Address, extension).ToUpperInvariant()).ToList())); }
        }

        public void LoadConfiguration(BasePlcObject functionBlock)
        {
            //no parameter
        }

        #endregion
    }
}
