using System;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Validation;
using JaldeMex.Automation.SoMachineBasic.LanguageModel;
using TypeClass = JaldeMex.Automation.SoMachineBasic.LanguageModel.TypeClass;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    /// <summary>
    /// FB Parameter attribute without generic type
    /// </summary>
    [Serializable]
    public class FunctionBlockParameterAttribute
    {
        /// <summary>
        /// Initializes a new instance of the FunctionBlockParameterAttribute class.
        /// </summary>
        /// <param name="parameterType">Type of the parameter.</param>
        /// <param name="compiledType">Type of the parameter to compile (supported elementary datatypes)</param>
        /// <param name="forcedFieldName">Name of the forced field.</param>
        /// <param name="forcedPropertyName">Name of the forced property.</param>
        /// <param name="forcedRuntimePropertyName">Name of the forced runtime property.</param>
        /// <param name="offlineAccessRight">The offline access right.</param>
        /// <param name="onlineAccessRight">The online access right.</param>
        /// <param name="isRuntime">if set to <c>true</c> its a runtime value.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <param name="minValue">The minimum value.</param>
        /// <param name="maxValue">The maximum value.</param>
        /// <param name="isRwInPgIfUsedInMotionTask">if set to <c>true</c> [is rw in pg if used in motion task].</param>
        /// <param name="contextualValidationDelegate">The contextual validation delegate.</param>
        public FunctionBlockParameterAttribute(FbParameterElementType parameterType,
								           TypeClass compiledType, 
                                             string forcedFieldName = "", 
                                             string forcedPropertyName = "", 
                                             string forcedRuntimePropertyName = "",
                                             AccessRight offlineAccessRight = AccessRight.ReadWrite,
                                             AccessRight onlineAccessRight = AccessRight.ReadWrite, 
                                             bool isRuntime = false,
                                             object defaultValue = null,
                                             object minValue = null,
                                             object maxValue = null,
                                             bool isRwInPgIfUsedInMotionTask = false,
                                             FbParameterContextualValidationDelegate contextualValidationDelegate = null)
        {
            // Values are only stored. Nothing here checks that min is at most max, that the
            // default lies in range, or that these values match the parameter type.
            this.ParameterType = parameterType;
            this.CompiledType = compiledType;
            this.OfflineAccessRight = offlineAccessRight;
            this.OnlineAccessRight = onlineAccessRight;
            // An empty string, which is the default, or null leaves the visible name as the
            // parameter id in FbParameterElementBase.
            this.ForcedFieldName = forcedFieldName;
            this.IsRuntimeParameter = isRuntime;
            // The forced property name and the forced runtime property name are stored for readers
            // of the attribute. The FbParameterElementBase constructor copies neither of them.
            this.ForcedPropertyName = forcedPropertyName;
            this.ForcedRuntimePropertyName = forcedRuntimePropertyName;
            // Default, min and max are kept as object. The generic subclass passes its typed
            // values through here boxed, so an omitted int default arrives as a boxed 0, not null.
            this.DefaultValue = defaultValue;
            this.MinValue = minValue;
            this.MaxValue = maxValue;
            // FbParameterElementBase copies this flag so it can decide, per its own summary,
            // whether the parameter stays editable when the block is used in a motion task.
            this.IsRwInPgIfUsedInMotionTask = isRwInPgIfUsedInMotionTask;
            // A null delegate means parameters built from this attribute run only their intrinsic
            // validation.
            this.ContextualValidationDelegate = contextualValidationDelegate;
        }

        /// <summary>
        /// Gets a value indicating the type of parameter
        /// </summary>
        internal FbParameterElementType ParameterType { get; private set; }

        /// <summary>
        /// Gets a value indicating the type to compile (if supported)
        /// </summary>
        public TypeClass CompiledType { get; private set; }

        /// <summary>
        /// Gets offline access right
        /// </summary>
        public AccessRight OfflineAccessRight { get; private set; }

        /// <summary>
        /// Gets online access right
        /// </summary>
        public AccessRight OnlineAccessRight { get; private set; }

        /// <summary>
        /// Gets the name of the forced field.
        /// </summary>
        public string ForcedFieldName { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this instance is a runtime parameter.
        /// </summary>
        public bool IsRuntimeParameter { get; private set; }

        /// <summary>
        /// Gets the name of the forced property.
        /// </summary>
        public string ForcedPropertyName { get; private set; }

        /// <summary>
        /// Gets the name of the forced property for (runtime value).
        /// </summary>
        public string ForcedRuntimePropertyName { get; private set; }

        /// <summary>
        /// Gets the default value.
        /// </summary>
        public object DefaultValue { get; protected set; }

        /// <summary>
        /// Gets the minimum value (eventually not setted if not in range context)
        /// </summary>
        public object MinValue { get; protected set; }

        /// <summary>
        /// Gets the maximum value (eventually not setted if not in range context)
        /// </summary>
        public object MaxValue { get; protected set; }

        /// <summary>
        /// Gets the contextual validation delegate.
        /// </summary>
        public FbParameterContextualValidationDelegate ContextualValidationDelegate { get; protected set; }

        /// <summary>
        /// Gets a value indicating whether this parameter is RW in programming mode if this FB is used in motion task; otherwise, it's not editable.
        /// </summary>
        public bool IsRwInPgIfUsedInMotionTask { get; protected set; }
    }

    /// <summary>
    /// FB Parameter attribute with generic type T
    /// </summary>
    /// <typeparam name="T">data type of the parameter</typeparam>
    [Serializable]
    public class FunctionBlockParameterAttribute<T> : FunctionBlockParameterAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FunctionBlockParameterAttribute&lt;T&gt;" /> class.
        /// </summary>
        /// <param name="parameterType">Type of the parameter.</param>
        /// <param name="compiledType">The type to compile.</param>
        /// <param name="forcedFieldName">Name of the forced field.</param>
        /// <param name="forcedPropertyName">Name of the forced property.</param>
        /// <param name="forcedRuntimePropertyName">Name of the forced runtime property.</param>
        /// <param name="offlineAccessRight">The offline access right.</param>
        /// <param name="onlineAccessRight">The online access right.</param>
        /// <param name="isRuntime">if set to <c>true</c> its a runtime value.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <param name="minValue">The minimum value.</param>
        /// <param name="maxValue">The maximum value.</param>
        /// <param name="isRwInPgIfUsedInMotionTask">if set to <c>true</c> [is rw in pg if used in motion task].</param>
        /// <param name="contextualValidationDelegate">The contextual validation delegate.</param>
        public FunctionBlockParameterAttribute(FbParameterElementType parameterType,
									       TypeClass compiledType,
                                             string forcedFieldName = "", 
                                             string forcedPropertyName = "", 
                                             string forcedRuntimePropertyName = "",
                                             AccessRight offlineAccessRight = AccessRight.ReadWrite,
                                             AccessRight onlineAccessRight = AccessRight.ReadWrite, 
                                             bool isRuntime = false,
                                             T defaultValue = default(T),
                                             T minValue = default(T),
                                             T maxValue = default(T),
                                             bool isRwInPgIfUsedInMotionTask = false,
                                             FbParameterContextualValidationDelegate contextualValidationDelegate = null)
            : base(parameterType, compiledType, forcedFieldName, forcedPropertyName, forcedRuntimePropertyName, offlineAccessRight, onlineAccessRight, isRuntime, defaultValue, minValue, maxValue, isRwInPgIfUsedInMotionTask, contextualValidationDelegate)
        {
        }


        /// <summary>
        /// Gets the default value.
        /// </summary>
        public new T DefaultValue
        {
            get
            {
                // Values from the generic constructor are always boxed T, so this cast succeeds
                // for them. For a reference-type T, a null default reads back as null.
                return (T)(base.DefaultValue);
            }
            protected set
            {
                // Typed and untyped views share one storage slot, so reading through either type
                // gives the same value.
                base.DefaultValue = value;
            }
        }

        /// <summary>
        /// Gets the minimum value. (eventually not setted if not in range context)
        /// </summary>
        public new T MinValue 
        {
            get
            {
                // An omitted MinValue reads back as default(T), for example 0 for int, and cannot
                // be told apart from an explicit 0.
                return (T)(base.MinValue);
            }
            protected set
            {
                // Writes go to the base slot, so the untyped MinValue that FbParameterElementBase
                // sees stays in step with this typed one.
                base.MinValue = value;
            }
        }


        /// <summary>
        /// Gets the maximum value. (eventually not setted if not in range context)
        /// </summary>
        public new T MaxValue
        {
            get
            {
                // An omitted MaxValue reads back as default(T), so for int an unset maximum looks
                // like a maximum of 0.
                return (T)(base.MaxValue);
            }
            protected set
            {
                // Writes go to the base slot, keeping the untyped MaxValue in step with this typed
                // one.
                base.MaxValue = value;
            }
        }
    }
}
