/*
 * Holds a constant whose value is a signed 16-bit word. It follows the same change-guarded Value,
 * default-at-zero, Load and Clone pattern as the other constants. It also lists the addresses of
 * the word's sixteen bits, built from its own Address.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;
using JaldeMex.Automation.SoMachineBasic.LanguageModel;


namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects
{
    [Serializable]
    public class ConstantWord : ConstantObject, IWordBitExtraction
    {
        /// <summary>
        /// A short spans -32768 to 32767, so a word with its high bit set is stored as a negative
        /// number.
        /// </summary>
        private short _value;

        public short Value
        {
            get { return _value; }
            set
            {
                if (_value != value)
                {
                    _value = value;
                    RaisePropertyChanged("Value");
                }
            }
        }

        public override bool IsConfigurationByDefault()
        {
            return Value == 0;
        }

        public override void RestoreFromMetadatas(BasePlcObject metadatas)
        {
            Load(metadatas);
        }

        public override void Load(BaseEntity source)
        {
            ConstantWord entity = source as ConstantWord;
            if (entity != null)
            {
                base.Load(entity);
                Value = entity.Value;
            }
        }

        /// <summary>
        /// Address, Comment, Index, Symbol and Value are copied, and SetClean runs after the
        /// initializer so the copy is returned clean.
        /// </summary>
        public override object Clone()
        {
            ConstantWord clone = new ConstantWord
                                     {
                                         Address = Address,
                                         Comment = Comment,
                                         Index = Index,
                                         Symbol = Symbol,
                                         Value = _value
                                     };
            clone.SetClean();
            return clone;
        }

        /// <summary>
        /// Builds a new list on each read with exactly sixteen entries, bits 0 to 15 in order. For
        /// an Address of "k5" it yields "K5:X0" through "K5:X15", because the formatted text is
        /// upper-cased with invariant rules. A null Address formats as empty text, giving ":X0" and
        /// so on.
        /// </summary>
        public IEnumerable<string> GetWordBitExtractionAddress
        {
            get
            {
                List<string> bitAddresses = new List<string>();
                for (int i = 0; i < 16; ++i)
                {
                    bitAddresses.Add(String.Format(CultureInfo.InvariantCulture, "{0}:X{1}", Address, i).ToUpperInvariant());
                }
                return bitAddresses;
            }
        }
    }
}
