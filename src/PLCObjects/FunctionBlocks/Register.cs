using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.LanguageModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    #region Register

    /// <summary>
    /// RGST object class representation
    /// </summary>
    [Serializable]
    public class Register : BasePlcObject, IMonitorableFunctionBlock, IAllocatedManually, IOtherFunctionBlock, ICopyableFunctionBlock
    {
        #region Inputs/Outputs

        /// <summary>
        /// The type of the register.
        /// </summary>
        private RegisterTypeEnum _type = RegisterTypeEnum.Fifo;

        /// <summary>
        /// Gets or sets the type of the register.
        /// </summary>
        /// <value>
        /// The type of the register.
        /// </value>
        [DefaultValue(RegisterTypeEnum.Fifo)]
        public RegisterTypeEnum Type
        {
            get
            {
                return this._type;
            }
            set
            {
                // Assigning the same type again raises no notification, so reloading an unchanged
                // configuration does not mark the block as modified.
                if (!Equals(this._type, value))
                {
                    this._type = value;
                    // Only a change of type is raised with the second flag set, unlike the
                    // monitored words and flags, which pass false; the register type is the one
                    // setting that LoadConfiguration copies and IsConfigurationByDefault checks.
                    this.RaisePropertyChanged("Type", true, true);
                }
            }
        }

        //FBD
        #region Input parameters

        /// <summary>
        /// Property name as string
        /// </summary>
        private const string InputPropertyName = "Input";

        /// <summary>
        /// Gets or sets the input.
        /// </summary>
        /// <value>
        /// The input.
        /// </value>
        [MonitorableField(MonitoredItem.Program, AccessRight.ReadWrite, InputPropertyName, "I", TypeClass.ANY_INT)] //Word
        private short? _input;

        /// <summary>
        /// Gets or sets the input.
        /// </summary>
        /// <value>
        /// The input.
        /// </value>
        [MonitorableValue(MonitoredItem.Program, AccessRight.ReadWrite, InputPropertyName, "I", TypeClass.ANY_INT)] //Word
        public short? Input
        {
            get
            {
                return this._input;
            }
            set
            {
                // Equals on nullable values treats two nulls as equal, so clearing a value that is
                // already null raises nothing.
                var modified = !Equals(this._input, value);
                if (modified)
                {
                    this._input = value;
                    // Runtime values pass false as the first flag, which keeps them apart from the
                    // configuration change raised by Type.
                    this.RaisePropertyChanged(Register.InputPropertyName, false, true);
                }
            }
        }

        #endregion

        #region Output parameters

        /// <summary>
        /// Property name as string
        /// </summary>
        private const string OutputPropertyName = "Output";

        /// <summary>
        /// The output
        /// </summary>
        [MonitorableField(MonitoredItem.Program, AccessRight.ReadWrite, OutputPropertyName, "O", TypeClass.ANY_INT)] //Word
        private short? _output;

        /// <summary>
        /// Gets or sets the output.
        /// </summary>
        /// <value>
        /// The output.
        /// </value>
        [MonitorableValue(MonitoredItem.Program, AccessRight.ReadWrite, OutputPropertyName, "O", TypeClass.ANY_INT)] //Word
        public short? Output
        {
            get
            {
                return this._output;
            }
            set
            {
                var modified = !Equals(this._output, value);
                if (modified)
                {
                    this._output = value;
                    this.RaisePropertyChanged(Register.OutputPropertyName, false, true);
                }
            }
        }

        #endregion

        #region Output parameters

        /// <summary>
        /// Property name as string
        /// </summary>
        private const string EmptyPropertyName = "Empty";

        /// <summary>
        /// The empty
        /// </summary>
        [MonitorableField(MonitoredItem.Watchlist, AccessRight.ReadWrite, EmptyPropertyName, "E", TypeClass.BOOL)] //Bool
        [MonitorableField(MonitoredItem.Program, AccessRight.Read, EmptyPropertyName, "E", TypeClass.BOOL)] //Bool
        private bool? _empty;

        /// <summary>
        /// Gets or sets the empty.
        /// </summary>
        /// <value>
        /// The empty.
        /// </value>
        [MonitorableValue(MonitoredItem.Watchlist, AccessRight.ReadWrite, EmptyPropertyName, "E", TypeClass.BOOL)] //Bool
        [MonitorableValue(MonitoredItem.Program, AccessRight.Read, EmptyPropertyName, "E", TypeClass.BOOL)]  //Bool
        public bool? Empty
        {
            get
            {
                return this._empty;
            }
            set
            {
                var modified = !Equals(this._empty, value);
                if (modified)
                {
                    this._empty = value;
                    this.RaisePropertyChanged(Register.EmptyPropertyName, false, true);
                }
            }
        }

        #endregion

        #region Output parameters

        /// <summary>
        /// Property name as string
        /// </summary>
        private const string FullPropertyName = "Full";

        /// <summary>
        /// The full
        /// </summary>
        [MonitorableField(MonitoredItem.Program, AccessRight.Read, FullPropertyName, "F", TypeClass.BOOL)] //Bool
        [MonitorableField(MonitoredItem.Watchlist, AccessRight.ReadWrite, FullPropertyName, "F", TypeClass.BOOL)] //Bool
        private bool? _full;

        /// <summary>
        /// Gets or sets the full.
        /// </summary>
        /// <value>
        /// The full.
        /// </value>
        [MonitorableValue(MonitoredItem.Program, AccessRight.Read, FullPropertyName, "F", TypeClass.BOOL)] //Bool
        [MonitorableValue(MonitoredItem.Watchlist, AccessRight.ReadWrite, FullPropertyName, "F", TypeClass.BOOL)] //Bool
        public bool? Full
        {
            get
            {
                return this._full;
            }
            set
            {
                var modified = !Equals(this._full, value);
                if (modified)
                {
                    this._full = value;
                    this.RaisePropertyChanged(Register.FullPropertyName, false, true);
                }
            }
        }
        #endregion

        #region SPE

        /// Set to null values for specific object (apply to all instances)
        public void ResetRuntimeValues(string param = null)
        {
            // A null param is passed through unchanged to the helper, which decides how much to
            // reset.
            MonitorableValueHelper.ResetMonitorableValues(this, param);
        }

        /// Gets the specified object (apply to all instances) runtime value as string
        public string GetRuntimeValue(string propertyName, out string functionBlockExtension)
        {
            // The extension of the matching property is returned through the out parameter.
            return MonitorableValueHelper.GetMonitorableValue(this, propertyName, out functionBlockExtension);
        }
        #endregion
        #endregion

        #region Dirty&Clean

        /// <summary>
        /// Sets the clean.
        /// </summary>
        public override void SetDeepClean()
        {
            // A register owns no child entities, so clearing this instance's own state clears
            // everything.
            this.SetClean();
        }

        /// <summary>
        /// Determines whether instance is deep dirty.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if instance is deep dirty; otherwise, <c>false</c>.
        /// </returns>
        public override bool IsDeepDirty()
        {
            // With no children, the deep dirty state is simply this instance's own dirty flag.
            return this.Dirty;
        }
        /// <summary>
        /// Determines whether instance is local deep dirty.
        /// </summary>
        /// <returns></returns>
        public override bool IsLocalDeepDirty()
        {
            // The local deep dirty state likewise reduces to this instance's own local flag.
            return this.LocalDirty;
        }
        /// <summary>
        /// Sets the local clean.
        /// </summary>
        public override void SetLocalDeepClean()
        {
            // With no children, a local deep clean only clears this instance's own local state.
            this.SetLocalClean();
        }
        #endregion

        #region Loading

        /// <summary>
        /// Loads the specified source instance (for copy purpose)
        /// </summary>
        /// <param name="source">Source instance.</param>
        public override void Load(BaseEntity source)
        {
            this.SpecificLoad(source);
        }

        /// <summary>
        /// Specifics the type of the load based on.
        /// </summary>
        /// <param name="source">The source.</param>
        private void SpecificLoad(BaseEntity source)
        {
            // A source that is not a Register is ignored silently, leaving this instance unchanged
            // rather than throwing.
            var register = source as Register;
            if (register != null)
            {
                // Base state is loaded before the register-specific configuration, so the type
                // copied afterwards is the last value applied.
                base.Load(register);
                this.LoadConfiguration(register);
            }
        }

        /// <summary>
        /// Restores the parameter values (inputs, outputs and reset values) from the given metadatas
        /// </summary>
        /// <param name="metadatas">The metadatas.</param>
        public override void RestoreFromMetadatas(BasePlcObject metadatas)
        {
            // Restoring saved settings takes the same path as copying, so only what base.Load and
            // LoadConfiguration copy is restored.
            this.SpecificLoad(metadatas);
        }


        #endregion

        #region CloneableFunctionBlock

        /// <summary>
        /// Determines whether this instance is configuration by default.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance is configuration by default; otherwise, <c>false</c>.
        /// </returns>
        public override bool IsConfigurationByDefault()
        {
            // Only the register type counts toward the default configuration; the input and output
            // words and the empty and full flags are runtime values and are ignored here.
            return this._type == RegisterTypeEnum.Fifo;
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // The clone is made by reflection, so newly added fields are copied without changing
            // this method.
            return ReflectionHelper.Clone(this);
        }
        #endregion

        #region IFunctionBlock

        /// <summary>
        /// Gets the type of the function block.
        /// </summary>
        /// <value>
        /// The type of the function block.
        /// </value>
        public ProgramElementTypes FunctionBlockType { get { return ProgramElementTypes.Register; } }

        /// <summary>
        /// Gets the function block inputs.
        /// </summary>
        /// <value>
        /// The function block inputs.
        /// </value>
        public IEnumerable<string> GetFunctionBlockInputs
        {
            get
            {
                // The register's input list names "R", "I" and "O", while its output list names
                // "E" and "F"; each entry becomes an upper-cased "address.name" string formatted
                // with the invariant culture, so the result does not depend on the current
                // culture.
                return RegisterInputs.Select(input => string.Format(CultureInfo.InvariantCulture, "{0}.{1}", this.Address, input).ToUpperInvariant()).ToList();
            }
        }

        /// <summary>
        /// Gets the function block outputs.
        /// </summary>
        /// <value>
        /// The function block outputs.
        /// </value>
        public IEnumerable<string> GetFunctionBlockOutputs
        {
            get
            {
                return RegisterOutputs.Select(output => string.Format(CultureInfo.InvariantCulture, "{0}.{1}", this.Address, output).ToUpperInvariant()).ToList();
            }
        }

        /// <summary>
        /// Gets the function block extensions.
        /// </summary>
        /// <value>
        /// The function block extensions.
        /// </value>
        public IEnumerable<string> GetFunctionBlockExtensions
        {
            get
            {
                // Both extension lists start empty and nothing here adds to them, so this returns
                // an empty list unless another part of the program fills the shared static lists.
                return RegisterExtensionsWord.Concat(RegisterExtensionsDoubleWord).Select(parameter => string.Format(CultureInfo.InvariantCulture, "{0}.{1}", this.Address, parameter).ToUpperInvariant()).ToList();
            }
        }

        /// <summary>
        /// Gets the readable output only.
        /// </summary>
        /// <value>
        /// The readable output only.
        /// </value>
        public IEnumerable<string> GetFunctionBlockReadableOutputs
        {
            get
            {
                // Every output here is readable, so the readable outputs are the full output list
                // and not a subset of it.
                return this.GetFunctionBlockOutputs;
            }
        }

        /// <summary>
        /// Input watch list
        /// </summary>
        public static readonly List<string> RegisterInputs = new List<string> { "R", "I", "O" };

        /// <summary>
        /// Output watch list
        /// </summary>
        public static readonly List<string> RegisterOutputs = new List<string> { "E", "F" };

        /// <summary>
        /// Specific extension name (for word)
        /// </summary>
        public static readonly List<string> RegisterExtensionsWord = new List<string>();

        /// <summary>
        /// Specific extension name (for double word)
        /// </summary>
        public static readonly List<string> RegisterExtensionsDoubleWord = new List<string>();

        #endregion

        #region Configuration

        //FBD
        /// <summary>
        /// Load specific configuration for this kind of function block
        /// </summary>
        /// <param name="functionBlock">Function block</param>
        public void LoadConfiguration(BasePlcObject functionBlock)
        {
            var register = functionBlock as Register;
            if (register != null)
            {
                // Assigning through the property rather than the field raises a notification when
                // the copied type differs from the current one.
                Type = register.Type;
            }
        }

        #endregion
    }
    #endregion
}
