/*
 * MessagePack formatter for string-keyed dictionaries. The dictionary it rebuilds compares keys
 * with a comparer obtained from the given StringComparison, which defaults to current-culture. The
 * base class reads and writes the map and calls Create, Add for each entry and Complete in turn.
 */
using MessagePack;
using MessagePack.Formatters;
using System;
using System.Collections.Generic;
using Utilities.Common.Extensions;

namespace Messages.Formatters
{
    public sealed class DictionaryFormatter<T>
    : DictionaryFormatterBase<string, T, Dictionary<string, T>, IEnumerator<KeyValuePair<string, T>>, Dictionary<string, T>>
    {
        private StringComparison _stringComparison;

        public DictionaryFormatter() : this(StringComparison.CurrentCulture) { }

        public DictionaryFormatter(StringComparison stringComparison)
        {
            _stringComparison = stringComparison;
        }

        protected override void Add(
            Dictionary<string, T> collection,
            int index,
            string key,
            T value)
        {
            // Dictionary.Add throws if a key is already present as the comparer judges it, so keys
            // that differ only in ways the comparison ignores cannot both be read.
            collection.Add(key, value);
        }

        protected override Dictionary<string, T> Complete(Dictionary<string, T> intermediateCollection)
        {
            return intermediateCollection;
        }

        /// <summary>
        /// count is the map's entry count from the wire, used to presize the dictionary.
        /// </summary>
        protected override Dictionary<string, T> Create(int count) =>
            new Dictionary<string, T>(count, _stringComparison.GetComparer());

        protected override IEnumerator<KeyValuePair<string, T>> GetSourceEnumerator(Dictionary<string, T> source) =>
            source.GetEnumerator();
    }
}
