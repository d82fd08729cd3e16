using System.Collections.Generic;

namespace Utilities.Common.CodeAnalysis
{
    /// <summary>
    /// Pools shared by the whole process, one per type.
    /// </summary>
    public static class SharedPools
    {
        public static ObjectPool<T> Default<T>() where T : class, new() => DefaultPool<T>.Instance;

        /// <summary>
        /// Takes a dictionary from the pool, emptied.
        /// </summary>
        public static Dictionary<TKey, TValue> AllocateAndClear<TKey, TValue>(this ObjectPool<Dictionary<TKey, TValue>> pool)
        {
            var dictionary = pool.Allocate();
            dictionary.Clear();
            return dictionary;
        }

        /// <summary>
        /// Empties the dictionary and gives it back to the pool.
        /// </summary>
        public static void ClearAndFree<TKey, TValue>(this ObjectPool<Dictionary<TKey, TValue>> pool, Dictionary<TKey, TValue> dictionary)
        {
            dictionary.Clear();
            pool.Free(dictionary);
        }

        private static class DefaultPool<T> where T : class, new()
        {
            public static readonly ObjectPool<T> Instance = new ObjectPool<T>(() => new T());
        }
    }
}
