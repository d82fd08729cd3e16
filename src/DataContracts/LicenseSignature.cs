/*
 * Immutable MessagePack contracts describing a component fingerprint. A Fingerprint groups
 * FileInformation entries, each made of two RegexInfo lists, HashData and two path strings,
 * together with ComponentVersionMap entries that hold VersionData records under a fingerprint id.
 * Each type's Equals compares strings ordinally and collections through SafeSequenceEqual. Its
 * GetHashCode feeds the same members into Utilities.Common.HashCode. Equality of a Fingerprint
 * therefore descends through every nested record it holds. Integer Key attributes fix each
 * member's slot in the serialized array, so renumbering a key breaks reading data written earlier.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

using MessagePack;
using Utilities.Common.Extensions;

namespace Messages.DataContracts
{
    [DebuggerDisplay("FingerprintId={" + nameof(FingerprintId) + "}")]
    [MessagePackObject]
    public sealed class ComponentVersionMap : IEquatable<ComponentVersionMap>
    {
        /// <summary>
        /// Stores both values as given, with no null check and no copy, so the map keeps the
        /// caller's collection instance.
        /// </summary>
        [SerializationConstructor]
        public ComponentVersionMap(
            string fingerprintId,
            IReadOnlyCollection<VersionData> versions
        )
        {
            FingerprintId = fingerprintId;
            Versions = versions;
        }

        [Key(0)]
        public string FingerprintId { get; }

        // Интерфейс используется в сериализаторе
        [Key(1)]
        public IReadOnlyCollection<VersionData> Versions { get; }

        public override int GetHashCode()
        {
            // Starts from FingerprintId under ordinal comparison and folds in the Versions
            // sequence, the same two members that Equals compares.
            return (int)new Utilities.Common.HashCode(FingerprintId, StringComparer.Ordinal)
               .AddEnumerable(Versions);
        }

        /// <summary>
        /// A null other returns false. Otherwise the ids must match ordinally, so "Abc" and "abc"
        /// differ, and Versions must pass SafeSequenceEqual.
        /// </summary>
        public bool Equals(ComponentVersionMap other)
        {
            return other != null
                && FingerprintId.OrdinalEquals(other.FingerprintId)
                && Versions.SafeSequenceEqual(other.Versions);
        }
    }

    /// <summary>
    /// Every one of the five members takes part in both Equals and GetHashCode.
    /// </summary>
    [MessagePackObject]
    public sealed class FileInformation : IEquatable<FileInformation>
    {
        [SerializationConstructor]
        public FileInformation(
            IReadOnlyCollection<RegexInfo> regexName,
            IReadOnlyCollection<RegexInfo> regexFile,
            IReadOnlyCollection<HashData> hashes,
            string relativePath,
            string pathInJar
        )
        {
            RegexName = regexName;
            RegexFile = regexFile;
            Hashes = hashes;
            RelativePath = relativePath;
            PathInJar = pathInJar;
        }

        [Key(0)]
        public IReadOnlyCollection<RegexInfo> RegexName { get; }

        [Key(1)]
        public IReadOnlyCollection<RegexInfo> RegexFile { get; }

        [Key(2)]
        public IReadOnlyCollection<HashData> Hashes { get; }

        [Key(3)]
        public string RelativePath { get; }

        [Key(4)]
        public string PathInJar { get; }

        public override int GetHashCode()
        {
            // RelativePath seeds the hash under ordinal comparison, and PathInJar and the three
            // lists are folded in after it.
            var hash = new Utilities.Common.HashCode(RelativePath, StringComparer.Ordinal)
                  .Add(PathInJar)
                  .AddEnumerable(RegexName)
                  .AddEnumerable(RegexFile)
                  .AddEnumerable(Hashes);
            return (int)hash;
        }

        public bool Equals(FileInformation other)
        {
            // The && chain short-circuits, so the two path strings are compared before any list is
            // walked.
            return other != null
                && RelativePath.OrdinalEquals(other.RelativePath)
                && PathInJar.OrdinalEquals(other.PathInJar)
                && RegexName.SafeSequenceEqual(other.RegexName)
                && RegexFile.SafeSequenceEqual(other.RegexFile)
                && Hashes.SafeSequenceEqual(other.Hashes);
        }
    }

    /// <summary>
    /// UnitOrder is serialized and exposed but takes part in neither Equals nor GetHashCode, so two
    /// fingerprints that differ only in UnitOrder compare equal and hash alike.
    /// </summary>
    [DebuggerDisplay("ComponentName = {" + nameof(ComponentName) + "}")]
    [MessagePackObject]
    public sealed class Fingerprint : IEquatable<Fingerprint>
    {
        [SerializationConstructor]
        public Fingerprint(
            string componentName,
            IReadOnlyCollection<FileInformation> fileInformations,
            IReadOnlyCollection<ComponentVersionMap> versionMaps,
            string unitOrder
        )
        {
            ComponentName = componentName;
            FileInformations = fileInformations;
            VersionMaps = versionMaps;
            UnitOrder = unitOrder;
        }

        [Key(0)]
        public string ComponentName { get; }

        [Key(1)]
        public IReadOnlyCollection<FileInformation> FileInformations { get; }

        [Key(2)]
        public IReadOnlyCollection<ComponentVersionMap> VersionMaps { get; }

        [Key(3)]
        public string UnitOrder { get; }

        public override int GetHashCode()
        {
            return (int)new Utilities.Common.HashCode(ComponentName, StringComparer.Ordinal)
                  .AddEnumerable(FileInformations)
                  .AddEnumerable(VersionMaps);
        }

        public bool Equals(Fingerprint other)
        {
            return other != null
                && ComponentName.OrdinalEquals(other.ComponentName)
                && FileInformations.SafeSequenceEqual(other.FileInformations)
                && VersionMaps.SafeSequenceEqual(other.VersionMaps);
        }
    }

    /// <summary>
    /// Pairs a hash string with a version string. Both are compared and hashed ordinally.
    /// </summary>
    [MessagePackObject]
    public sealed class HashData : IEquatable<HashData>
    {
        public HashData(string hash, string version)
        {
            Hash = hash;
            Version = version;
        }

        [Key(0)]
        public string Hash { get; }

        [Key(1)]
        public string Version { get; }

        public override int GetHashCode()
        {
            var hash = new Utilities.Common.HashCode(Hash, StringComparer.Ordinal)
                  .Add(Version, StringComparer.Ordinal);
            return (int)hash;
        }

        public bool Equals(HashData other)
        {
            return other != null
                && Hash.OrdinalEquals(other.Hash)
                && Version.OrdinalEquals(other.Version);
        }
    }

    [MessagePackObject]
    public sealed class RegexInfo : IEquatable<RegexInfo>
    {
        /// <summary>
        /// Holds the deferred Regex build. It stays null when the pattern is null or empty, and
        /// CompiledRegex then returns null.
        /// </summary>
        private Lazy<System.Text.RegularExpressions.Regex> _compiledRegex;

        [SerializationConstructor]
        public RegexInfo(
            string regex,
            string format
        )
        {
            Regex = regex;
            Format = format;

            // A Lazy is made only for a non-empty pattern, so construction, including
            // deserialization, neither compiles nor validates the pattern. An invalid pattern
            // throws ArgumentException from the Regex constructor on the first read of
            // CompiledRegex.
            if (!string.IsNullOrEmpty(regex))
            {
                // A Lazy built from a delegate uses its default thread-safe mode, so concurrent
                // first reads still produce one Regex. RegexOptions.Compiled makes that first
                // build the costly step.
                _compiledRegex = new Lazy<System.Text.RegularExpressions.Regex>(
                    () => new System.Text.RegularExpressions.Regex(regex, System.Text.RegularExpressions.RegexOptions.Compiled));
            }
        }

        [Key(0)]
        public string Regex { get; }

        [Key(1)]
        public string Format { get; }

        /// <summary>
        /// Not serialized. Reading goes through the constructor, which rebuilds the Lazy from
        /// Regex, so deserialized copies can compile their pattern too.
        /// </summary>
        [IgnoreMember]
        public System.Text.RegularExpressions.Regex CompiledRegex => _compiledRegex?.Value;

        public override int GetHashCode()
        {
            // Hashes Format and then Regex, both ordinally. The compiled Regex stays out, as it
            // does in Equals.
            var hash = new Utilities.Common.HashCode(Format, StringComparer.Ordinal)
                  .Add(Regex, StringComparer.Ordinal);
            return (int)hash;
        }

        public bool Equals(RegexInfo other)
        {
            return other != null
                && Format.OrdinalEquals(other.Format)
                && Regex.OrdinalEquals(other.Regex);
        }
    }

    [MessagePackObject]
    public sealed class VersionData : IEquatable<VersionData>
    {
        /// <summary>
        /// Stores a version together with a start and an end value, each with its own include flag.
        /// This class holds the values and performs no version comparison itself.
        /// </summary>
        public VersionData(string version, string versionStart, bool includeStart, string versionEnd, bool includeEnd)
        {
            Version = version;
            VersionStart = versionStart;
            IncludeStart = includeStart;
            VersionEnd = versionEnd;
            IncludeEnd = includeEnd;
        }

        [Key(0)]
        public string Version { get; }

        [Key(1)]
        public string VersionStart { get; }

        [Key(2)]
        public bool IncludeStart { get; }

        [Key(3)]
        public string VersionEnd { get; }

        [Key(4)]
        public bool IncludeEnd { get; }

        public override int GetHashCode()
        {
            Utilities.Common.HashCode hash =
                new Utilities.Common.HashCode(Version, StringComparer.Ordinal)
                   .Add(IncludeEnd)
                   .Add(IncludeStart)
                   .Add(VersionStart, StringComparer.Ordinal)
                   .Add(VersionEnd, StringComparer.Ordinal);
            return (int)hash;
        }

        public bool Equals(VersionData other)
        {
            // The two flag checks run first, so a differing flag returns false before any string
            // is compared. All three strings are compared ordinally.
            return other != null
                && IncludeStart == other.IncludeStart
                && IncludeEnd == other.IncludeEnd
                && Version.OrdinalEquals(other.Version)
                && VersionEnd.OrdinalEquals(other.VersionEnd)
                && VersionStart.OrdinalEquals(other.VersionStart);
        }
    }
}
