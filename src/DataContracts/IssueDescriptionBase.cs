/*
 * Abstract base for issue descriptions identified by a key that joins the issue type and a
 * per-issue key, with static helpers that build and split such keys. Subclasses supply a localized
 * value for each locale id through the indexer. Json.NET and MessagePack go through the custom
 * converter and formatter types named on the class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Messages.DataContracts.Enums;
using Messages.JsonConverters;
using Messages.Formatters;
using MessagePack;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Immutable;
using System.Diagnostics;

namespace Messages.DataContracts
{
    [DebuggerDisplay("Key={Key}, IssueType={IssueType}")]
    [Newtonsoft.Json.JsonConverter(typeof(IssueDescriptionConverter))]
    [MessagePack.MessagePackFormatter(typeof(IssueDescriptionFormatter))]
    [MessagePackObject]
    public abstract class IssueDescriptionBase : ILocalizedIssueDescription
    {
        /// <summary>
        /// A fingerprint issue yields one key for each of its fingerprint ids, a yara match is
        /// keyed on its rule name, and any other issue on its Type string.
        /// </summary>
        public static string[] GetKeys(IssueBase issue)
        {
            if (issue is IssueFingerprint fp)
            {
                return fp
                    .FingerprintIds
                    .Select(x => IssueDescriptionBase.GetKey(fp.IssueType, x))
                    .ToArray();
            }
            else if (issue is IssueYaraMatch yaraMatch)
            {
                return new[] { IssueDescriptionBase.GetKey(issue.IssueType, yaraMatch.RuleName) };
            }
            else
            {
                return new[] { IssueDescriptionBase.GetKey(issue.IssueType, issue.Type) };
            }
        }

        public static string GetKey(IssueType issueType, string issueKey)
        {
            // Joins the enum name and the key with a dash, so Vulnerability and "XSS" give
            // "Vulnerability-XSS".
            return string.Format("{0}-{1}", issueType, issueKey);
        }

        public static string GetKey(IssueTypeKey issueTypeKey)
        {
            var issueType = issueTypeKey.Type;
            var key = issueTypeKey.Value;
            return IssueDescriptionBase.GetKey(issueType, key);
        }

        /// <summary>
        /// Drops everything up to and including the first dash, so "Vulnerability-XSS" gives "XSS"
        /// and later dashes survive; input with no dash, or with a dash at position 0, is returned
        /// unchanged.
        /// </summary>
        public static string GetIssueKey(string issueKey)
        {
            var index = issueKey.IndexOf('-');
            if (index > 0)
            {
                return issueKey.Remove(0, index + 1);
            }

            return issueKey;
        }

#pragma warning disable CA1801 // Review unused parameters
        public IssueDescriptionBase(
                    string key,
            IssueType issueType)
        {
            this.Key = key;
            this.IssueType = issueType;
        }
#pragma warning restore CA1801 // Review unused parameters

        [Key(0)]
        public string Key { get; }

        [Key(1)]
        public IssueType IssueType { get; }

        [IgnoreMember]
        public abstract DescriptionBaseValue this[int lcid] { get; }
    }
}
