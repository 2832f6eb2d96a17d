// Stand-in for Prism's CollectionExtensions (Microsoft.Practices.Prism), which no registry here
// serves: only AddRange, the one member this library calls.
using System.Collections.Generic;

namespace Microsoft.Practices.Prism
{
    public static class CollectionExtensions
    {
        public static ICollection<T> AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                collection.Add(item);
            }
            return collection;
        }
    }
}
