/*
 * Serves as the abstract base for function blocks. Its constructor makes the parameter factory and
 * then calls the subclass hooks that create inputs, outputs and parameters as public properties.
 * Reflection finds those properties by type and caches them per instance, and Inputs, Outputs,
 * Parameters and AllElements read their current values. Load, LoadConfiguration and Clone copy
 * parameter values, matched by Id or by ValuePropertyName. After SubscribeElementEvents, element
 * changes come back as block change notices, and runtime value changes are marked not dirty;
 * monitoring helpers filter, list and reset runtime parameters and outputs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;
using JaldeMex.Automation.SoMachineBasic.LanguageModel;
using System.Xml.Serialization;
using System.Windows;


namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    [Serializable]
    public abstract class FunctionBlockBase : BasePlcObject, IFunctionBlockMonitorable, IFunctionBlock, ICopyableFunctionBlock, IFunctionBlockLocalizable
    {
        /// <summary>
        /// Per-instance caches of reflected properties, null until the matching accessor is first
        /// read.
        /// </summary>
        private List<PropertyInfo> _fbParameterProperties;
        private List<PropertyInfo> _fbOutputProperties;
        private List<PropertyInfo> _fbInputProperties;

        /// <summary>
        /// Set before the Build hooks run, since BuildParameters in subclasses calls
        /// ParameterFactory.
        /// </summary>
        private readonly FunctionBlockParameterElementFactory _parameterFactory;

        protected abstract void BuildInputs();

        protected abstract void BuildOutputs();

        protected abstract void BuildParameters();

        public abstract string GetLocalizedName();

        protected FunctionBlockBase()
        {
            // Must come before BuildParameters, which reads this factory through ParameterFactory.
            _parameterFactory = new FunctionBlockParameterElementFactory();
            // These virtual calls run before the subclass constructor body, so overrides must not
            // use anything that body assigns.
            BuildInputs();
            BuildOutputs();
            BuildParameters();
        }

        // With this property user can manage dinamic elements
        public virtual Boolean IsEditableOnline { get { return false; } }

        //Defines the block Margin to shift Input (Align on first Input when 'big top margin')
        public virtual int InTopMargin { get { return 0; } }

        //Defines the block Margin to shift Output (Align on first Output when 'small top margin')
        public virtual int OutTopMargin { get { return 5; } }

        protected FunctionBlockParameterElementFactory ParameterFactory { get { return _parameterFactory; } }

        private PropertyInfo[] ParameterProperties
        {
            get
            {
                if (_fbParameterProperties == null)
                {
                    _fbParameterProperties = new List<PropertyInfo>();

                    // Public instance properties include inherited ones.
                    foreach (var property in GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
                    {
                        // Subclasses match too, so a property typed FbParameterElementBase<int> is
                        // picked up.
                        if (property.PropertyType == typeof(FbParameterElementBase) || property.PropertyType.IsSubclassOf(typeof(FbParameterElementBase)))
                        {
                            _fbParameterProperties.Add(property);
                        }
                    }
                }

                // A new array is built on each read, so callers can change it without touching the
                // cache.
                return _fbParameterProperties.ToArray();
            }
        }

        private PropertyInfo[] OutputProperties
        {
            get
            {
                if (_fbOutputProperties == null)
                {
                    _fbOutputProperties = new List<PropertyInfo>();

                    foreach (var property in GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
                    {
                        // Only the exact type counts, so a property typed as a subclass of
                        // FbOutputElement would not be listed; inputs follow the same rule.
                        if (property.PropertyType == typeof(FbOutputElement))
                        {
                            _fbOutputProperties.Add(property);
                        }
                    }
                }

                return _fbOutputProperties.ToArray();
            }
        }

        private PropertyInfo[] InputProperties
        {
            get
            {
                if (_fbInputProperties == null)
                {
                    _fbInputProperties = new List<PropertyInfo>();

                    foreach (var property in GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
                    {
                        if (property.PropertyType == typeof(FbInputElement))
                        {
                            _fbInputProperties.Add(property);
                        }
                    }
                }

                return _fbInputProperties.ToArray();
            }
        }

        #region Parameters events

        /// <summary>
        /// Forwards element change notices as block change notices with a dirty flag.
        /// </summary>
        private void OnParameterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var fbElement = sender as IFunctionBlockElement;

            if (fbElement == null)
            {
                // Senders that are not function block elements are always forwarded as dirty.
                RaisePropertyChanged(e.PropertyName, true);
                return;
            }

            var isOutputOrParameter = fbElement.KindOf == KindOfFunctionBlockElement.Parameter || fbElement.KindOf == KindOfFunctionBlockElement.Output;

            // Dirty is false only for a parameter's ".RuntimeValue" change or an output's ".Value"
            // change; for example "Done.Value" from an output is not dirty, while "ErrorId.Value"
            // from a parameter is.
            var paramIsDirty = ((fbElement.KindOf == KindOfFunctionBlockElement.Parameter && e.PropertyName.EndsWith(".RuntimeValue")) ||
                                (fbElement.KindOf == KindOfFunctionBlockElement.Output    && e.PropertyName.EndsWith(".Value"))) == false;

            RaisePropertyChanged(e.PropertyName, paramIsDirty);

			if (isOutputOrParameter)
			{
                // An empty property name is the usual signal that every property may have changed;
                // inputs never cause this second notice.
                RaisePropertyChanged(string.Empty, paramIsDirty);
			}
        }

        #endregion

        #region IFunctionBlock Members

        public override bool IsConfigurationByDefault()
        {
            // Only parameters with an offline right of at least ReadWrite count, and only when
            // Value is non-null and not Equals to DefaultValue; for example a boxed 5 against a
            // default of 0 counts as modified.
            var fbModified = Parameters.Cast<IFunctionBlockParameterElement>().Where(fbParameter => (fbParameter.OfflineAccessRight >= AccessRight.ReadWrite) && (fbParameter.Value != null && !fbParameter.Value.Equals(fbParameter.DefaultValue)));

            return !fbModified.Any();
        }

        #endregion

        #region IDirtyable Members

        public override void SetDeepClean()
        {
            SetClean();
        }

        public override bool IsDeepDirty()
        {
            return Dirty;
        }

        public override bool IsLocalDeepDirty()
        {
            return LocalDirty;
        }

        public override void SetLocalDeepClean()
        {
            SetLocalClean();
        }
        #endregion

        #region Metadatas

        public override void RestoreFromMetadatas(BasePlcObject plcObject)
        {
            Load(plcObject);
        }

        #endregion

        #region Load

        public override void Load(BaseEntity source)
        {
            var functionBlockBase = source as FunctionBlockBase;

            if (functionBlockBase != null)
            {
                foreach (var item in Parameters)
                {
                    var fbParametertoUpdate = (IFunctionBlockParameterElement)item;
                    // SingleOrDefault throws if the source has two parameters with the same Id.
                    var parameterItem = (IFunctionBlockParameterElement)functionBlockBase.Parameters.SingleOrDefault(item2 => item2.Id == fbParametertoUpdate.Id);

                    if (parameterItem != null)
                    {
                        // Convert.ToDecimal throws on a non-numeric value such as "abc", so Load
                        // stops before that value is assigned; the converted results are
                        // discarded.
                        if (LanguageModelManager.Instance.TypeInfo.IsNumber(parameterItem.CompiledType))
                        {
                            Convert.ToDecimal(parameterItem.Value); //check
                            Convert.ToDecimal(parameterItem.DefaultValue); //check
                        }

                        fbParametertoUpdate.Value = parameterItem.Value;
                    }
                }

                // The base load runs only after all parameter values are copied.
                base.Load(functionBlockBase);
            }
        }
        #endregion

        #region IFunctionBlock Members

        [XmlIgnore]
        public string FbTypeId { get; protected set; }
        [XmlIgnore]
        public string AddressId { get; protected set; }

        /// <summary>
        /// For an AddressId of "DATALOG" this gives "%DATALOG".
        /// </summary>
        public string BaseAddress { get { return string.Format("%{0}", AddressId); } }

        [XmlIgnore]
        public ProgramElementTypes ProgramElementType { get; protected set; }

        [XmlIgnore]
        public IFunctionBlockElement[] AllElements
        {
            get
            {
                // The order is fixed: inputs, then outputs, then parameters.
                var list = new List<IFunctionBlockElement>();

                list.AddRange(Inputs);
                list.AddRange(Outputs);
                list.AddRange(Parameters);

                return list.ToArray();
            }
        }

        /// <summary>
        /// Gets all inputs of the function block.
        /// 
        /// From: http://support.microsoft.com/kb/311208
        /// If there are additional public properties in the class, you can filter by a substring copying both properties 
        /// and fields into a list and then check the type of the property:
        /// </summary>
        [XmlIgnore]
        public virtual IFunctionBlockElement[] Inputs
        {
            get
            {
                // Unlike Parameters, nulls are kept, so an unset input property gives a null
                // entry.
                var items = InputProperties.Select(property => new
                {
                    property,
                    fbInput = property.GetValue(this, null)
                })
                    .Select(a => a.fbInput as FbInputElement);

                return items.ToArray();
            }
        }

        /// <summary>
        /// Gets all outputs of the function block.
        /// </summary>
        [XmlIgnore]
        public virtual IFunctionBlockElement[] Outputs
        {
            get
            {
                var items = OutputProperties.Select(property => new
                {
                    property,
                    fbOutput = property.GetValue(this, null)
                })
                .Select(a => a.fbOutput as FbOutputElement);

                return items.ToArray();
            }
        }

        /// <summary>
        /// Gets all parameters of the function block.
        /// From: http://support.microsoft.com/kb/311208
        /// If there are additional public properties in the class, you can filter by a substring copying both properties 
        /// and fields into a list and then check the type of the property:
        /// </summary>
        [XmlIgnore]
        public IFunctionBlockElement[] Parameters
        {
            get
            {
                var items = ParameterProperties.Select(property => new
                {
                    property,
                    fbParameter = property.GetValue(this, null)
                }).
                           Where(a => a.fbParameter != null).
                           Select(a => a.fbParameter as FbParameterElementBase);
                return items.ToArray();
            }
        }

        /// <summary>
        /// Subscribe to all events of outputs and parameters.
        /// </summary>
        public void SubscribeElementEvents()
        {
            // Subscribes to the element objects present now, so an element assigned later is not
            // subscribed, and a second call adds the handler a second time.
            foreach (var property in ParameterProperties)
            {
                var parameter = property.GetValue(this, null) as FbParameterElementBase;
                if (parameter != null)
                {
                    parameter.PropertyChanged += OnParameterPropertyChanged;
                }
            }

            foreach (var property in OutputProperties)
            {
                var output = property.GetValue(this, null) as FbOutputElement;
                if (output != null)
                {
                    // We need to capture output.Value changes as they helps us to display runtime values
                    output.PropertyChanged += OnParameterPropertyChanged;
                }
            }
        }

        public IFunctionBlockParameterElement GetParameterByValuePropertyName(string valuePropertyName)
        {
            try
            {
                // Two parameters with the same ValuePropertyName make SingleOrDefault throw, and
                // that is turned into a null result below.
                return Parameters.Cast<IFunctionBlockParameterElement>().SingleOrDefault(item => item.ValuePropertyName == valuePropertyName);
            }
            catch (InvalidOperationException)
            {
            }
            return null;
        }
        #endregion

        public virtual void LoadConfiguration(BasePlcObject functionBlock)
        {
            foreach (var item in Parameters)
            {
                var fbParametertoUpdate = (IFunctionBlockParameterElement) item;
                // functionBlock is cast to IFunctionBlock, and values are matched by Id.
                var parameterItem = ((IFunctionBlock)functionBlock).Parameters.SingleOrDefault(item2 => item2.Id == fbParametertoUpdate.Id);

                if (parameterItem != null)
                {
                    fbParametertoUpdate.Value = parameterItem.Value;
                }
            }
        }

        #region IFunctionBlockMonitorable members

        /// <summary>
        /// Returns all the elements that can be monitored (runtime parameters and outputs.
        /// </summary>
        /// <returns>Array of monitorable elements.</returns>
        public IFunctionBlockElement[] GetMonitorableElements()
        {
            // Runtime parameters readable online, followed by all outputs.
            var parameters = Parameters.Cast<IFunctionBlockParameterElement>()
                                   .Where(fbParam => fbParam.IsRuntime && (fbParam.OnlineAccessRight == AccessRight.Read || fbParam.OnlineAccessRight == AccessRight.ReadWrite));

            return parameters.Cast<IFunctionBlockElement>().Concat(Outputs).ToArray();
        }

        /// <summary>
        /// Gets an array of variables for the function block that can either
        /// be set offline, or monitored online.
        /// The kind of variable that is returned depends on the isEditable argument passed in.
        /// When isEditable is true, Input parameters and RW parameters are returned.
        /// When isEditable is false, Output and RO parameter variables are returned.
        /// This method can be used when generating the table of variables for an FB regardless of whether
        /// we are online or not.
        /// </summary>
        /// <param name="isEditable">True when online and we are logged on.</param>
        /// <returns>Array of variables</returns>
        public IFunctionBlockElement[] GetMonitorableElements(bool isEditable)
        {
            var parameters = GetMonitorableElements();
                                 
            if (isEditable)
            {
                // All outputs and RO input parameters are considered read-only, so we will always display
                // them in non-editable mode.
                // This last expression compiles down to the full set of runtime parameters that have read/write access when offline.
                    var settableElements = parameters.Except(Outputs).Where(item => item is IFunctionBlockParameterElement && ((IFunctionBlockParameterElement)item).OfflineAccessRight == AccessRight.ReadWrite);
                return settableElements.ToArray();
            }
                
            // && binds tighter than ||, so this keeps every output plus parameters whose offline
            // right is exactly Read.
            var viewOnlyElements = parameters.Where(item => item.KindOf == KindOfFunctionBlockElement.Output || item.KindOf == KindOfFunctionBlockElement.Parameter &&((IFunctionBlockParameterElement)item).OfflineAccessRight == AccessRight.Read);
            return viewOnlyElements.ToArray();
        }

        public void ResetRuntimeValues(string param = null)
        {
            // A null param clears every monitorable element: Value for outputs and RuntimeValue
            // for parameters.
            if (param == null)
            {
            foreach (var parameter in GetMonitorableElements())
            {
                        if (parameter.KindOf == KindOfFunctionBlockElement.Output)
                    {
                        parameter.Value = null;
                    }
                    else if (parameter.KindOf == KindOfFunctionBlockElement.Parameter)
                    {
                        ((IFunctionBlockParameterElement)parameter).RuntimeValue = null;
                    }
                }
            }
            else 
            {
                // Dots are removed before the case-insensitive comparison, so "current.size"
                // matches the VisibleName "CurrentSize".
                var parameterName = param.Replace(".", string.Empty);
                // SingleOrDefault throws if two monitorable elements share the name.
                var selected = GetMonitorableElements().SingleOrDefault(item => item.VisibleName.Equals(parameterName, StringComparison.InvariantCultureIgnoreCase));
                if (selected != null)
                {
                    if (selected.KindOf == KindOfFunctionBlockElement.Output)
                    {
                        selected.Value = null;
                    }
                    else if (selected.KindOf == KindOfFunctionBlockElement.Parameter)
                    {
                        ((IFunctionBlockParameterElement)selected).RuntimeValue = null;
                   }
                }
            }
        }
        #endregion
        #region IClonable

        public override object Clone()
        {
            // The factory builds a new block of the same element type, so the clone gets fresh
            // elements from its own constructors.
            IFunctionBlock clone = FunctionBlockFactoryManager.Instance.CreateSingle(ProgramElementType);
            ((BasePlcObject)clone).Address = Address;
            ((BasePlcObject)clone).Index = Index;
            ((BasePlcObject)clone).Symbol = Symbol;
            ((BasePlcObject)clone).Comment = Comment;

            foreach (var parameter in clone.Parameters)
            {
                var fbParam = (FbParameterElementBase) parameter;
                // Values are matched by ValuePropertyName; a clone parameter with no match keeps
                // its value.
                var parameterToUpdate = GetParameterByValuePropertyName(fbParam.ValuePropertyName);

                if (parameterToUpdate != null)
                {
                    // Handlers are removed from the clone's parameter first, before its Value is
                    // assigned.
                    fbParam.RemoveAllEventHandlers();
                    fbParam.Value = parameterToUpdate.Value;
                }
            }

            return clone;
        }
        #endregion

    }
}
