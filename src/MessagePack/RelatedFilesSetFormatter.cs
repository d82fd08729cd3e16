/*
 * MessagePack formatter for a map from string keys to string sets, written as a MessagePack map
 * whose values go through ReadOnlyHashSetFormatter. Keys use the string formatter from the passed
 * resolver. One StringComparison drives both the outer dictionary's key comparer and each inner
 * set's comparer.
 */
using System;
using System.Collections.Generic;
using MessagePack;
using MessagePack.Formatters;
using Utilities.Common.Extensions;

namespace Messages.Formatters
{
    public sealed class RelatedFilesSetFormatter
        : IMessagePackFormatter<IReadOnlyDictionary<string, IReadOnlyCollection<string>>>
    {
        private readonly ReadOnlyHashSetFormatter _valueFormatter;
        private StringComparison _stringComparison;

        public RelatedFilesSetFormatter() : this(StringComparison.CurrentCulture) { }

        public RelatedFilesSetFormatter(StringComparison stringComparison)
        {
            _stringComparison = stringComparison;
            _valueFormatter = new ReadOnlyHashSetFormatter(_stringComparison);
        }

        public int Serialize(
            ref byte[] bytes,
            int offset,
            IReadOnlyDictionary<string, IReadOnlyCollection<string>> value,
            IFormatterResolver formatterResolver
        )
        {
            if (value == null)
            {
                return MessagePackBinary.WriteNil(ref bytes, offset);
            }

            var keyFormatter = formatterResolver.GetFormatterWithVerify<string>();
            // The starting offset is kept so the method can return the total bytes written as
            // offset minus startOffset.
            var startOffset = offset;
            // The header declares value.Count entries, so the loop must write exactly that many
            // key and value pairs.
            offset += MessagePackBinary.WriteMapHeader(ref bytes, offset, value.Count);
            foreach (var pair in value)
            {
                // Each key is written immediately before its set, as a MessagePack map requires.
                offset += keyFormatter.Serialize(ref bytes, offset, pair.Key, formatterResolver);
                offset += _valueFormatter.
                    Serialize(ref bytes, offset, pair.Value, formatterResolver);
            }
            return offset - startOffset;
        }

        public IReadOnlyDictionary<string, IReadOnlyCollection<string>> Deserialize(
            byte[] bytes,
            int offset,
            IFormatterResolver formatterResolver,
            out int readSize
        )
        {
            if (MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var keyFormatter = formatterResolver.GetFormatterWithVerify<string>();
            var startOffset = offset;
            // readSize first holds the header's byte length; it is reused for each element and set
            // to the overall total at the end.
            var len = MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            // len from the header presizes the dictionary, which uses the configured comparer for
            // keys.
            Dictionary<string, IReadOnlyCollection<string>> result =
                new Dictionary<string, IReadOnlyCollection<string>>(len, 
                    _stringComparison.GetComparer());
            for (int i = 0; i < len; i++)
            {
                var key = keyFormatter.Deserialize(bytes, offset, formatterResolver, out readSize);
                offset += readSize;
                var value = _valueFormatter.Deserialize(bytes, offset, formatterResolver, out readSize);
                offset += readSize;

                // Add throws on a key that repeats as the comparer judges it.
                result.Add(key, value);
            }
            // Total consumed bytes: the map header plus every key and set.
            readSize = offset - startOffset;
            return result;
        }
    }
}
