/*
 * Holds a constant whose value is a signed 32-bit integer. Value raises a notification only when
 * it changes, and the object counts as default configuration while the value is 0.
 * RestoreFromMetadatas and Load both copy the base members and then the value from another
 * instance of the same type. Clone copies five members into a new instance and then calls SetClean
 * on it.
 */
using System;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;
using JaldeMex.Automation.SoMachineBasic.LanguageModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects
{
    [Serializable]
    public class ConstantDoubleWord : ConstantObject
    {
        private int _value;

        public int Value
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

        /// <summary>
        /// Only zero counts as default; a value of 5 or -1 makes this return false.
        /// </summary>
        public override bool IsConfigurationByDefault()
        {
            return Value == 0;
        }

        /// <summary>
        /// Routing through Load means metadata of any other type leaves this object unchanged.
        /// </summary>
        public override void RestoreFromMetadatas(BasePlcObject metadatas)
        {
            Load(metadatas);
        }

        public override void Load(BaseEntity source)
        {
            ConstantDoubleWord entity = source as ConstantDoubleWord;
            if (entity != null)
            {
                // The base members are loaded before Value, so a source of the right type updates
                // both.
                base.Load(entity);
                Value = entity.Value;
            }
        }

        public override object Clone()
        {
            // Only Address, Comment, Index, Symbol and Value are copied into the new instance, and
            // Value is read from the backing field.
            ConstantDoubleWord clone = new ConstantDoubleWord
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
    }
}
