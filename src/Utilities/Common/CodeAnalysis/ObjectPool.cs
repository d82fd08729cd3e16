/*
 * Hands out objects from a concurrent bag and calls the factory only when the bag is empty; Free
 * puts items back, with no size cap and no reset.
 */
using System;
using System.Collections.Concurrent;

namespace Utilities.Common.CodeAnalysis
{
    /// <summary>
    /// A pool of reusable objects.
    /// </summary>
    public sealed class ObjectPool<T> where T : class
    {
        private readonly ConcurrentBag<T> items = new ConcurrentBag<T>();

        private readonly Func<T> factory;

        public ObjectPool(Func<T> factory)
        {
            this.factory = factory;
        }

        public T Allocate() => items.TryTake(out var item) ? item : factory();

        public void Free(T item) => items.Add(item);
    }
}
