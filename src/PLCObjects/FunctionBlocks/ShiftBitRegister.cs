/*
 * Models a 16-bit register block whose only runtime state is a nullable 16-bit word, with each bit
 * exposed through an indexer that reads and rewrites that word through its binary string form.
 * Writes through the indexer go through the Value setter, so a listener for property changes sees
 * every bit change as a change of the whole word, and LastWritenBit records which bit was touched
 * last. Static name lists become the block's input, output and per-bit extension addresses by
 * prefixing the instance Address and upper-casing the result. Loading and restoring accept only
 * another instance of the same type and defer to the base class.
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
    public class ShiftBitRegister : BasePlcObject, IMonitorableFunctionBlock, IAllocatedManually, IOtherFunctionBlock, ICopyableFunctionBlock
    {
        #region Static Content
        /// <summary>
        /// Pin names, turned into "ADDRESS.NAME" strings by GetFunctionBlockInputs.
        /// </summary>
        public static readonly List<string> ShiftBitRegisterInputs = new List<string>
        {
            "R",
            "CU",
            "CD"
        };

        public static readonly List<string> ShiftBitRegisterOutputs = new List<string>
        {
            // none for this function block
        };

        /// <summary>
        /// Holds the sixteen bit indices "0" to "15" as word extensions, one per bit of Value.
        /// </summary>
        public static readonly List<string> ShiftBitRegisterExtensionsWord = GetExtensions().ToList();

        public static readonly List<string> ShiftBitRegisterExtensionsDoubleWord = new List<string>
        {
        };

        #endregion
        #region Attributes

        public const string ValuePropertyName = "Value";

        #region Configuration

        /// <summary>
        /// One symbol slot per bit, matching the 16 positions of the indexer; Clone copies this
        /// array so a clone doesn't share it.
        /// </summary>
        private string[] _bitSymbols = new string[16] ;

        #endregion

        #region Runtime Values

        /// <summary>
        /// Backing field for Value; the indexer reads null as the word 0.
        /// </summary>
        [MonitorableField(MonitoredItem.Program, AccessRight.None, ValuePropertyName, "", TypeClass.WORD)]
        private ushort? _value;

        #endregion

        #endregion
        #region Contructors

        public ShiftBitRegister()
        {
        }

        private static IEnumerable<string> GetExtensions()
        {
            var result = new List<string>();
            for (var i = 0; i < 16; i++)
            {
                // The invariant culture keeps the text a plain decimal index, so 10 becomes "10".
                result.Add(String.Format(CultureInfo.InvariantCulture, "{0}", i).ToUpperInvariant());      
            }
            return result;
        }
        #endregion

        #region Public Properties
        public string[] BitSymbols
        {
            get { return _bitSymbols ; }
            set { _bitSymbols = value ; }
        }

        public int LastWritenBit { get; set; }

        [MonitorableValue(MonitoredItem.Program, AccessRight.None, ValuePropertyName, "", TypeClass.WORD)]
        public ushort? Value
        {
            get { return _value; }
            set
            {
                // Raises the change notification only on a real change, so rewriting a bit with
                // its current value sends no event.
                if (_value != value)
                {
                    _value = value;
                    RaisePropertyChanged(ValuePropertyName, false, true);
                }
            }
        }

        [MonitorableArray(
            MonitoredItem.Program,
            AccessRight.ReadWrite,
            16)]
        public bool? this[int bit]
        {
            get
            {
                // Indices 16 and above yield null instead of throwing.
                if (bit >= 16)
                    return null;

                // Convert.ToString(x, 2) drops leading zeros, so the string is padded to 16
                // characters and bit 0 is the rightmost one. Example: Value 5 gives
                // "0000000000000101"; bit 0 maps to position 15 ('1'), bit 1 to position 14 ('0').
                var convertedValue = _value != null ? Convert.ToString(_value.Value,2) : Convert.ToString(0,2);
                while (convertedValue.Length < 16)
                    convertedValue = "0" + convertedValue;
                if (convertedValue.Length > bit)
                {
                    var pos = 16 - (bit + 1);
                    var charBit = convertedValue[pos];
                    return charBit == '1';
                }
                return null;
            }
            set
            {
                // A null value or an index of 16 or more leaves the word unchanged.
                if (value.HasValue && bit < 16)
                {
                    var convertedValue = _value != null ? Convert.ToString(_value.Value, 2) : Convert.ToString(0, 2);
                    while (convertedValue.Length < 16)
                        convertedValue = "0" + convertedValue;
                    if (convertedValue.Length > bit)
                    {
                        var pos = 16 - (bit + 1);
                        // Swaps the single character at the bit's position, then parses the string
                        // back. Example: Value 5 with bit 1 set to true becomes
                        // "0000000000000111", which is 7.
                        convertedValue = convertedValue.Remove(pos, 1);
                        var newBitValue = value.Value ? "1" : "0";
                        convertedValue = convertedValue.Insert(pos, newBitValue);
                        LastWritenBit = bit;
                        // Assigning through Value rather than _value raises the change
                        // notification when the word changes.
                        Value = Convert.ToUInt16(convertedValue,2);
                    }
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
            // The deep dirty and clean methods delegate straight to this object's own flags.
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
            // A source of any other type is ignored without error; RestoreFromMetadatas takes this
            // same path.
            var bf = source as ShiftBitRegister;
            if (bf != null)
                base.Load(bf);
        }

        public override void RestoreFromMetadatas(BasePlcObject metadatas)
        {
            SpecificLoad(metadatas);
        }

        public override bool IsConfigurationByDefault()
        {
            // Always true, since the block has no configuration settings to compare.
            return true;
        }

        public override object Clone()
        {
            var result = this.Clone<ShiftBitRegister>();
            // Gives the copy its own symbols array, so editing one object's BitSymbols entries
            // doesn't change the other's.
            result.BitSymbols = BitSymbols.Clone() as string[];
            return result;
        }

        #endregion
        #region ICopyableFunctionBlock Implementation

        public ProgramElementTypes FunctionBlockType
        {
            get { return ProgramElementTypes.ShiftBitRegister; }
        }

        public IEnumerable<string> GetFunctionBlockInputs
        {
            // Each name becomes "ADDRESS.NAME" in upper case, and a new list is built on every
            // read.
            get { return ShiftBitRegisterInputs.Select(input => String.Format(CultureInfo.InvariantCulture, "{0}.{1}", Address, input).ToUpperInvariant()).ToList(); }
        }

        public IEnumerable<string> GetFunctionBlockOutputs
        {
            get { return ShiftBitRegisterOutputs.Select(output => String.Format(CultureInfo.InvariantCulture, "{0}.{1}", Address, output).ToUpperInvariant()).ToList(); }
        }

        public IEnumerable<string> GetFunctionBlockExtensions
        {
            get { return (ShiftBitRegisterExtensionsWord.Concat(ShiftBitRegisterExtensionsDoubleWord)).Select(parameter => String.Format(CultureInfo.InvariantCulture, "{0}.{1}", Address, parameter).ToUpperInvariant()).ToList(); }
        }

        public IEnumerable<string> GetFunctionBlockReadableOutputs
        {
            // The outputs (none for this block) followed by the sixteen per-bit addresses, so each
            // bit is listed as readable.
            get { return new List<string>(GetFunctionBlockOutputs).Concat((GetExtensions().Select(extension => String.Format(CultureInfo.InvariantCulture, "{0}.{1}", Address, extension).ToUpperInvariant()).ToList())); }
        }

        public void LoadConfiguration(BasePlcObject functionBlock)
        {
            //no parameter
        }

        #endregion
    }
}
