/*
 * Reads an IssueBase from JSON. It loads the object, reads its Class property as an IssueType and
 * converts the same JObject to the matching concrete issue class.
 */
using Messages.DataContracts;
using Messages.DataContracts.Enums;
using Newtonsoft.Json.Linq;
using Utilities.Common.Json.Converters;

namespace Messages.JsonConverters
{
    public class IssueConverter : CustomJsonConverter<IssueBase>
    {
        protected override IssueBase Create(System.Type objectType, JObject jsonObject)
        {
            // If the Class property is missing, the indexer yields null and ToObject fails here;
            // the value must also convert to an IssueType.
            var issueClass = jsonObject["Class"].ToObject<IssueType>();
            
            switch (issueClass)
            {
                case IssueType.Weakness:
                    return jsonObject.ToObject<IssueWeakness>();
                case IssueType.Vulnerability:
                    return jsonObject.ToObject<IssueVulnerability>();
                case IssueType.Configuration:
                    return jsonObject.ToObject<IssueConfiguration>();
                case IssueType.Fingerprint:
                    return jsonObject.ToObject<IssueFingerprint>();
                case IssueType.BlackBox:
                    return jsonObject.ToObject<IssueBlackBox>();
                case IssueType.YaraMatch:
                    return jsonObject.ToObject<IssueYaraMatch>();
                // Any IssueType value not listed above produces a null issue instead of an
                // exception.
                default:
                    return null;
            }
        }
    }
}
