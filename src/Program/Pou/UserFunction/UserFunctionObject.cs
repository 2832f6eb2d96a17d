/*
 * Abstract base for a user function's parameters, variables and return value: it stores which of
 * these roles the object plays plus its displayed and compiled address strings, and builds such
 * strings from the role, the subclass's compiled kind and an index. Subclasses supply the value
 * and CompiledType, which becomes the D, F or W letter in compiled and UDF addresses. Renames are
 * announced through UserFunctionObjectNameChanged, and Load and RestoreFromMetadatas share one
 * copy routine.
 */
using System;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;
using JaldeMex.Automation.SoMachineBasic.Entities.Events;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction
{
    [Serializable]
    public abstract class UserFunctionObject : BasePlcObject
    {
        public const string ValuePropertyName = "Value";
        private UserFunctionObjectType _type;
        private string _displayedAddress;
        private string _compiledAddress;

		/// <summary>
		/// Excluded from serialization, so a deserialized object starts with no subscribers and
		/// handlers must be attached again.
		/// </summary>
		[NonSerialized]
	    private EventHandler<UserFunctionObjectNameEventArgs> _userFunctionObjectNameChanged;
		public event EventHandler<UserFunctionObjectNameEventArgs> UserFunctionObjectNameChanged
		{
			add { _userFunctionObjectNameChanged += value; }
			remove { _userFunctionObjectNameChanged -= value; }
		}

        public abstract UserFunctionObjectCompiledType CompiledType { get; }

        public string MonitorableObjectPropertyName
        {
            get { return ValuePropertyName; }
        }

        public bool CanWrite
        {
            get { return true; }
        }

        /// <summary>
        /// Clears this object's monitored runtime values through the shared monitoring helper.
        /// </summary>
        public void ResetRuntimeValues(string param = null)
        {
            PLCObjects.Monitoring.MonitorableValueHelper.ResetMonitorableValues(this, null);
        }

        public string GetRuntimeValue()
        {
            // Reads the runtime value of the member named Value, which the shown subclasses mark
            // as monitorable.
            return PLCObjects.Monitoring.MonitorableValueHelper.GetMonitorableValue(this, ValuePropertyName);
        }

		public UserFunctionObjectType Type
        {
            get
            {
                return _type;
            }
            set
            {
                if (_type != value)
                {
                    _type = value;
                    RaisePropertyChanged("Type");
                }
            }
        }

        public string DisplayedAddress
        {
            get
            {
                return _displayedAddress;
            }
            set
            {
                if (_displayedAddress != value)
                {
                    _displayedAddress = value;
                    RaisePropertyChanged("DisplayedAddress");
                }
            }
        }


        public string CompiledAddress
        {
            get
            {
                return _compiledAddress;
            }
            set
            {
                if (_compiledAddress != value)
                {
                    _compiledAddress = value;
                    // Uses the three-argument notification, unlike Type and DisplayedAddress,
                    // which use the one-argument form.
                    RaisePropertyChanged("CompiledAddress",false,false);
                }
            }
        }

        protected UserFunctionObject()
        {
        }

		public void RaiseNameChanged(ProgramOrganizationUnits pou, string oldUdfObjectName)
	    {
		    // Derives the new name by dropping the first character of DisplayedAddress, e.g.
		    // "%PARAM1" becomes "PARAM1"; DisplayedAddress must be non-null and non-empty here or
		    // Substring throws.
		    RaiseNameChanged(pou, oldUdfObjectName, DisplayedAddress.Substring(1));
	    }

	    public void RaiseNameChanged(ProgramOrganizationUnits pou, string oldUdfObjectName, string newUdfObjectName)
	    {
		    // Event args are built only when at least one handler is attached.
		    if (_userFunctionObjectNameChanged != null)
		    {
			    var userFunctionObjectNameEventArgs = new UserFunctionObjectNameEventArgs(pou, oldUdfObjectName, newUdfObjectName);

			    _userFunctionObjectNameChanged(this, userFunctionObjectNameEventArgs);
		    }
	    }

	    /// <summary>
	    /// Short role codes for displayed and UDF addresses; an unrecognized role yields an empty
	    /// string, leaving only the surrounding prefix and index.
	    /// </summary>
	    public static string GetTypeIdentifier(UserFunctionObjectType type)
        {
            switch (type)
            {
                case UserFunctionObjectType.Parameter:
                    return "PARAM";
                case UserFunctionObjectType.Variable:
                    return "VAR";
                case UserFunctionObjectType.ReturnValue:
                    return "RET";
            }

            return string.Empty;
        }

        /// <summary>
        /// Same as GetTypeIdentifier except that a return value maps to RETURN instead of RET;
        /// called only by GetCompiledAddress.
        /// </summary>
        private static string GetTypeIdentifierForCompilator(UserFunctionObjectType type)
        {
            switch (type)
            {
                case UserFunctionObjectType.Parameter:
                    return "PARAM";
                case UserFunctionObjectType.Variable:
                    return "VAR";
                case UserFunctionObjectType.ReturnValue:
                    return "RETURN";
            }

            return string.Empty;
        }

        /// <summary>
        /// One-letter suffix for the compiled kind: Double gives D, Float F, Word W, anything else
        /// an empty string.
        /// </summary>
        private static string GetCompiledTypeIdentifier(UserFunctionObjectCompiledType compiledType)
        {
            switch (compiledType)
            {
                case UserFunctionObjectCompiledType.Double:
                    return "D";
                case UserFunctionObjectCompiledType.Float:
                    return "F";
                case UserFunctionObjectCompiledType.Word:
                    return "W";
            }

            return string.Empty;
        }

        public string GetCompiledAddress(int index)
        {
            // Example: Type Parameter, CompiledType Float and index 3 give "%UDFPARAMF3". Unlike
            // GetUdfAddress, no POU number appears.
            return "%UDF" + GetTypeIdentifierForCompilator(Type) + GetCompiledTypeIdentifier(CompiledType) + index;
        }

        public static string GetDisplayedAddress(UserFunctionObjectType type, int indexAmongSameType)
        {
            // The value -1 marks an index not yet known: GetDisplayedAddress(Variable, -1) gives
            // "%VAR?", while index 2 gives "%VAR2".
            if (indexAmongSameType != -1)
            {
                return "%" + GetTypeIdentifier(type) + indexAmongSameType;
            }
            return "%" + GetTypeIdentifier(type) + "?";
        }

        public static string GetUdfAddress(int pouIndex, UserFunctionObjectType type, UserFunctionObjectCompiledType compiledType, int indexAmongSameTypeAndCompiledType)
        {
            // The POU index is shifted down by one, so pouIndex 1, ReturnValue, Word and index 0
            // give "%UDF0.RETW0"; this form uses RET, not RETURN.
            return "%UDF" + (pouIndex - 1) + "." + GetTypeIdentifier(type) + GetCompiledTypeIdentifier(compiledType) + indexAmongSameTypeAndCompiledType;
        }

        public override void SetDeepClean()
        {
            // No nested entities are consulted: this and the three dirty-state members below just
            // forward to this object's own flags and clean calls.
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

        public override void Load(BaseEntity source)
        {
            LoadSpecific(source);
        }

        protected void LoadSpecific(BaseEntity source)
        {
            // A source of any other type, or null, is ignored and this object stays unchanged.
            var udf = source as UserFunctionObject;

            if (udf != null)
            {
                base.Load(udf);

                // Assigned to the field rather than through the Type setter, so the copy raises no
                // Type change notice; the address strings are not copied here.
                _type = udf.Type;
            }
        }

		public override bool IsConfigurationByDefault()
		{
			return true;
		}

        public override void RestoreFromMetadatas(BasePlcObject metadatas)
        {
            // Metadata restore reuses the same copy as Load, so it takes only base state and Type.
            LoadSpecific(metadatas);
        }

        public override object Clone()
        {
            return ReflectionHelper.Clone(this);
        }
    }
}
