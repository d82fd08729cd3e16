/*
 * Issue description whose localized texts are FingerprintDescriptionValue entries keyed by locale
 * id. The lookup has a single fallback, unlike the one in IssueDescription.
 */
using System.Collections.Generic;
using System.Linq;
using MessagePack;
using System.Collections.Immutable;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Messages.DataContracts
{
    [MessagePackObject]
    public sealed class IssueFingerprintDescription : IssueDescriptionBase
    {
        [SerializationConstructor]
        [JsonConstructor]
        public IssueFingerprintDescription(
            string key,
            Enums.IssueType issueType,
            IReadOnlyDictionary<int, FingerprintDescriptionValue> values) : base(key, issueType)
        {
            this.Values = values;
        }

        [Key(2)]
        public IReadOnlyDictionary<int, FingerprintDescriptionValue> Values { get; }

        [IgnoreMember]
        public override DescriptionBaseValue this[int lcid]
        {
            // Returns the exact locale's value, or else whatever value the dictionary enumerates
            // first, with no US English step; both a null and an empty dictionary give null.
            get
            {
                if (this.Values != null)
                {
                    if (this.Values.TryGetValue(lcid, out var value))
                    {
                        return value;
                    }
                    else
                    {
                        return this.Values.Values.FirstOrDefault();
                    }
                }

                return null;
            }
        }
    }
}
