/*
 * Value-type key pairing a string value with an issue type. Value is compared ignoring case, and
 * BlackBox is treated as Vulnerability, so keys differing only in those ways are equal and hash
 * alike.
 */
using System;
using Messages.DataContracts.Enums;
using MessagePack;
using Utilities.Common;
using Utilities.Common.Extensions;

namespace Messages.DataContracts
{
    [MessagePackObject]
    public struct IssueTypeKey : IEquatable<IssueTypeKey>
    {
        public IssueTypeKey(string value, IssueType type)
        {
            this.Value = value;
            this.Type = type;
        }

        [Key(0)]
        public string Value { get; }

        [Key(1)]
        public IssueType Type { get; }

        public override int GetHashCode()
        {
            // The type is mapped before hashing so that the hash agrees with Equals; hashing the
            // raw type would give equal keys different hashes.
            var newIssueType = this.Type;
            // Needed for cases when SAST issues are loaded from older versions
            if (newIssueType == IssueType.BlackBox)
            {
                newIssueType = IssueType.Vulnerability;
            }

            return new HashCode(newIssueType.GetHashCode())
                                .Add(this.Value, StringComparer.OrdinalIgnoreCase);
        }

        public bool Equals(IssueTypeKey other)
        {
            var thisIssueType = this.Type;
            var otherIssueType = other.Type;

            // Needed for cases when SAST issues are loaded from older versions
            if (thisIssueType == IssueType.BlackBox)
            {
                thisIssueType = IssueType.Vulnerability;
            }

            if (otherIssueType == IssueType.BlackBox)
            {
                otherIssueType = IssueType.Vulnerability;
            }

            // For example, ("xss", BlackBox) equals ("XSS", Vulnerability).
            return thisIssueType == otherIssueType
                && this.Value.OrdinalIgnoreCaseEquals(other.Value);
        }
    }
}
