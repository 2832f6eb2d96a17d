using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    /// <summary>
    /// Class describing the FunctionBlockParameterElementFactory
    /// </summary>
    [Serializable]
    public class FunctionBlockParameterElementFactory
    {
        /// <summary>
        /// Creates the specified parameter id.
        /// </summary>
        /// <typeparam name="T">generic type to use</typeparam>
        /// <param name="parameterId">The parameter id.</param>
        /// <param name="fbParameterAttribute">The fb parameter attribute.</param>
        /// <returns>  returning type is FbParameterElementBase type</returns>
        /// <exception cref="System.ArgumentNullException">Thrown when throwing argumentNullexception</exception>
        /// <exception cref="System.NotSupportedException">Thrown when an exception is thrown</exception>
        public FbParameterElementBase<T> Create<T>(string parameterId, FunctionBlockParameterAttribute<T> fbParameterAttribute)
        {
            // The attribute is checked first, since the switch below reads its ParameterType.
            if (fbParameterAttribute == null)
            {
                throw new ArgumentNullException("fbParameterAttribute");
            }

            // The ParameterType in the attribute alone decides which concrete element is built.
            // Enumeration additionally requires T to be an enum, or the constructor throws.
            switch (fbParameterAttribute.ParameterType)
            {
                case FbParameterElementType.None:
                    return new FbParameterElementSimpleType<T>(parameterId, fbParameterAttribute);

                case FbParameterElementType.Range:
                    return new FbParameterElementRangeType<T>(parameterId, fbParameterAttribute);

                case FbParameterElementType.Enumeration:
                    return new FbParameterElementEnumType<T>(parameterId, fbParameterAttribute);
            }

            // A ParameterType value outside the three handled cases ends up here, after the switch
            // has fallen through.
            throw new NotSupportedException(string.Format("Cannot create parameter of type {0}", fbParameterAttribute.ParameterType));
        }
    }
}
