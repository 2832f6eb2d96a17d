namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;

    /// <summary>
    /// Serialization container used to store object attributes 
    /// </summary>
    [Serializable]
    public abstract class ConfigurationParametersContainerBase : BaseEntity, ICloneable
    {
        /// <summary>
        /// A list of parameter id value
        /// </summary>
        private List<string> parameterIds = new List<string>();

        /// <summary>
        /// Creates a new instance of the concrete container type
        /// </summary>
        /// <returns>a new, empty container</returns>
        protected abstract ConfigurationParametersContainerBase CreateNew();

        /// <summary>
        /// Gets the property value for the specified parameterId
        /// </summary>
        /// <param name="parameterId">the name of a public property of this container</param>
        /// <returns>returns the value of the parameter</returns>
        public object this[string parameterId]
        {
            get
            {
                // Looks up by property name, not by PropertyIdentifier; an unknown name leaves
                // property null and the next line throws.
                PropertyInfo property = this.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public).SingleOrDefault(item => item.Name == parameterId);
                return property.GetValue(this, null);
            }
        }

        /// <summary>
        /// Gets the identifiers for this object
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Must be settable to be serialized")]
        public string[] ParameterIds
        {
            get
            {
                //Cache the result since it is invariant
                if (this.parameterIds.Count == 0)
                {
                    foreach (PropertyInfo propertyInfo in this.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
                    {
                        // Only properties marked with PropertyIdentifierAttribute count; inherited
                        // attributes are not looked at.
                        PropertyIdentifierAttribute attribute = propertyInfo.GetCustomAttributes(typeof(PropertyIdentifierAttribute), false).Cast<PropertyIdentifierAttribute>().FirstOrDefault();

                        if (attribute != null)
                        {
                            this.parameterIds.Add(attribute.Identifier);
                        }
                    }
                }

                // A copy is returned, so callers cannot change the cached list.
                return this.parameterIds.ToArray();
            }
        }

        /// <summary>
        /// Resets the parameters to their default value
        /// </summary>
        public void ResetToDefault()
        {
            foreach (PropertyInfo propertyInfo in this.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                // Properties without a DefaultValueAttribute keep their current value.
                DefaultValueAttribute defaultValueAttribute = propertyInfo.GetCustomAttributes(typeof(DefaultValueAttribute), false).Cast<DefaultValueAttribute>().FirstOrDefault();
                if (defaultValueAttribute != null)
                {
                    // Attribute values such as an int for a double property are converted to the
                    // property type with the current culture; a null default makes GetType throw.
                    if (!defaultValueAttribute.Value.GetType().Equals(propertyInfo.PropertyType))
                    {
                        propertyInfo.SetValue(this, Convert.ChangeType(defaultValueAttribute.Value, propertyInfo.PropertyType, CultureInfo.CurrentCulture), null);
                    }
                    else
                    {
                        propertyInfo.SetValue(this, defaultValueAttribute.Value, null);
                    }
                }
            }
        }

        /// <summary>
        /// Return the default value for a parameter
        /// </summary>
        /// <param name="parameterId">The parameter Id</param>
        /// <returns>the value of the parameter</returns>
        public object GetDefaultValue(string parameterId)
        {
            // An unknown name makes propertyInfo null and the next line throws; use
            // IsParameterExist first.
            PropertyInfo propertyInfo = this.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public).SingleOrDefault(item => item.Name == parameterId);
            DefaultValueAttribute defaultValueAttribute = propertyInfo.GetCustomAttributes(typeof(DefaultValueAttribute), false).Cast<DefaultValueAttribute>().FirstOrDefault();
            if (defaultValueAttribute != null)
            {
                if (!defaultValueAttribute.Value.GetType().Equals(propertyInfo.PropertyType))
                {
                    return Convert.ChangeType(defaultValueAttribute.Value, propertyInfo.PropertyType, CultureInfo.CurrentCulture);
                }

                return defaultValueAttribute.Value;
            }

            // Null here means the property has no declared default.
            return null;
        }

        /// <summary>
        /// Return true if the parameter exists
        /// </summary>
        /// <param name="parameterId">The parameter Id</param>
        /// <returns>true if the parameter exist</returns>
        public bool IsParameterExist(string parameterId)
        {
            // SingleOrDefault throws if two public properties share the name, such as a hidden
            // one.
            PropertyInfo propertyInfo = this.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public).SingleOrDefault(item => item.Name == parameterId);
            return propertyInfo != null;
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>Return a clone of this instance.</returns>
        public object Clone()
        {
            // The concrete type supplies the empty instance so the copy keeps the same type.
            ConfigurationParametersContainerBase copyContainer = this.CreateNew();

            foreach (PropertyInfo propertyInfo in this.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                var attribute = propertyInfo.GetCustomAttributes(typeof(CloneableAttribute), false).Cast<CloneableAttribute>().FirstOrDefault();
                //Verify if cloneable
                if (attribute != null && attribute.Cloneable)
                {
                    // Only properties marked cloneable are copied, and by assignment, so reference
                    // values are shared with the original; the rest keep CreateNew values.
                    propertyInfo.SetValue(copyContainer, propertyInfo.GetValue(this, null), null);
                }
            }

            return copyContainer;
        }
    }
}
