using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Validation;
using JaldeMex.Automation.SoMachineBasic.LanguageModel;
using TypeClass = JaldeMex.Automation.SoMachineBasic.LanguageModel.TypeClass;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    /// <summary>
    /// XmlInclude registers the derived parameter element kinds with XmlSerializer, so it can
    /// handle them when they are reached through this base type. XmlSerializer takes only
    /// closed generic types, so each kind is listed with every value type the blocks use.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(FbParameterElementSimpleType<int>))]
    [XmlInclude(typeof(FbParameterElementSimpleType<short>))]
    [XmlInclude(typeof(FbParameterElementRangeType<int>))]
    [XmlInclude(typeof(FbParameterElementEnumType<Pto.PtoAxis>))]
    [XmlInclude(typeof(FbParameterElementEnumType<Pto.ErrorId>))]
    [XmlInclude(typeof(FbParameterElementEnumType<Pto.AxisState>))]
    [XmlInclude(typeof(FbParameterElementEnumType<Pto.BufferMode>))]
    [XmlInclude(typeof(FbParameterElementEnumType<Pto.Direction>))]
    [XmlInclude(typeof(FbParameterElementEnumType<Pto.HomeMode>))]
    [XmlInclude(typeof(FbParameterElementEnumType<Pto.PtoMotionTaskTable>))]
    [XmlInclude(typeof(FbParameterElementEnumType<Pto.PtoParameter>))]
    [XmlInclude(typeof(FbParameterElementEnumType<Drive.DriveAxis>))]
    [XmlInclude(typeof(FbParameterElementEnumType<Drive.DriveErrorId>))]
    [XmlInclude(typeof(FbParameterElementEnumType<Drive.DriveAxisErrorId>))]
    [XmlInclude(typeof(FbParameterElementEnumType<DataLogging.DataLoggingErrorId>))]
    [XmlInclude(typeof(FbParameterElementEnumType<Enums.FBComLinkParameterEnums>))]
    [XmlInclude(typeof(FbParameterElementEnumType<Enums.FBComObjTypeParameterEnums>))]
    [XmlInclude(typeof(FbParameterElementEnumType<Enums.RtcErrorId>))]
    public abstract class FbParameterElementBase : FbElementBase, IFunctionBlockParameterElement
    {
        #region Members
        private string visibleName;
        private object value;
        private object runtimeValue;
        #endregion Members

        /// <summary>
        /// Initializes a new instance of the FbParameterElementBase class.
        /// Special constructor for serialization. SHOULD NOT BE USED OTHERWISE!
        /// </summary>
        protected FbParameterElementBase()
        {
            // This constructor skips the base constructor that takes the kind, so it sets KindOf
            // itself.
            this.KindOf = KindOfFunctionBlockElement.Parameter;
        }

        /// <summary>
        /// Initializes a new instance of the FbParameterElementBase class.
        /// </summary>
        /// <param name="parameterId">The associated parameter id</param>
        protected FbParameterElementBase(string parameterId) : base(KindOfFunctionBlockElement.Parameter, parameterId)
        {
        }

        /// <summary>
        /// Initializes a new instance of the FbParameterElementBase class.
        /// </summary>
        /// <param name="parameterId">The associated parameter id</param>
        /// <param name="fbParameterAttribute"> The parameter attribute (properties)</param>
        protected FbParameterElementBase(string parameterId, FunctionBlockParameterAttribute fbParameterAttribute) : this(parameterId)
        {
            // A null or empty ForcedFieldName makes the parameter id the visible name.
            this.VisibleName = !string.IsNullOrEmpty(fbParameterAttribute.ForcedFieldName) ? fbParameterAttribute.ForcedFieldName : parameterId;
            this.OfflineAccessRight = fbParameterAttribute.OfflineAccessRight;
            this.OnlineAccessRight = fbParameterAttribute.OnlineAccessRight;
            this.IsRuntime = fbParameterAttribute.IsRuntimeParameter;
            this.CompiledType = fbParameterAttribute.CompiledType;
            // The delegate comes from the attribute. When it is null, IsValueValid runs only the
            // intrinsic check.
            this.ContextualValidation = fbParameterAttribute.ContextualValidationDelegate;
            this.IsRwInPgIfUsedInMotionTask = fbParameterAttribute.IsRwInPgIfUsedInMotionTask;
        }

        /// <summary>
        /// Used when serializing the whole FB
        /// </summary>
        internal void RemoveAllEventHandlers()
        {
            // With no subscribers the event is null, and calling GetInvocationList on it would
            // throw.
            if (this.PropertyChanged == null)
            {
                return;
            }
            // GetInvocationList returns a snapshot array, so removing handlers during the loop
            // does not disturb the iteration.
            var eventHandlerCollection = this.PropertyChanged.GetInvocationList().Where(item => item is PropertyChangedEventHandler);
            foreach (PropertyChangedEventHandler eachEventHandler in eventHandlerCollection)
            {
                this.PropertyChanged -= eachEventHandler;
            }
        }

        /// <summary>
        /// Notify subscribers that the <paramref name="propertyName"/> has changed
        /// </summary>
        /// <param name="propertyName">Name of the property</param>
        public void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #region FbElementBase implementation

        [XmlIgnore]
        public override object Value 
        {
            get
            {
                return this.value;
            }

            set
            {
                // A change is notified only when Object.Equals reports a difference. Boxed values
                // compare by value, so setting 5 over 5 raises nothing, and setting null over null
                // raises nothing.
                if ((this.value == null && value != null) || !Object.Equals(this.value, value))
                {
                    this.value = value;
                    // The event carries the bare Id (ValuePropertyName), not "Value". Bindings and
                    // the indexer below rely on this name.
                    this.OnPropertyChanged(this.ValuePropertyName);
                }
            }
        }

        /// <summary>
        /// Gets the name of the visible.
        /// </summary>
        public override string VisibleName
        {
            get { return this.visibleName; }

            set
            {
                // Unlike Value, this setter raises the notification on every assignment, even when
                // the name is unchanged.
                this.visibleName = value;
                this.OnPropertyChanged(this.VisibleNamePropertyName);
            }
        }

        #endregion FbElementBase implementation

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        public TypeClass CompiledType { get; set; }

        /// <summary>
        /// Gets or sets the runtime value.
        /// </summary>
        public virtual object RuntimeValue
        {
            get
            {
                return this.runtimeValue;
            }

            set
            {
                // This setter notifies on every assignment. SetRuntimeValue below writes the field
                // without any notification.
                this.runtimeValue = value;
                this.OnPropertyChanged(this.RuntimeValuePropertyName);
            }
        }

        /// <summary>
        /// Gets the offline access right.
        /// </summary>
        public AccessRight OfflineAccessRight { get; set; }

        /// <summary>
        /// Gets the online access right.
        /// </summary>
        public AccessRight OnlineAccessRight { get; set; }

        /// <summary>
        /// Gets a value indicating whether this FB Parameter is runtime.
        /// </summary>
        public bool IsRuntime { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is range.
        /// </summary>
        [XmlIgnore]
        public bool IsRange { get; protected set; }

        /// <summary>
        /// Gets or sets the default value.
        /// </summary>
        [XmlIgnore]
        public object DefaultValue { get; set; }

        /// <summary>
        /// Gets or sets the minimum value (eventually not setted if not in range context)
        /// </summary>
        [XmlIgnore]
        public object MinValue { get; set; }

            /// <summary>
        /// Gets or sets the maximum value (eventually not setted if not in range context)
        /// </summary>
        [XmlIgnore]
        public object MaxValue { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is enumeration.
        /// </summary>
        [XmlIgnore]
        public bool IsEnumeration { get; protected set; }

        /// <summary>
        /// Gets the name of the value property.
        /// </summary>
        public string ValuePropertyName
        {
            // For Id "Axis", the three property names are "Axis", "Axis.RuntimeValue" and
            // "Axis.VisibleName".
            get { return this.Id; }
        }

        /// <summary>
        /// Gets the name of the runtime value property.
        /// </summary>
        public string RuntimeValuePropertyName
        {
            get { return string.Format("{0}.RuntimeValue", this.Id); }
        }

        /// <summary>
        /// Gets the name of the visible name property.
        /// </summary>
        public string VisibleNamePropertyName
        {
            get { return string.Format("{0}.VisibleName", this.Id); }
        }

        /// <summary>
        /// Get the delegate for contextual valiation
        /// </summary>
        [XmlIgnore]
        public FbParameterContextualValidationDelegate ContextualValidation { get; set; }

        /// <summary>
        /// Determines whether this parameter is RW in programming mode if this FB is used in motion task; otherwise, it's not editable.
        /// </summary>
        public bool IsRwInPgIfUsedInMotionTask { get; set; }

        /// <summary>
        /// Checks if the passed <paramref name="value"/> is valid for this parameter in the context of the
        /// specified FB <paramref name="fb"/>.
        /// If not valid, the errors are added in <paramref name="errors"/>
        /// </summary>
        /// <param name="fb">The parent function block for this parameter</param>
        /// <param name="value">The value to check</param>
        /// <param name="errors">List of errors</param>
        /// <param name="withoutContextualValidation">if set to <c>true</c> returns if validation is only "indistinct", ignore specific validation for FB</param>
        /// <returns>
        /// True is the passed <paramref name="value"/> is valid
        /// </returns>
        public bool IsValueValid(IFunctionBlock fb, object value, out List<string> errors, bool withoutContextualValidation = false)
        {
            // errors is assigned before the try, so it is never null on return, even when the
            // delegate throws before writing it.
            errors = new List<string>();
            try
            {
                // The contextual check runs first. If it fails, the intrinsic check is skipped and
                // errors holds only the contextual messages. If it passes, the list it returned is
                // kept and any intrinsic message is appended to it.
                if (!withoutContextualValidation && ContextualValidation != null)
                {
                    // First, for the FB
                    if (!ContextualValidation(fb, this, value, out errors))
                    {
                        return false;
                    }
                }
                // Second, indistinct (for all FB)
                string errorMessage;
                // The subclass decides intrinsic validity, independent of the owning block.
                if (!this.IsIntrinsicValidValue(value, out errorMessage))
                {
                    errors.Add(errorMessage);
                    return false;

                }
                // OK all controls are good or don't exist
                return true;
            }
            catch (Exception ex)
            {
                // Any exception, including the argument checks in the contextual delegates and bad
                // indexes, becomes an error message instead of propagating.
                errors.Add(ex.Message);
                return false;
            }
        }


        /// <summary>
        /// Sets the runtime value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>
        ///   <c>True</c> if the runtime value is updated; otherwise <c>False</c>
        /// </returns>
        public override bool SetRuntimeValue(object value)
        {
            // Null over null is not a change.
            if (this.runtimeValue == null && value == null)
            {
                return false;
            }

            // When the design value is a short, the incoming value is parsed from its string form
            // in base 10 and narrowed to short. For example, both "42" and the int 42 become
            // (short)42. A non-numeric string throws FormatException.
            if (this.Value is short && value != null)
            {
                value = (short)Convert.ToInt32(value.ToString(), 10);
            }

            // The first clause handles a null current value before Equals is called on it.
            // Returning true is the only signal of a change, because no PropertyChanged event is
            // raised here.
            if ((this.runtimeValue == null && value != null) || !this.runtimeValue.Equals(value))
            {
                this.runtimeValue = value;
                return true;
            }

            return false;
        }

        #region IFunctionBlockParameterElement implementation

        /// <summary>
        /// Must check if the passed value <paramref name="value"/> is intrinsically valid
        /// </summary>
        /// <param name="value">The value to control</param>
        /// <param name="errorMessage">The error message if invalid</param>
        /// <returns>True if the value is intrinsically valid; otherwise returns False and <paramref name="errorMessage"/> is filled</returns>
        protected abstract bool IsIntrinsicValidValue(object value, out string errorMessage);

        #endregion IFunctionBlockParameterElement implementation

        #region INotifyPropertyChanged implementation
        /// <summary>
        /// Notifies clients that a property value has changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region IDataErrorInfo implementation
        /// <summary>
        /// Gets an error message indicating what is wrong with this object. 
        /// </summary>
        public string Error
        {
            // No object-level error is ever reported. Errors are only reported per property
            // through the indexer.
            get { return string.Empty; }
        }

        /// <summary>
        /// Gets the error message for the property with the given name. 
        /// </summary>
        /// <param name="columnName">Name of the property</param>
        /// <value>The error message</value>
        public string this[string columnName]
        {
            get
            {
                // The indexer answers only for the Id and "Id.RuntimeValue" names, and it uses
                // only the intrinsic check. Contextual rules are not applied here.
                if (columnName == this.ValuePropertyName)
                {
                    string errorMessage;
                    return this.IsIntrinsicValidValue(this.value, out errorMessage) ? string.Empty : errorMessage;
                }
                if (columnName == this.RuntimeValuePropertyName)
                {
                    string errorMessage;
                    return this.IsIntrinsicValidValue(this.runtimeValue, out errorMessage) ? string.Empty : errorMessage;
                }

                return string.Empty;
            }
        }
        #endregion

    }

    /// <summary>
    /// Definition of a Function Block parameter
    /// </summary>
    /// <typeparam name="T">Type of the parameter</typeparam>
    [Serializable]
    public abstract class FbParameterElementBase<T> : FbParameterElementBase, IFunctionBlockParameterElement<T>
    {
        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public new T Value
        {
            get
            {
                // This is an unboxing cast. When T is a value type, a null Value throws.
                return (T)(base.Value) ;
            }

            set
            {
                base.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the runtime value.
        /// </summary>
        public override object RuntimeValue
        {
            get
            {
                if (base.RuntimeValue != null)
                {
                    try
                    {
                        // Enum values are returned as stored. Other types are converted with the
                        // current culture: "12" becomes 12 for an int T, and a decimal string
                        // depends on the culture's separator.
                        return (T)(typeof(T).IsEnum? base.RuntimeValue : Convert.ChangeType(base.RuntimeValue, typeof(T), System.Globalization.CultureInfo.CurrentCulture));
                    }
                    catch
                    {

                    }
                }
                // Null is returned both when no runtime value is set and when the conversion
                // failed.
                return null;
            }

            set
            {
                base.RuntimeValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the default value.
        /// </summary>
        public new T DefaultValue 
        {
            get
            {
                return (T)(base.DefaultValue);
            }

            set
            {
                base.DefaultValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the minimum value (eventually not setted if not in range context)
        /// </summary>
        public new T MinValue
        {
            get
            {
                return (T)(base.MinValue);
            }

            set
            {
                base.MinValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the maximum value (eventually not setted if not in range context)
        /// </summary>
        public new T MaxValue 
        {
            get
            {
                return (T)(base.MaxValue);
            }
            set
            {
                base.MaxValue = value;
            }
        }

        /// <summary>
        /// Tells XmlSerializer to write the minimum only where one is set (range parameters).
        /// </summary>
        public bool ShouldSerializeMinValue()
        {
            return base.MinValue != null;
        }

        /// <summary>
        /// Tells XmlSerializer to write the maximum only where one is set (range parameters).
        /// </summary>
        public bool ShouldSerializeMaxValue()
        {
            return base.MaxValue != null;
        }

        #region Contructors

        /// <summary>
        /// Used for deserialization. Value and DefaultValue stay null until they are assigned.
        /// </summary>
        public FbParameterElementBase()
        {
             
        }

        /// <summary>
        /// Initializes a new instance of the FbParameterElementBase class.
        /// </summary>
        /// <param name="parameterId">The associated parameter id</param>
        /// <param name="fbParameterAttribute">The parameter attribute with properties set</param>
        public FbParameterElementBase(string parameterId, FunctionBlockParameterAttribute<T> fbParameterAttribute) : base(parameterId, fbParameterAttribute)
        {
            // Value is seeded from the default. A non-null default, including a boxed 0 for an int
            // T, raises a change notification for the Id. A null default raises none.
            this.DefaultValue = fbParameterAttribute.DefaultValue;
            this.Value = this.DefaultValue;
        }

        #endregion Contructors

        #region IFunctionBlockParameterElement<T> implementation

        /// <summary>
        /// Must check if the passed value <paramref name="value" /> is valid in the context of the IFunctionBlock <paramref name="fb" />
        /// </summary>
        /// <param name="fb">The parent function block</param>
        /// <param name="value">The value to control</param>
        /// <param name="errors">The errors.</param>
        /// <param name="withoutContextualValidation">if set to <c>true</c> to check withtout the additional context validation.</param>
        /// <returns>
        /// True if the value is valid; otherwise returns False and <paramref name="errors" /> is filled
        /// </returns>
        bool IFunctionBlockParameterElement<T>.IsValueValid(IFunctionBlock fb, T value, out List<string> errors, bool withoutContextualValidation)
        {
            // A typed call is boxed and routed to the object-based validation, so both paths share
            // the same contextual and intrinsic checks.
            return base.IsValueValid(fb, (object)value, out errors, withoutContextualValidation);
        }

        #endregion IFunctionBlockParameterElement<T> implementation
    }
}
