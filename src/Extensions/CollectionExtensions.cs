/*
 * Adds each item of a sequence to a hash set. A null sequence is ignored, and duplicates are
 * dropped by HashSet.Add.
 */
using System.Collections.Generic;

namespace Messages.Extensions
{
    public static class CollectionExtensions
    {
        public static void AddRange<T>(this HashSet<T> set, IEnumerable<T> collection)
        {
            if (collection == null)
            {
                return;
            }

            foreach (var item in collection)
            {
                set.Add(item);
            }
        }
    }
}
