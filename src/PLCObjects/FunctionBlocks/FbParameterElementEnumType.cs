using System;
using System.Reflection;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    /// <summary>
    /// Class describing the FbParameterElementEnumType
    /// </summary>
    /// <typeparam name="T">generic type</typeparam>
    [Serializable]
    public class FbParameterElementEnumType<T> : FbParameterElementBase<T>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FbParameterElementEnumType{T}"/> class.
        /// </summary>
        public FbParameterElementEnumType()
        {
            // The parameterless constructor exists for serialization. It sets the flags directly,
            // because no attribute is available here.
            IsRange = false;
            IsEnumeration = true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FbParameterElementEnumType{T}"/> class.
        /// </summary>
        /// <param name="parameterId">The parameter id.</param>
        /// <param name="fbParameterAttribute">The FB parameter attribute.</param>
        /// <exception cref="System.ArgumentException">Thrown when throwing argument exceptions</exception>
        public FbParameterElementEnumType(string parameterId, FunctionBlockParameterAttribute<T> fbParameterAttribute)
            : base(parameterId, fbParameterAttribute)
        {
            // T must be an enum type. Otherwise construction fails at once, before any enum value
            // is ever tested.
            if (!typeof(T).IsEnum)
            {
                throw new ArgumentException(string.Format("The defined base type \"{0}\" is not an enumeration", typeof(T)));
            }

            IsEnumeration = true;
        }

        #region Overrides of FbParameterElementBase<T>

        /// <summary>
        /// Determines whether the specified intrinsic value is valid.
        /// </summary>
        /// <param name="value">The intrinsic value.</param>
        /// <param name="errorMessage">The errorMessage.</param>
        /// <returns>
        ///   <c>true</c> if [is valid value] [the specified intrinsic value]; otherwise, <c>false</c>.
        /// </returns>
        protected override bool IsIntrinsicValidValue(object value, out string errorMessage)
        {
            errorMessage = string.Empty;

            try
            {
                // Enum.IsDefined accepts either a name or an underlying value. A value that is
                // neither, such as a value of the wrong type, throws an exception instead of
                // returning false.
                if (!Enum.IsDefined(typeof(T), value))
                {
                    errorMessage = string.Format("\"{0}\" is not underlying value of {1}", value, typeof(T));
                }
            }
            catch (InvalidOperationException)
            {
                errorMessage = string.Format("\"{0}\" is not an integer", value);
            }
            catch (ArgumentException)
            {
                errorMessage = string.Format("\"{0}\" is not underlying value of {1}", value, typeof(T));
            }

            return (string.IsNullOrEmpty(errorMessage));
        }

        #endregion
    }
}
