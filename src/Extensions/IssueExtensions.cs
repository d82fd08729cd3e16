/*
 * Serializes issues to MessagePack together with a project id, reads them back, and derives file,
 * novelty and grouping values from issues. Packing writes a two-element array holding the Guid and
 * then either one issue or an array of issues. Each issue is serialized as the concrete type that
 * IssueBase.SealedHeirs maps its IssueType to, and issues with unmapped types are written as nil
 * or left out. Unpacking walks the same layout by byte offsets and peeks each issue's IssueType
 * through MessagePackBinaryEx.GetPropertyOffset to pick the concrete type before deserializing
 * only that issue's bytes. The remaining helpers read fields of the issue subclasses to pick a
 * vulnerable file, a source file or a parent grouping key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Messages.DataContracts;
using Messages.DataContracts.Enums;
using MessagePack;
using Utilities.Common.Extensions;
using IssueTypeData = Messages.DataContracts.Enums.IssueType;

namespace Messages.Extensions
{
    public static class IssueExtensions
    {
        public static (byte[] Data, long Length) PackIssue(this IssueBase issue, Guid projectId)
        {
            var stream = new MemoryStream();
            // The layout is [projectId, issue], with nil in the second slot when the IssueType has
            // no SealedHeirs entry; UnpackIssue reads exactly this shape.
            MessagePackBinary.WriteArrayHeader(stream, 2);
            MessagePackSerializer.Serialize(stream, projectId);
            if (IssueBase.SealedHeirs.TryGetValue(issue.IssueType, out var issueType))
                MessagePackSerializer.NonGeneric.Serialize(issueType, stream, issue);
            else
                MessagePackBinary.WriteNil(stream);
            // Returns the stream's buffer together with the written length from GetInternalBuffer,
            // so consumers should read by Length.
            return (stream.GetInternalBuffer(out var length, true), length);
        }

        /// <summary>
        /// Writes [projectId, [issue, ...]] in the layout UnpackIssues reads. The inner array
        /// header must hold the element count before the elements, so a collection is counted first
        /// and its issues are written straight into the stream. Any other enumerable is enumerated
        /// once into a side buffer, and its header is written after the count is known.
        /// </summary>
        public static (byte[] Data, long Length) PackIssues(this IEnumerable<IssueBase> issues, Guid projectId)
        {
            var stream = new MemoryStream();
            MessagePackBinary.WriteArrayHeader(stream, 2);
            MessagePackSerializer.Serialize(stream, projectId);
            var count = 0;
            var useBuffer = true;
            // Remembered so that the inner header can be written at this point after the issues
            // have been counted.
            var headerPosition = stream.Position;
            if (issues is ICollection<IssueBase> issuesCollection)
            {
                // The header counts only the issues whose type is in SealedHeirs, the ones the
                // loop below writes.
                count = issuesCollection.Count(issue => IssueBase.SealedHeirs.ContainsKey(issue.IssueType));
                useBuffer = false;
            }

            MemoryStream buffer = null;
            if (!useBuffer)
            {
                MessagePackBinary.WriteArrayHeader(stream, count);
                buffer = stream;
            }
            else
            {
                // Issues go to a separate stream because the header's size depends on count (1
                // byte up to 15 elements, 3 bytes up to 65535, 5 bytes beyond), so it can only be
                // placed before them afterwards.
                stream.Seek(headerPosition + 3, SeekOrigin.Begin);
                buffer = new MemoryStream();
            }

            foreach (var issue in issues)
            {
                if (IssueBase.SealedHeirs.TryGetValue(issue.IssueType, out var issueType))
                {
                    count++;
                    MessagePackSerializer.NonGeneric.Serialize(issueType, buffer, issue);
                }
            }

            if (useBuffer)
            {
                // Rewinds to the inner header position, writes the final count there and copies
                // the buffered issues right after it, so the enumerable is iterated only once.
                stream.Seek(headerPosition, SeekOrigin.Begin);
                MessagePackBinary.WriteArrayHeader(stream, count);
                buffer.WriteTo(stream);
                buffer.Dispose();
            }

            return (stream.GetInternalBuffer(out var length, true), length);
        }

        /// <summary>
        /// Reads what PackIssues writes: it skips the outer two-element header, reads the Guid and
        /// then reads the inner array header that gives the issue count. Each readSize returned by
        /// a reader advances offset to the next value.
        /// </summary>
        public static (List<IssueBase> Issues, Guid ProjectId) UnpackIssues(this byte[] data)
        {
            var offset = 0;
            MessagePackBinary.ReadArrayHeader(data, offset, out var readSize);
            offset += readSize;
            var guid = MessagePackSerializer.DefaultResolver.GetFormatter<Guid>()
                                            .Deserialize(data, offset, MessagePackSerializer.DefaultResolver, out readSize);
            offset += readSize;
            var count = MessagePackBinary.ReadArrayHeader(data, offset, out readSize);
            offset += readSize;
            return (ReadIssues(data, count, offset), guid);
        }

        /// <summary>
        /// Expects data that begins directly with an array of issues, without the outer [projectId,
        /// ...] wrapper.
        /// </summary>
        public static List<IssueBase> UnpackIssuesWithoutProjectId(this byte[] data)
        {
            var offset = 0;
            var count = MessagePackBinary.ReadArrayHeader(data, offset, out var readSize);
            offset += readSize;
            return ReadIssues(data, count, offset);
        }

        /// <summary>
        /// The inverse of PackIssue. The returned Issue is null when the slot is nil or holds an
        /// IssueType with no SealedHeirs entry.
        /// </summary>
        public static (IssueBase Issue, Guid ProjectId) UnpackIssue(this byte[] data)
        {
            var offset = 0;
            MessagePackBinary.ReadArrayHeader(data, offset, out var readSize);
            offset += readSize;
            var guid = MessagePackSerializer.DefaultResolver.GetFormatter<Guid>()
                                            .Deserialize(data, offset, MessagePackSerializer.DefaultResolver, out readSize);
            offset += readSize;
            IssueBase issue = null;
            // A nil issue slot means PackIssue wrote no issue.
            if (MessagePackBinary.IsNil(data, offset))
                return (issue, guid);
            // The issue type is read first to choose the concrete type before the whole issue map
            // is deserialized.
            var propertyOffset = MessagePackBinaryEx.GetPropertyOffset(data, nameof(IssueBase.IssueType), offset, out _);
            // IssueType is stored as an integer under the map key "IssueType", which is why it is
            // read with ReadInt32.
            var issueTypeValue =
                (IssueTypeData) MessagePackBinary.ReadInt32(data, propertyOffset, out _);
            if (IssueBase.SealedHeirs.TryGetValue(issueTypeValue, out var issueType))
            {
                // ReadNextBlock gives the byte length of the whole issue map starting at offset,
                // so the deserializer sees only that issue.
                var length = MessagePackBinary.ReadNextBlock(data, offset);
                var segment = new ArraySegment<byte>(data, offset, length);
                issue = (IssueBase) MessagePackSerializer.NonGeneric.Deserialize(issueType, segment);
            }

            return (issue, guid);
        }

        /// <summary>
        /// count is the element count from the array header. Elements whose type is not in
        /// SealedHeirs are stepped over, so the result can be shorter than count.
        /// </summary>
        private static List<IssueBase> ReadIssues(byte[] data, int count, int offset)
        {
            var issues = new List<IssueBase>();
            for (var i = 0; i < count; i++)
            {
                var propertyOffset =
                    MessagePackBinaryEx.GetPropertyOffset(data, nameof(IssueBase.IssueType), offset, out _);
                var issueTypeValue =
                    (IssueTypeData) MessagePackBinary.ReadInt32(data, propertyOffset, out _);
                if (IssueBase.SealedHeirs
                             .TryGetValue(issueTypeValue, out var issueType))
                {
                    // The length of the whole element is used both to slice it and to move offset
                    // to the next array element.
                    var length = MessagePackBinary.ReadNextBlock(data, offset);
                    var segment = new ArraySegment<byte>(data, offset, length);
                    var issue = (IssueBase) MessagePackSerializer.NonGeneric.Deserialize(issueType, segment);
                    issues.Add(issue);
                    offset += length;
                }
                else
                {
                    offset += MessagePackBinary.ReadNextBlock(data, offset);
                }
            }

            return issues;
        }

        /// <summary>
        /// Returns a static issue's VulnerableExpression when its Value is set. Otherwise it
        /// returns the last DataTrace entry for an IssueVulnerability, and null for other issues or
        /// when neither is available.
        /// </summary>
        public static TextSegment GetVulnerableCode(this IssueBase issue)
        {
            if (issue is IssueStaticBase staticIssue)
            {
                if (staticIssue?.VulnerableExpression?.Value != null)
                    return staticIssue?.VulnerableExpression;
                if (staticIssue is IssueVulnerability vulnerability)
                    return vulnerability?.DataTrace?.LastOrDefault();
            }

            return null;
        }

        /// <summary>
        /// Prefers the file of the vulnerable code and falls back to PrimaryFile; GetSourceFile
        /// below uses the opposite order.
        /// </summary>
        public static string GetVulnerableFile(this IssueBase issue) => issue.GetVulnerableCode()?.File ??
                                                                        (issue as IssueStaticBase)?.PrimaryFile;

        public static string GetSourceFile(this IssueBase issue) =>
            (issue as IssueStaticBase)?.PrimaryFile ?? issue.GetVulnerableCode()?.File;

        /// <summary>
        /// True only when IsNewInScanResultId is set and equals the given scan result's Id, so an
        /// issue with no recorded id is never new.
        /// </summary>
        public static bool IsNew(this IssueBase issue, ScanResult scanResult)
        {
            if (issue.IsNewInScanResultId.HasValue)
                return issue.IsNewInScanResultId.Value == scanResult.Id;
            return false;
        }

        public static string GetParentItem(this IssueBase issue)
        {
            // Builds the key that groups an issue under a parent item, chosen by IssueType.
            switch (issue.IssueType)
            {
                case IssueTypeData.Configuration:
                    // Configuration issues are keyed by the MD5 hex of Type followed by the source
                    // file; a null part is concatenated as empty text.
                    return CalculateMd5Hash(issue.Type + issue.GetSourceFile());
                case IssueTypeData.Fingerprint:
                    // The cast assumes a Fingerprint issue is an IssueFingerprint and throws
                    // InvalidCastException otherwise. Name and version are joined with no
                    // separator, so "lib" and "1.2" give "lib1.2".
                    IssueFingerprint fingerprint = (IssueFingerprint) issue;
                    return fingerprint.ComponentName + fingerprint.ComponentVersion;
                case IssueTypeData.YaraMatch:
                    IssueYaraMatch yaraMatch = (IssueYaraMatch) issue;
                    return yaraMatch.RuleName + yaraMatch.PrimaryFile;
                default:
                    // Other types use GroupId, then Type, and an empty string when both are null.
                    return issue.GroupId ?? issue.Type ?? string.Empty;
            }
        }

        /// <summary>
        /// Returns 32 uppercase hex characters, two per hash byte.
        /// </summary>
        private static string CalculateMd5Hash(string input)
        {
            // step 1, calculate MD5 hash from input
            MD5 md5 = MD5.Create();
            // Encoding.ASCII turns characters outside ASCII into '?' before hashing.
            byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(input);
            byte[] hash = md5.ComputeHash(inputBytes);

            // step 2, convert byte array to hex string
            var stringBuilder = new StringBuilder();
            foreach (byte t in hash)
            {
                stringBuilder.Append(t.ToString("X2"));
            }

            return stringBuilder.ToString();
        }
    }
}
