using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    /// <summary>
    /// Fb parameter element simple valuetype class
    /// </summary>
    /// <typeparam name="T">generic type</typeparam>
    [Serializable]
    public class FbParameterElementSimpleType<T> : FbParameterElementBase<T>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FbParameterElementSimpleType{T}"/> class.
        /// </summary>
        public FbParameterElementSimpleType()
        {
            // The parameterless constructor exists for serialization and marks the parameter as
            // neither a range nor an enumeration.
            IsRange = false;
            IsEnumeration = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FbParameterElementSimpleType{T}"/> class.
        /// </summary>
        /// <param name="parameterId">The parameter id.</param>
        /// <param name="fbParameterAttribute">The FB parameter attribute.</param>
        public FbParameterElementSimpleType(string parameterId, FunctionBlockParameterAttribute<T> fbParameterAttribute)
            : base(parameterId, fbParameterAttribute)
        {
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
            // This type adds no check of its own. Any check on the value comes from the base class
            // or from the validation delegate.
            errorMessage = string.Empty;
            return true;
        }

        #endregion
    }
}
