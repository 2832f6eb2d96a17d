using System;
using System.Collections;
using System.Reflection;
using System.Runtime.Serialization;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonHelper
{
    public static class ReflectionHelper
    {
        /// <summary>
        /// Creates an instance through its parameterless constructor, public or not; null when
        /// the type has none or the constructor throws.
        /// </summary>
        public static object Instanciate(Type type)
        {
            try
            {
                return Activator.CreateInstance(type, true);
            }
            catch (MissingMethodException)
            {
                return null;
            }
            catch (TargetInvocationException)
            {
                return null;
            }
        }

        /// <summary>
        /// Copies every field of the source, down its whole class chain, into a new instance of
        /// the same type. Event handlers are not copied, so the copy starts with no subscriber.
        /// A list is not shared: the copy keeps the list its constructor made (or gets a new
        /// one) holding the same items, except a list of handlers, which stays empty. Other
        /// reference fields are shared with the source.
        /// </summary>
        public static T Clone<T>(this T source)
        {
            if (source == null)
            {
                return default(T);
            }
            Type type = source.GetType();
            object copy = Instanciate(type) ?? FormatterServices.GetUninitializedObject(type);
            for (Type current = type; current != null; current = current.BaseType)
            {
                foreach (FieldInfo field in current.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (typeof(Delegate).IsAssignableFrom(field.FieldType))
                    {
                        continue;
                    }
                    object value = field.GetValue(source);
                    IList list = value as IList;
                    if (list != null && !(value is Array))
                    {
                        IList target = field.GetValue(copy) as IList;
                        if (target == null || ReferenceEquals(target, list))
                        {
                            target = (IList)Activator.CreateInstance(value.GetType());
                        }
                        target.Clear();
                        Type listType = value.GetType();
                        bool holdsHandlers = listType.IsGenericType && typeof(Delegate).IsAssignableFrom(listType.GetGenericArguments()[0]);
                        if (!holdsHandlers)
                        {
                            foreach (object item in list)
                            {
                                target.Add(item);
                            }
                        }
                        value = target;
                    }
                    field.SetValue(copy, value);
                }
            }
            return (T)copy;
        }
    }

    public static class StringComparisonExtensions
    {
        public static bool Contains(this string source, string value, StringComparison comparison)
        {
            return source.IndexOf(value, comparison) >= 0;
        }
    }

    public static class ConvertValueHelper
    {
        /// <summary>
        /// The value a filter takes while filtering is off.
        /// </summary>
        public const string FilteringDefaultValue = "0";
    }
}
