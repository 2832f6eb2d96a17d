namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
	using System.Collections.Generic;

	using Validation;

	/// <summary>
	/// Parameter metadata: access rights, runtime value, range or enumeration limits, and
	/// validation.
	/// </summary>
	public interface IFunctionBlockParameterElement : IFunctionBlockElement
    {
        JaldeMex.Automation.SoMachineBasic.LanguageModel.TypeClass CompiledType { get; }

        /// <summary>
        /// Separate rights for offline and online use; each can combine Read and Write.
        /// </summary>
        AccessRight OfflineAccessRight { get; }

        AccessRight OnlineAccessRight { get; }

        bool IsRuntime { get; }

        object RuntimeValue { get; set; }

        object DefaultValue { get; }

        /// <summary>
        /// IsRange goes with MinValue and MaxValue, and IsEnumeration with the enumerated case.
        /// </summary>
        bool IsRange { get; }

        object MinValue { get; }

        object MaxValue { get; }

        bool IsEnumeration { get; }

        /// <summary>
        /// These name properties let callers bind to a parameter by its property name.
        /// </summary>
        string ValuePropertyName { get; }

        string RuntimeValuePropertyName { get; }

        string VisibleNamePropertyName { get; }

        /// <summary>
        /// Extra validation that depends on the owning block; IsValueValid can skip it when
        /// withoutContextualValidation is true.
        /// </summary>
        FbParameterContextualValidationDelegate ContextualValidation { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is read write only if a [motion task] use the function block into a non empty action.
        /// This is used for KP_TIMEOUT_TM3_XI.Timeout input
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is read write in PG otherwise, <c>false</c>.
        /// </value>
        bool IsRwInPgIfUsedInMotionTask { get; }

        /// <summary>
        /// Determines whether [is value valid] [the specified fb].
        /// </summary>
        /// <param name="fb">The fb.</param>
        /// <param name="value">The value.</param>
        /// <param name="errors">The errors.</param>
        /// <param name="withoutContextualValidation">if set to <c>true</c> [without contextual validation].</param>
        /// <returns>
        ///   <c>true</c> if [is value valid] [the specified fb]; otherwise, <c>false</c>.
        /// </returns>
        bool IsValueValid(IFunctionBlock fb, object value, out List<string> errors, bool withoutContextualValidation = false);
    }

    /// <summary>
    /// Generic type interface for <see cref="IFunctionBlockParameterElement"/>
    /// </summary>
    /// <typeparam name="T">type of the variable</typeparam>
    internal interface IFunctionBlockParameterElement<T>
        : IFunctionBlockParameterElement, IFunctionBlockElement
    {
        /// <summary>
        /// Typed versions that hide the object-typed limits and default value.
        /// </summary>
        T DefaultValue { get; }

        T MinValue { get; }

        T MaxValue { get; }

        /// <summary>
        /// Determines whether [is value valid] [the specified fb].
        /// </summary>
        /// <param name="fb">The fb.</param>
        /// <param name="value">The value.</param>
        /// <param name="errors">The errors.</param>
        /// <param name="withoutContextualValidation">if set to <c>true</c> [without contextual validation].</param>
        /// <returns>
        ///   <c>true</c> if [is value valid] [the specified fb]; otherwise, <c>false</c>.
        /// </returns>
        new bool IsValueValid(IFunctionBlock fb, T value, out List<string> errors, bool withoutContextualValidation = false);
    }
}
