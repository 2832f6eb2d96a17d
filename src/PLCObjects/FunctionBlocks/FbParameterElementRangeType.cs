/*
 * Holds a function block parameter whose value must lie between a minimum and a maximum. The
 * attribute-based constructor accepts only value types for T, marks the element as a range and
 * copies MinValue and MaxValue from the attribute. The parameterless constructor only sets the
 * range and enumeration flags. IsIntrinsicValidValue compares a candidate against those bounds as
 * 64-bit integers and returns its result through an error message.
 */
using System;
using System.Xml.Serialization;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    [Serializable]
    public class FbParameterElementRangeType<T> : FbParameterElementBase<T>
    {
        public FbParameterElementRangeType()
        {
            IsRange = true;
            IsEnumeration = false;
        }

        public FbParameterElementRangeType(string parameterId, FunctionBlockParameterAttribute<T> fbParameterAttribute)
            : base(parameterId, fbParameterAttribute)
        {
            // Reference types are rejected here, after the base constructor has already run with
            // the same arguments.
            if (!typeof(T).IsValueType)
            {
                throw new ArgumentException(string.Format("The defined base type \"{0}\" is not a value type", typeof(T)));
            }

            IsRange = true;
            MinValue = fbParameterAttribute.MinValue;
            MaxValue = fbParameterAttribute.MaxValue;
        }

        protected override bool IsIntrinsicValidValue(object value, out string errorMessage)
        {
            errorMessage = string.Empty;

            try
            {
                // The value and both bounds all go through Convert.ToInt64. With bounds 1 and
                // 100000, a value of 0 gets the lower-bound message and 200000 gets the
                // upper-bound one.
                if (Convert.ToInt64(value) < Convert.ToInt64(MinValue))
                {
                    errorMessage = string.Format(LocalizationResources.NotGreaterOrEqualParameterValueError, VisibleName, MinValue, null);
                }
                else if (Convert.ToInt64(value) > Convert.ToInt64(MaxValue))
                {
                    errorMessage = string.Format(LocalizationResources.NotLessOrEqualParameterValueError, VisibleName, MaxValue, null);
                }
            }
            catch (InvalidCastException)
            {
                errorMessage = string.Format("\"{0}\" cannot be casted in {1}", value, typeof(T));
            }

            // An empty message means the value passed both bound checks.
            return string.IsNullOrEmpty(errorMessage);
        }
    }
}
