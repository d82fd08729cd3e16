/*
 * Immutable pattern record that MessagePack rebuilds through its constructor, with keys 0 to 4
 * fixing field order. Equality and hashing use Key, Pattern, FilenameWildcard and the language
 * flags, with ordinal string comparison. DataFormat is left out of both, so two patterns that
 * differ only in format are equal. ToString shows the key and the format.
 */
#region 5.0.0.0+
using System;
using MessagePack;
using Newtonsoft.Json;
using Utilities.Common.Extensions;
using Messages.AI2;
using Utilities.Common;

namespace Messages.DataContracts
{   
    [MessagePackObject]
    public sealed class PmPattern : IEquatable<PmPattern>
    {
        [SerializationConstructor]
        public PmPattern(string key, string pattern, string filenameWildcard, ProgrammingLanguages programmingLanguages, DataFormat dataFormat)
        {
            Key = key;
            Pattern = pattern;
            FilenameWildcard = filenameWildcard;
            ProgrammingLanguages = programmingLanguages;
            DataFormat = dataFormat;
        }

        [Key(0)]
        public string Key { get; }

        [Key(1)]
        public string Pattern { get; }

        [Key(2)]
        public string FilenameWildcard { get; }

        [Key(3)]
        public ProgrammingLanguages ProgrammingLanguages { get; }

        [Key(4)]
        public DataFormat DataFormat { get; }

        /// <summary>
        /// Mixes the same four fields that Equals compares; keep the two in step, or equal patterns
        /// could hash differently.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = new HashCode(Key, StringComparer.Ordinal);
            hash = hash.Add(Pattern, StringComparer.Ordinal);
            hash = hash.Add(FilenameWildcard, StringComparer.Ordinal);
            hash = hash.Add((int)ProgrammingLanguages);
                
            return hash;
        }

        /// <summary>
        /// A null other gives false; the cheap enum comparison runs before the ordinal string
        /// checks.
        /// </summary>
        public bool Equals(PmPattern other)
        {
            return other != null
                   && ProgrammingLanguages == other.ProgrammingLanguages
                   && Key.OrdinalEquals(other.Key)
                   && Pattern.OrdinalEquals(other.Pattern)
                   && FilenameWildcard.OrdinalEquals(other.FilenameWildcard);
        }

        public override string ToString()
        {
            return string.Format("{0}; ({1})", Key, DataFormat);
        }
    }
}
#endregion
