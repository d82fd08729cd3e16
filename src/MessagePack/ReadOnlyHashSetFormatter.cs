/*
 * MessagePack formatter that writes any read-only string collection as an array and reads it back
 * into a HashSet. The set uses a comparer obtained from the given StringComparison, which defaults
 * to current-culture. The base class calls Create, then Add for each element, then Complete.
 */
using MessagePack.Formatters;
using System;
using System.Collections.Generic;
using Utilities.Common.Extensions;

namespace Messages.Formatters
{
    public sealed class ReadOnlyHashSetFormatter
        : CollectionFormatterBase<string, HashSet<string>,
            IEnumerator<string>, IReadOnlyCollection<string>>
    {
        private StringComparison _stringComparison;

        public ReadOnlyHashSetFormatter() : this(StringComparison.CurrentCulture) { }

        public ReadOnlyHashSetFormatter(StringComparison stringComparison)
        {
            _stringComparison = stringComparison;
        }

        protected override int? GetCount(IReadOnlyCollection<string> sequence) => sequence.Count;

        protected override void Add(HashSet<string> collection, int index, string value)
        {
            // HashSet.Add ignores duplicates, so an array ["a","a"] reads back as one element and
            // the collection can come back smaller than it was written.
            collection.Add(value);
        }

        protected override IReadOnlyCollection<string> Complete(HashSet<string> intermediateCollection)
        {
            return intermediateCollection;
        }

        protected override HashSet<string> Create(int count) => new HashSet<string>(_stringComparison.GetComparer());

        protected override IEnumerator<string> GetSourceEnumerator(IReadOnlyCollection<string> source) =>
            source.GetEnumerator();
    }
}
