using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonHelper.Exceptions
{
    public static class DeepCopyHelper
    {
        /// <summary>
        /// A new collection holding a clone of each item that can be cloned, and the item itself
        /// otherwise (strings and values).
        /// </summary>
        public static ObservableCollection<T> DeepCopy<T>(this IEnumerable<T> source)
        {
            if (source == null)
            {
                return new ObservableCollection<T>();
            }
            return new ObservableCollection<T>(source.ToList().Select(item => item is ICloneable cloneable && !(item is string) ? (T)cloneable.Clone() : item));
        }
    }
}
