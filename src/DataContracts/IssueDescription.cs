/*
 * Issue description whose localized texts are DescriptionValue entries keyed by locale id, with a
 * lookup that falls back when the requested locale is missing.
 */
using System.Collections.Generic;
using System.Linq;
using Messages.DataContracts.Enums;
using MessagePack;
using System.Collections.Immutable;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Utilities.Common.Extensions;

namespace Messages.DataContracts
{
    [MessagePackObject]
    public sealed class IssueDescription : IssueDescriptionBase
    {
        /// <summary>
        /// Locale id of US English, used as the first fallback.
        /// </summary>
        const int lcidEnUs = 1033;

        [SerializationConstructor]
        [JsonConstructor]
        public IssueDescription(
            string key,
            IssueType issueType,
            IReadOnlyDictionary<int, DescriptionValue> values) : base(key, issueType)
        {
            this.Values = values;
        }

        [Key(2)]
        public IReadOnlyDictionary<int, DescriptionValue> Values { get; }

        [IgnoreMember]
        public override DescriptionBaseValue this[int lcid]
        {
            // Order: the exact lcid, then 1033, then the first entry the dictionary enumerates; a
            // null or empty Values gives null. With entries for 1049 and 1033, asking for 1031
            // returns the 1033 value.
            get
            {
                DescriptionBaseValue value = null;
                if (!this.Values.IsNullOrEmpty())
                {
                    if (this.Values.TryGetValue(lcid, out var v))
                    {
                        value = v;
                    }
                    else if (lcid != lcidEnUs && this.Values.TryGetValue(lcidEnUs, out v))
                    {
                        value = v;
                    }
                    else
                    {
                        value = this.Values.First().Value;
                    }
                }

                return value;
            }
        }
    }
}
