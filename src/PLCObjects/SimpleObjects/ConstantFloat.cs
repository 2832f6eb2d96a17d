/*
 * Holds a constant whose value is a single-precision float, following the same load, clone and
 * default rules as the other constants. A value counts as default when it equals 0. Because float
 * comparison follows IEEE rules, 0 and -0 are both default, and NaN never equals itself.
 */
using System;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;
using JaldeMex.Automation.SoMachineBasic.LanguageModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects
{
    [Serializable]
    public class ConstantFloat : ConstantObject
    {
        private float _value;

        public float Value
        {
            get { return _value; }
            set
            {
                // NaN compares unequal to NaN, so assigning NaN while the value is already NaN
                // still stores it and raises a notification.
                if (_value != value)
                {
                    _value = value;
                    RaisePropertyChanged("Value");
                }
            }
        }

        public override bool IsConfigurationByDefault()
        {
            // Negative zero compares equal to 0, so -0.0f also counts as default here.
            return Value == 0;
        }

        public override void RestoreFromMetadatas(BasePlcObject metadatas)
        {
            Load(metadatas);
        }

        public override void Load(BaseEntity source)
        {
            ConstantFloat entity = source as ConstantFloat;
            if (entity != null)
            {
                base.Load(entity);
                Value = entity.Value;
            }
        }

        public override object Clone()
        {
            // The copy takes Address, Comment, Index, Symbol and the raw field value, and SetClean
            // is called on it before it is returned.
            ConstantFloat clone = new ConstantFloat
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
