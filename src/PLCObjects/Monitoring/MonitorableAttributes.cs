using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
using JaldeMex.Automation.SoMachineBasic.LanguageModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring
{
    /// <summary>
    /// Attributes that indicates a monitorable field per function block.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true, Inherited = false)]
    public sealed class MonitorableFieldAttribute : MonitorableAttribute
    {
        #region Properties
        /// <summary>
        /// The property name of the field for its value. (Same as the field without underscore)
        /// </summary>
        public string PropertyName { get; private set; }
        /// <summary>
        /// The extension of the field
        /// </summary>
        public string Extension { get; private set; }
        /// <summary>
        /// The type class of the field
        /// </summary>
        public TypeClass TypeClass { get; private set; }
        /// <summary>
        /// It indicates whether the type is ANY32 for async function block
        /// </summary>
        public bool UseInDoubleWord { get { return TypeClass == TypeClass.ANY32 || TypeClass == TypeClass.ANY32_ASYNC; } }
        #endregion

        public MonitorableFieldAttribute(MonitoredItem monitoredItem, AccessRight accessRight, string propertyName, string extension, TypeClass typeClass)
            : base(monitoredItem, accessRight)
        {
            PropertyName = propertyName;
            Extension = extension;
            TypeClass = typeClass;
        }
    }

    /// <summary>
    /// Attributes that indicates a monitorable value per function block.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public sealed class MonitorableValueAttribute : MonitorableAttribute
    {
        #region Properties
        /// <summary>
        /// The property name of the field for its value. (Same as the field without underscore)
        /// </summary>
        public string PropertyName { get; private set; }
        /// <summary>
        /// The extension of the field
        /// </summary>
        public string Extension { get; private set; }
        /// <summary>
        /// The type class of the field
        /// </summary>
        public TypeClass TypeClass { get; private set; }
        /// <summary>
        /// It indicates whether the type is ANY32 for async function block
        /// </summary>
        public bool UseInDoubleWord { get { return TypeClass == TypeClass.ANY32 || TypeClass == TypeClass.ANY32_ASYNC; } }
        #endregion

        public MonitorableValueAttribute(MonitoredItem monitoredItem, AccessRight accessRight, string propertyName, string extension, TypeClass typeClass)
            : base(monitoredItem, accessRight)
        {
            PropertyName = propertyName;
            Extension = extension;
            TypeClass = typeClass;
        }
    }

    /// <summary>
    /// Useful methods for MonitorableValueAttribute
    /// </summary>
    public static class MonitorableValueHelper
    {
        #region Constants
        /// <summary>
        /// The flags for monitorable properties
        /// </summary>
        private const BindingFlags MonitoringPropertyFlag = BindingFlags.DeclaredOnly
                                                       | BindingFlags.Public
                                                       | BindingFlags.Instance;

        /// <summary>
        /// The flags for monitorable fields
        /// </summary>
        private const BindingFlags MonitoringFieldFlag = BindingFlags.NonPublic | BindingFlags.Instance;
        #endregion

        /// <summary>
        /// when modify some base plc object value.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="field"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool SetValue<T>(ref T field, T value)
        {
            // Uses Equals on the current field value, so for a reference type T the field must not
            // be null; for value types the boxed value is compared. Returns true only when the
            // value actually changed.
            if (!field.Equals(value))
            {
                field = value;
                return true;
            }
            return false;
        }

        /// <summary>
        /// when modify IForcableValue plc object value. (previously forced status entry)
        /// </summary>
        /// <param name="forcableObject"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool SetValueWithAction(IForcableValue forcableObject, ForceIoEnum value)
        {
            // Handlers are detached around the assignment so setting Force does not notify
            // property-changed subscribers; they are reattached right after.
            if (!forcableObject.Force.Equals(value))
            {
                ((BaseEntity)forcableObject).UnsubscribeAllPropertyChangedHandlers();
                forcableObject.Force = value;
                ((BaseEntity)forcableObject).SubscribeAllPropertyChangedHandlers();
                return true;
            }
            return false;
        }

        /// <summary>
        /// when converting float to byte array
        /// </summary>
        /// <param name="fdata"></param>
        /// <returns></returns>
        public static byte[] GetByteFromFloat(double fdata)
        {
            // The double is narrowed to a 4-byte float first, so precision beyond single is lost;
            // byte order follows BitConverter.IsLittleEndian of the host.
            byte[] float_byte = BitConverter.GetBytes((float)fdata);
            return float_byte;
        }

        /// <summary>
        /// when converting byte[0], byte[1], byte[2], byte[3] to float
        /// </summary>
        /// <param name="data0"></param>
        /// <param name="data1"></param>
        /// <param name="data2"></param>
        /// <param name="data3"></param>
        /// <returns></returns>
        public static float GetFloatFromByte(byte data0, byte data1, byte data2, byte data3)
        {
            // Bytes are reversed before conversion: data0 is treated as the most significant byte.
            // On a little-endian host GetFloatFromByte(b[3], b[2], b[1], b[0]) with b from
            // GetBytes(int) rebuilds the float whose bit pattern is that int.
            float u = BitConverter.ToSingle(new byte[] { data3, data2, data1, data0 }, 0);
            return u;
        }

        /// <summary>
        /// reset monitoring values
        /// </summary>
        /// <param name="baseObject"></param>
        /// <param name="extension">The extension of function block instance (ex:.Q)</param>
        public static void ResetMonitorableValues(this BasePlcObject baseObject, string extension = null)
        {
            // Only public instance properties declared on the concrete type are visited; inherited
            // monitorable properties are not reset here.
            foreach (var propertyInfo in baseObject.GetType().GetProperties(MonitoringPropertyFlag))
            {
                // For a StepCounter with an extension, only the first array-attributed property is
                // handled, then the loop ends.
                if (baseObject is StepCounter && !String.IsNullOrEmpty(extension))
                {
                    var monitorableValueAttribute = Attribute.GetCustomAttribute(propertyInfo, typeof(MonitorableArrayAttribute));
                    if (monitorableValueAttribute == null)
                        continue;

                    // Drops the leading character, so ".3" becomes "3" and resets index 3. The
                    // parameter itself is overwritten here, but the loop breaks right after.
                    extension = extension.Remove(0, 1);
                    int numericExtension;
                    if (Int32.TryParse(extension, NumberStyles.Integer, CultureInfo.CurrentCulture, out numericExtension))
                        propertyInfo.SetValue(baseObject, null, new object[] { numericExtension });
                    break;
                }

                //Array values
                var arrayAttribute = Attribute.GetCustomAttribute(propertyInfo, typeof(MonitorableArrayAttribute)) as MonitorableArrayAttribute;
                // Without an extension every slot of a StepCounter array property is set to null,
                // index 0 up to Length minus 1.
                if(arrayAttribute != null && baseObject is StepCounter)
                {
                    for (int f = 0; f < arrayAttribute.Length; f++)
                        propertyInfo.SetValue(baseObject, null, new object[] { f });
                }
                
                IEnumerable<Attribute> attributes = Attribute.GetCustomAttributes(propertyInfo, typeof(MonitorableValueAttribute));
                foreach (var attribute in attributes.OfType<MonitorableValueAttribute>())
                {
                    if (attribute != null)
                    {
                        // With an extension only the property whose attribute matches ".Extension"
                        // is cleared, and the method returns on the first match; without one every
                        // monitorable property is cleared.
                        if (!String.IsNullOrEmpty(extension))
                        {
                            if (!extension.Equals(String.Format(".{0}", attribute.Extension)))
                                continue;

                            var setMethodInfo = propertyInfo.GetSetMethod();
                            setMethodInfo.Invoke(baseObject, new object[] { null });
                            return;
                        }

                        var methodInfo = propertyInfo.GetSetMethod();
                        methodInfo.Invoke(baseObject, new object[] { null });
                    }
                }
            }
        }

        /// <summary>
        /// set monitorable values by using reflection
        /// </summary>
        /// <param name="baseObject"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool SetMonitorablePropertyValue(BasePlcObject baseObject, string value)
        {
            // An empty descriptor only matches attributes with an empty Extension, or the array
            // branch if an index can be parsed from it.
            return SetMonitorablePropertyValue(baseObject, string.Empty, value);
        }

        /// <summary>
        /// set monitorable values by using reflection
        /// </summary>
        /// <param name="baseObject"></param>
        /// <param name="descriptor">
        /// If descriptor is empty then try find first value
        /// Ex:     
        /// [MonitorableProperty("Q", TypeClass.BOOL)]
        /// public bool? IsExecuted { get; set; }
        /// 
        /// When we read Q value, descriptor value is empty. That's why, we try to find first Q return value.
        /// 
        /// If descriptor is not empty then try find the return value without first
        /// Ex:     
        /// [MonitorableProperty("DQ0", TypeClass.BOOL)]
        /// public bool? InvalidPairTransitionError { get; set; }
        /// [MonitorableProperty("DQ1", TypeClass.BOOL)]
        /// public bool? CircularDisplacementOverflow { get; set; }
        /// [MonitorableProperty("DQ2", TypeClass.BOOL)]
        /// public bool? FrequencyCompareOverflow { get; set; }
        /// 
        /// When we read DQ2 value, descriptor value is 'DQ2'.
        /// That's why, we looking for DQ2 in return values which contains 'Q'.
        /// </param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool SetMonitorablePropertyValue(BasePlcObject baseObject, string descriptor, string value)
        {
            var isSet = false;
            foreach (var propertyInfo in baseObject.GetType().GetProperties(MonitoringPropertyFlag))
            {
                //Arrays
                if (baseObject is ShiftBitRegister || baseObject is StepCounter)
                {
                    var arrayAttribute = Attribute.GetCustomAttribute(propertyInfo, typeof(MonitorableArrayAttribute));
                    int index;
                    if (arrayAttribute != null && AddressParser.ExtractLastIndexFromVariable(descriptor, out index))
                    {
                        var oldValue = propertyInfo.GetValue(baseObject, new object[] {index});
                        bool? changedValue = null;
                        // A null value clears the bit; any text other than "1", including "0",
                        // becomes false.
                        if(value != null)
                            changedValue = (value == "1");

                        // An unchanged bit is skipped, except on a ShiftBitRegister whose Value is
                        // null, where it is written anyway.
                        if(oldValue != null && oldValue.Equals(changedValue))
                        {
                            if (baseObject is ShiftBitRegister)
                            {
                                var regVal = ((ShiftBitRegister) baseObject).Value;
                                int? aValue = regVal.HasValue ? regVal.Value : (int?) null;
                                if (aValue.HasValue) continue;
                            }
                            else continue;
                        }

                        isSet = true;
                        baseObject.UnsubscribeAllPropertyChangedHandlers();
                        propertyInfo.SetValue(baseObject, changedValue, new object[] {index});
                        baseObject.SubscribeAllPropertyChangedHandlers();
                    }
                    continue;
                }
                IEnumerable<Attribute> attributes = Attribute.GetCustomAttributes(propertyInfo, typeof(MonitorableValueAttribute));
                foreach (var attribute in attributes.OfType<MonitorableValueAttribute>())
                {
                    // The first clause holds only when Extension is null or empty, since EndsWith
                    // of an empty string is always true. Otherwise the descriptor must end with
                    // "." plus the extension, so "%MW300.DQ2" matches DQ2 but not Q.
                    if (((String.IsNullOrEmpty(attribute.Extension) && descriptor.EndsWith(attribute.Extension ?? String.Empty)) || (descriptor.EndsWith(String.Format(".{0}", attribute.Extension)))))
                    {
                        var oldValue = propertyInfo.GetGetMethod().Invoke(baseObject, null);

                        object changedValue = null;
                        if (value != null)
                        {
                            var useDoubleWord = false;
                            var doubleWordFb = baseObject as IDoubleWordFunctionBlock;
                            // && binds tighter than ||: double word applies when the block is in
                            // double-word mode or the attribute's type class is ANY32 or
                            // ANY32_ASYNC.
                            if (doubleWordFb != null && doubleWordFb.UseDoubleWord || attribute.UseInDoubleWord)
                                useDoubleWord = true;
                            // Booleans come as "1"; anything else is false. The Parse calls throw
                            // on text that is not a number or is out of range.
                            if (propertyInfo.PropertyType == typeof (Nullable<Boolean>))
                                changedValue = (value == "1");
                            else if (propertyInfo.PropertyType == typeof(Nullable<Int32>))
                                changedValue = Int32.Parse(value, CultureInfo.InvariantCulture);
                            else if (propertyInfo.PropertyType == typeof(Nullable<UInt32>))
                                changedValue = useDoubleWord ? UInt32.Parse(value, CultureInfo.InvariantCulture) : UInt16.Parse(value, CultureInfo.InvariantCulture);
                            else if (propertyInfo.PropertyType == typeof(Nullable<Int16>))
                                changedValue = (Int16)UInt16.Parse(value, CultureInfo.InvariantCulture);
                            else if (propertyInfo.PropertyType == typeof(Nullable<UInt16>))
                                changedValue = UInt16.Parse(value, CultureInfo.InvariantCulture);
                            else if (propertyInfo.PropertyType == typeof(Nullable<Single>))
                            {
                                // The text is the float's raw 32-bit pattern as a signed integer,
                                // parsed with the current culture. For example "1065353216"
                                // (0x3F800000) gives 1.0 on a little-endian host.
                                var bytes = BitConverter.GetBytes(Int32.Parse(value));
                                changedValue = GetFloatFromByte(bytes[3], bytes[2], bytes[1], bytes[0]);
                            }
                            else
                                throw new InvalidOperationException("Unknown type => " + propertyInfo.PropertyType);
                        }

                        // Only the first matching attribute on a property is applied; an unchanged
                        // value stops here without reporting a change.
                        if (oldValue != null && oldValue.Equals(changedValue))
                            break;

                        isSet = true;
                        // When clearing to null the handlers are not detached, so the setter's
                        // notification goes out. When setting a value they are detached and then
                        // reattached.
                        if(changedValue != null)
                            baseObject.UnsubscribeAllPropertyChangedHandlers();
                        propertyInfo.GetSetMethod().Invoke(baseObject, new object[] { changedValue });
                        if(changedValue == null) break;
                        baseObject.SubscribeAllPropertyChangedHandlers();
                        break;
                    }
                }
            }
            // True if at least one property was written, counting clears to null.
            return isSet;
        }

        /// <summary>
        /// set monitorable values by using reflection
        /// </summary>
        /// <param name="baseObject"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool SetMonitorableFieldValue(BasePlcObject baseObject, string value)
        {
            return SetMonitorableFieldValue(baseObject, string.Empty, value);
        }

        /// <summary>
        /// set monitorable values by using reflection
        /// </summary>
        /// <param name="baseObject"></param>
        /// <param name="descriptor">
        /// If descriptor is empty then try find first value
        /// Ex:     
        /// [MonitorableField("Q", TypeClass.BOOL)]
        /// public bool? IsExecuted { get; set; }
        /// 
        /// When we read Q value, descriptor value is empty. That's why, we try to find first Q return value.
        /// 
        /// If descriptor is not empty then try find the return value without first
        /// Ex:     
        /// [MonitorableField("DQ0", TypeClass.BOOL)]
        /// public bool? InvalidPairTransitionError { get; set; }
        /// [MonitorableField("DQ1", TypeClass.BOOL)]
        /// public bool? CircularDisplacementOverflow { get; set; }
        /// [MonitorableField("DQ2", TypeClass.BOOL)]
        /// public bool? FrequencyCompareOverflow { get; set; }
        /// 
        /// When we read DQ2 value, descriptor value is 'DQ2'.
        /// That's why, we looking for DQ2 in return values which contains 'Q'.
        /// </param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool SetMonitorableFieldValue(BasePlcObject baseObject, string descriptor, string value)
        {
            var isSet = false;
            // Unlike the property version, this visits non-public instance fields including those
            // declared on base classes.
            foreach (var fieldInfo in baseObject.GetType().GetFields(MonitoringFieldFlag))
            {
                //Arrays
                if (baseObject is ShiftBitRegister || baseObject is StepCounter)
                {
                    var arrayAttribute = Attribute.GetCustomAttribute(fieldInfo, typeof(MonitorableArrayAttribute));
                    int index;
                    if (arrayAttribute != null && AddressParser.ExtractLastIndexFromVariable(descriptor, out index))
                    {
                        var array = (Array)fieldInfo.GetValue(baseObject);
                        var oldValue = array.GetValue(index);
                        bool? changedValue = null;
                        if (value != null)
                            changedValue = (value == "1");
                        
                        if (oldValue != null && oldValue.Equals(changedValue))
                        {
                            if (baseObject is ShiftBitRegister)
                            {
                                var regVal = ((ShiftBitRegister)baseObject).Value;
                                int? aValue = regVal.HasValue ? regVal.Value : (int?)null;
                                if (aValue.HasValue) continue;
                            }
                            else continue;
                        }

                        isSet = true;
                        // Array fields are written directly, so no property-changed notification
                        // is raised for them.
                        array.SetValue(changedValue, index);
                    }
                    continue;
                }
                IEnumerable<Attribute> attributes = Attribute.GetCustomAttributes(fieldInfo, typeof(MonitorableFieldAttribute));
                foreach (var attribute in attributes.OfType<MonitorableFieldAttribute>())
                {
                    // Uses the same matching rule as the property version: an empty Extension
                    // matches any descriptor, otherwise the descriptor must end with ".Extension".
                    if (((String.IsNullOrEmpty(attribute.Extension) && descriptor.EndsWith(attribute.Extension ?? String.Empty)) || (descriptor.EndsWith(String.Format(".{0}", attribute.Extension)))))
                    {
                        var oldValue = fieldInfo.GetValue(baseObject);
                        var response = false;
                        object changedValue = null;
                        if (value != null)
                        {
                            var useDoubleWord = false;
                            var doubleWordFb = baseObject as IDoubleWordFunctionBlock;
                            if (doubleWordFb != null && doubleWordFb.UseDoubleWord || attribute.UseInDoubleWord)
                                useDoubleWord = true;
                            if (fieldInfo.FieldType == typeof(Nullable<Boolean>))
                            {
                                // Only "1" and "0" are accepted; any other text leaves the field
                                // unchanged.
                                response = true;
                                if (value == "1")
                                    changedValue = true;
                                else if (value == "0")
                                    changedValue = false;
                                else
                                    response = false;
                            }
                            else if (fieldInfo.FieldType == typeof(Nullable<Int32>))
                            {
                                Int32 temp;
                                response = Int32.TryParse(value, NumberStyles.Integer, CultureInfo.CurrentCulture,
                                                              out temp);
                                // When TryParse fails temp is 0, but response stays false, so the
                                // zero is never written.
                                changedValue = temp;
                            }
                            else if (fieldInfo.FieldType == typeof(Nullable<UInt32>))
                            {
                                if (useDoubleWord)
                                {
                                    UInt32 temp;
                                    response = UInt32.TryParse(value, NumberStyles.Integer, CultureInfo.CurrentCulture,
                                                               out temp);
                                    changedValue = temp;
                                }
                                else
                                {
                                    UInt16 temp;
                                    response = UInt16.TryParse(value, NumberStyles.Integer, CultureInfo.CurrentCulture,
                                                               out temp);
                                    // In word mode the value must fit 0..65535, and it is widened
                                    // so the field still receives a UInt32.
                                    changedValue = Convert.ToUInt32(temp);
                                }
                            }
                            else if (fieldInfo.FieldType == typeof(Nullable<Int16>))
                            {
                                Int16 temp;
                                response = Int16.TryParse(value, NumberStyles.Integer, CultureInfo.CurrentCulture,
                                                              out temp);
                                changedValue = temp;
                            }
                            else if (fieldInfo.FieldType == typeof(Nullable<UInt16>))
                            {
                                UInt16 temp;
                                response = UInt16.TryParse(value, NumberStyles.Integer, CultureInfo.CurrentCulture,
                                                               out temp);
                                changedValue = temp;
                            }
                            else if (fieldInfo.FieldType == typeof(Nullable<Single>))
                            {
                                Int32 temp;
                                // NumberStyles.Float also admits a decimal point or exponent, but
                                // Int32.TryParse still fails unless the value is integral. The
                                // integer is the float's bit pattern, as in the property version.
                                response = Int32.TryParse(value, NumberStyles.Float,
                                                               CultureInfo.CurrentCulture, out temp);
                                if(response)
                                {
                                    var bytes = BitConverter.GetBytes(temp);
                                    changedValue = GetFloatFromByte(bytes[3], bytes[2], bytes[1], bytes[0]);
                                }
                            }
                            else
                                throw new InvalidOperationException("Unknown type => " + fieldInfo.FieldType);
                        }

                        if (response)
                        {
                            if (oldValue == null || !oldValue.Equals(changedValue))
                            {
                                var pulseTrainOutput = baseObject as PulseTrainOutput;
                                if (pulseTrainOutput != null)
                                {
                                    // For a PulseTrainOutput, RuntimePreset is written only if it
                                    // parses as UInt16 and IsValidPreset accepts it; invalid
                                    // presets are dropped silently.
                                    if (attribute.PropertyName.Equals("RuntimePreset"))
                                    {
                                        UInt16 preset;
                                        if (UInt16.TryParse(changedValue.ToString(), out preset) && pulseTrainOutput.IsValidPreset(preset))
                                        {
                                            isSet = true;
                                            fieldInfo.SetValue(baseObject, changedValue);
                                        }
                                    }
                                    else
                                    {
                                        isSet = true;
                                        fieldInfo.SetValue(baseObject, changedValue);
                                    }
                                }
                                else
                                {
                                    isSet = true;
                                    fieldInfo.SetValue(baseObject, changedValue);
                                }
                            }
                        }

                        // isSet accumulates across fields, so once any earlier field was written,
                        // a later matching field raises the notification even if it did not
                        // change.
                        if (!isSet)
                            break;

                        // Fields are written without setters, so the change is announced here
                        // under the attribute's PropertyName.
                        baseObject.RaisePropertyChanged(attribute.PropertyName, false, true);
                        break;
                    }
                }
            }
            return isSet;
        }

        /// <summary>
        /// Get monitorable value for all base plc entities.
        /// 
        /// We defined basePlcObject.Address (%MW300)
        /// We won't define fullAddress (%MW300.Q).
        /// MonitoringManager create fullAddress from basePlcObject.Address and return value descriptor from HMI.
        /// Ex:
        ///     baseObject.Address = %MW300
        ///     attribute.Descriptor = Q
        ///     fullAddress = %MW300.Q
        ///     We control fullAddress parameter is same as (%MW300.Q).
        ///     
        /// reset the previous values for function block
        /// Ex:
        ///     We have Timer function block and counter function block.
        ///     Timer Q and CU is same.
        ///     Counter Q and PT is same.
        ///     When we read Timer, we get DutyTime and ElapsedTime.
        ///     But when we read Counter, we get just Q
        /// </summary>
        /// <param name="baseObject"></param>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public static string GetMonitorableValue(this BasePlcObject baseObject, string propertyName)
        {
            string functionBlockExtension;
            return GetMonitorableValue(baseObject, propertyName, out functionBlockExtension);
        }

        /// <summary>
        /// Get monitorable value for all base plc entities.
        /// 
        /// We defined basePlcObject.Address (%MW300)
        /// We won't define fullAddress (%MW300.Q).
        /// MonitoringManager create fullAddress from basePlcObject.Address and return value descriptor from HMI.
        /// Ex:
        ///     baseObject.Address = %MW300
        ///     attribute.Descriptor = Q
        ///     fullAddress = %MW300.Q
        ///     We control fullAddress parameter is same as (%MW300.Q).
        ///     
        /// reset the previous values for function block
        /// Ex:
        ///     We have Timer function block and counter function block.
        ///     Timer Q and CU is same.
        ///     Counter Q and PT is same.
        ///     When we read Timer, we get DutyTime and ElapsedTime.
        ///     But when we read Counter, we get just Q
        ///     
        /// We return functionBlockExtension value. (Ex: CU,PT)
        /// </summary>
        /// <param name="baseObject"></param>
        /// <param name="propertyName"></param>
        /// <param name="functionBlockExtension">Function block value extension</param>
        /// <returns></returns>
        public static string GetMonitorableValue(this BasePlcObject baseObject, string propertyName, out string functionBlockExtension)
        {
            var stepCounter = baseObject as StepCounter;
            if (stepCounter != null)
            {
                functionBlockExtension = string.Empty;
                if (propertyName == "CurrentStep")
                {
                    // For a StepCounter the current step index is returned through the out
                    // parameter, and the value is always "1".
                    functionBlockExtension = stepCounter.CurrentStep.ToString();
                    return "1";
                }
                return string.Empty;
            }

            var shiftRegister = baseObject as ShiftBitRegister;
            if (shiftRegister != null)
            {
                functionBlockExtension = string.Empty;
                if (propertyName == "Value")
                {
                    functionBlockExtension = shiftRegister.LastWritenBit.ToString(CultureInfo.InvariantCulture);
                    // Reports the last written bit: its index goes out through the out parameter
                    // and its value is "1" or "0"; a null bit reads as "0".
                    return (shiftRegister[shiftRegister.LastWritenBit] != null && shiftRegister[shiftRegister.LastWritenBit].Value) ? "1" : "0";
                }
                return string.Empty;
            }

            functionBlockExtension = string.Empty;
            foreach (var propertyInfo in baseObject.GetType().GetProperties(MonitoringPropertyFlag))
            {
                IEnumerable<Attribute> attributes = Attribute.GetCustomAttributes(propertyInfo, typeof(MonitorableValueAttribute));
                foreach (var attribute in attributes.OfType<MonitorableValueAttribute>())
                {
                    if (attribute.PropertyName.Equals(propertyName))
                    {
                        functionBlockExtension = attribute.Extension;
                        var returnVal = propertyInfo.GetGetMethod().Invoke(baseObject, null);

                        if (propertyInfo.PropertyType == typeof(Nullable<Boolean>))
                        {
                            var response = returnVal as bool?;
                            // A null boolean is reported as "0", the same as false.
                            return response != null && (bool)response ? "1" : "0";
                        }
                        if (propertyInfo.PropertyType == typeof(Nullable<Single>))
                        {
                            var response = returnVal as float?;
                            if (response != null && float.IsNaN((float)response))
                            {
                                // NaN is written using the current culture's NaN symbol, not as a
                                // bit pattern.
                                return float.NaN.ToString();
                            }
                                       
                            // A null float is sent as the bit pattern of 0.0. The two 16-bit
                            // halves are joined high word first; for example 1.0f gives 0x3F80 <<
                            // 16 + 0 = 1065353216. Patterns with the top bit set come out negative
                            // because the result is an int.
                            var bytes = GetByteFromFloat(response ?? 0);
                            int returnValue = BitConverter.ToUInt16(bytes, 2);
                            returnValue = (returnValue << 16);
                            returnValue = returnValue + BitConverter.ToUInt16(bytes, 0);
                            return returnValue.ToString(CultureInfo.InvariantCulture);
                        }
                        // Other types use ToString with the current culture; null gives an empty
                        // string.
                        return (returnVal == null) ? string.Empty : returnVal.ToString();
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// get monitorable attribute on fullAddress
        /// </summary>
        /// <param name="baseObject"></param>
        /// <param name="fullAddress">Ex: '%MW300.Q'</param>
        /// <returns></returns>
        public static MonitorableValueAttribute GetMonitorableAttribute(BasePlcObject baseObject, string fullAddress)
        {
            if (String.IsNullOrEmpty(fullAddress))
                return null;

            foreach (var propertyInfo in baseObject.GetType().GetProperties(MonitoringPropertyFlag))
            {
                IEnumerable<Attribute> attributes = Attribute.GetCustomAttributes(propertyInfo, typeof(MonitorableValueAttribute));
                foreach (var attribute in attributes.OfType<MonitorableValueAttribute>())
                {
                    // Exact, case-sensitive match of Address + "." + Extension, for example
                    // "%MW300" and "Q" matching "%MW300.Q".
                    if (fullAddress == String.Format("{0}.{1}", baseObject.Address, attribute.Extension))
                        return attribute;
                }
            }
            return null;
        }
    }
}
