/*
 * Holds the settings for one scan and carries them through two serializers: MessagePack, which
 * reads and writes members by their integer keys, and Json.NET, which uses property names. The
 * class implements a set of per-area settings interfaces, and the helper properties return this
 * same instance typed as each of them. Clone copies through a MessagePack round trip and can write
 * a new Id into the bytes. UpdateFrom copies another object's values in through JSON and skips Id
 * by way of a private contract resolver. Equality and hashing compare a chosen subset of members,
 * some path and address strings ignoring case and the rest exactly.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using MessagePack;
using Messages.AI2;
using Messages.Converters;
using Messages.DataContracts.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Utilities.Common;
using Utilities.Common.Extensions;
using static Utilities.Common.Extensions.StringExtensions;

namespace Messages.DataContracts
{
    /// <summary>
    /// The integer in each Key attribute is the member's slot in the MessagePack array and its
    /// identity on the wire, so renumbering or reusing a key makes older payloads load into the
    /// wrong member. Key 0 must stay Id, because Clone overwrites the first array element on the
    /// assumption that it holds the Id.
    /// </summary>
    [MessagePackObject]
    public class ScanSettings :
        IScanSettings, ISourceScanSettings, IJavaSettings, IJavaScriptSettings, ICSharpSettings, IPhpSettings,
        IBinarySettings, IPmTaintSettings, IConfigSettings, IFingerprintSettings, IBlackBoxSettings,
        ICommonSettings, IDependencyCheckSettings, IEquatable<ScanSettings>
    {

        /// <summary>
        /// Both serializers build instances through this constructor and pass the stored id. Id has
        /// no setter, so this is the only place it is assigned. An empty Guid, such as the one
        /// Json.NET passes when a payload has no "id", is replaced by a fresh one, so an Id is
        /// never empty.
        /// </summary>
        [SerializationConstructor, JsonConstructor]
        public ScanSettings(Guid id)
        {
            Id = id == Guid.Empty
                ? Guid.NewGuid()
                : id;
        }

        /// <summary>
        /// Parameterless creation always gets a new random Id.
        /// </summary>
        public ScanSettings()
            : this(Guid.NewGuid()) {}

 

        #region General

        /// <summary>
        /// Neither Equals nor GetHashCode reads Id, so two settings that differ only in Id compare
        /// equal. A Clone with a new Id is therefore still equal to its source.
        /// </summary>
        [Key(0), JsonProperty("id")]
        public Guid Id { get; }

        #endregion

        #region Main

        [Key(1)]
        public string Name { get; set; }

        [Key(2)]
        public string Scope { get; set; }

        [Key(3), JsonConverter(typeof(ProgrammingLanguageConverter))]
        public ProgrammingLanguage ProgrammingLanguage { get; set; }

        [Key(4), JsonConverter(typeof(ScanAppTypeConverter))]
        public ScanAppType ScanAppType { get; set; }

        /// <summary>
        /// JsonIgnore keeps this member out of the JSON that UpdateFrom copies through, so
        /// UpdateFrom leaves the target's value as it was. Clone goes through MessagePack and still
        /// copies it. The same holds for every other member marked JsonIgnore.
        /// </summary>
        [Key(5), JsonIgnore]
        public int ThreadCount { get; set; }

        [Key(6)]
        public string RootFolder { get; set; }

        [Key(7)]
        public string ScanTarget { get; set; }

        /// <summary>
        /// Key 60 sits here by meaning, not by number. The key, not the order of declaration, fixes
        /// its slot in the MessagePack array.
        /// </summary>
        [Key(60)]
        public string ActualScanTarget { get; set; }

        [Key(8)]
        public string Site { get; set; }

        #endregion

        #region Analysis

        #region Java

        [Key(9)]
        public string JavaParameters { get; set; }

        [Key(10)]
        public bool IsUnpackUserPackages { get; set; }

        [Key(11)]
        public bool IsDownloadDependencies { get; set; }

        [Key(12)]
        public bool IsUsePublicAnalysisMethod { get; set; }

        /// <summary>
        /// Starts as true on a new instance. A MessagePack or JSON payload that carries this member
        /// overwrites it.
        /// </summary>
        [Key(13)]
        public bool IsUseEntryAnalysisPoint { get; set; } = true;

        [Key(14), JsonIgnore]
        public long ScanUnitTimeout { get; set; }

        [Key(15)]
        public string CustomParameters { get; set; }

        #endregion

        #region Common

        [Key(16)]
        public bool IsUseIssueScan { get; set; }

        [Key(17)]
        public bool IsUseTaintScan { get; set; }

        [Key(18)]
        public bool IsUsePatternmatchingScan { get; set; }

        /// <summary>
        /// Compared and hashed with OrdinalIgnoreCase, so entries that differ only in letter case
        /// count as equal.
        /// </summary>
        [Key(19)]
        public IReadOnlyCollection<string> SkipFileFormats { get; set; }

        [Key(20)]
        public IReadOnlyCollection<string> SkipFilesFolders { get; set; }

        [Key(21)]
        public IList<string> ConfigurationFiles { get; set; }

        [Key(22)]
        public IList<string> DisabledPatterns { get; set; }

        [Key(23)]
        public IList<string> EnabledPatterns { get; set; }

        #endregion

        #region Binary

        [Key(24)]
        public IReadOnlyCollection<string> DisabledTypes { get; set; }

        #endregion
        #region Fingerprint settings
        [Key(25)]
        public string CustomYaraRules { get; set; }

        [Key(26)]
        public bool UseDefaultFingerprints { get; set; }

        [Key(27)]
        public bool UseCustomYaraRules { get; set; }

        #endregion

        [Key(28)]
        public bool HideSuspectedVulnerabilities { get; set; }

        #region Black Box

        [Key(29)]
        public BlackBoxScanLevel Level { get; set; }

        [Key(30)]
        public string AutocheckSite { get; set; }
        /// <summary>
        /// Each string array in the list is compared element by element, case-sensitively, by
        /// HeadersEquals in Equals.
        /// </summary>
        [Key(31)]
        public List<string[]> AutocheckCustomHeaders { get; set; }
        [Key(32)]
        public List<string[]> CustomHeaders { get; set; }
        [Key(33)]
        public BlackBoxAuthentication Authentication { get; set; }
        [Key(34)]

        public BlackBoxAuthentication AutocheckAuthentication { get; set; }

        [Key(35)]
        public string ConfigurationPath { get; set; }

        #endregion

        #region Configuration

        [Key(36)]
        public DotNetProjectType ProjectType { get; set; }

        [Key(37)]
        public string SolutionFile { get; set; }

        [Key(38)]
        public string WebSiteFolder { get; set; }

        #endregion

        [Key(39)]
        public bool IsGraphEnabled { get; set; }
        [Key(40)]
        public BlackBoxProxySettings ProxySettings { get; set; }

        [Key(41)]
        public BlackBoxProxySettings AutocheckProxySettings { get; set; }

        [Key(42)]
        public SourceControlSettings SourceControlSettings { get; set; }

        [Key(43)]
        public int PreprocessingTimeout { get; set; }

        [Key(44)]
        public bool UseIncrementalScan { get; set; }

        [Key(45)]
        public bool SendEmailWithReportsAfterScan { get; set; }

        [Key(46)]
        public bool CompressReport { get; set; }

        /// <summary>
        /// Equals uses the lifted == operator here, so null equals only null and is not equal to
        /// false.
        /// </summary>
        [Key(47)]
        public bool? ConsiderPreviousScan { get; set; }

        [Key(48)]
        public bool FullRescanOnNewFilesAdded { get; set; }

        #endregion

        [Key(50)]
        public bool UseTaintAnalysis { get; set; }

        /// <summary>
        /// Starts as true. Equals reads it through GetValueOrDefault, so null and false compare
        /// equal.
        /// </summary>
        [Key(51)]
        public bool? UsePmAnalysis { get; set; } = true;

        [Key(52)]
        public bool DisableInterpretCores { get; set; }

        [Key(53)]
        public string TempDir { get; set; }

        [Key(54)]
        public JavaVersions JavaVersion { get; set; }

        [Key(55)]
        public string BindAddress { get; set; }

        [Key(56)]
        public bool RunAutocheckAfterScan { get; set; }

        [Key(57), JsonIgnore]
        public string JavaNormalizeVersionPattern { get; set; }

        [Key(58), JsonIgnore]
        public bool UseJavaNormalizeVersionPattern { get; set; }

        [Key(59)]
        public ReportMailSenderParameters ReportMailSenderParameters { get; set; }

        [Key(61), JsonIgnore]
        public string JavaScriptProjectFile { get; set; }

        [Key(62)]
        public bool UseIssueTrackerIntegration { get; set; }

        [Key(63)]
        public ScanScope ScanScope { get; set; }

        [Key(64)]
        public bool IsDependencyCheckAutoUpdateEnabled { get; set; }

        [Key(65)]
        public string DependencyCheckAutoUpdateBaseUrl { get; set; }

        [Key(66)]
        public string DependencyCheckAutoUpdateModifiedUrl { get; set; }

        [Key(67)]
        public string DependencyCheckDataBaseFolder { get; set; }

        [Key(68)]
        public string DependencyCheckAutoUpdateRetireJsUrl { get; set; }

        [Key(69), JsonIgnore]
        public string JavaScriptProjectFolder { get; set; }

        #region helpers

        /// <summary>
        /// Each helper returns this instance typed as one settings interface and holds no data of
        /// its own. IgnoreMember and JsonIgnore stop both serializers from writing the same object
        /// a second time under another name, and DebuggerBrowsable hides these views from the
        /// debugger.
        /// </summary>
        [JsonIgnore, IgnoreMember, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ISourceScanSettings Source => this;

        [JsonIgnore, IgnoreMember, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IJavaSettings Java => this;

        [JsonIgnore, IgnoreMember, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IJavaScriptSettings JavaScript => this;

        [JsonIgnore, IgnoreMember, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ICSharpSettings DotNet => this;

        [JsonIgnore, IgnoreMember, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IPhpSettings PHP => this;

        [JsonIgnore, IgnoreMember, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IBinarySettings Binary => this;

        [JsonIgnore, IgnoreMember, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IPmTaintSettings PmTaint => this;

        [JsonIgnore, IgnoreMember, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IConfigSettings Configuration => this;

        [JsonIgnore, IgnoreMember, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IFingerprintSettings Fingerprint => this;

        [JsonIgnore, IgnoreMember, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IBlackBoxSettings BlackBox => this;

        [JsonIgnore, IgnoreMember, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ICommonSettings Common => this;

        [JsonIgnore, IgnoreMember, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IDependencyCheckSettings DependencyCheck => this;

        /// <summary>
        /// Serializes this instance to MessagePack and deserializes the bytes into a new
        /// ScanSettings, so every keyed member is copied and reference members in the copy are new
        /// objects, not shared ones. With asCopy false the copy gets a new Id; with asCopy true it
        /// keeps this instance's Id.
        /// </summary>
        public IScanSettings Clone(bool asCopy = false)
        {
            var binary = MessagePackSerializer.Serialize(this);
            if (!asCopy)
            {
                // A MessagePackObject with integer keys is written as an array, so the offset just
                // past the array header is where key 0, the Id, begins.
                MessagePackBinary.ReadArrayHeader(binary, 0, out var offset);
                // Writes a new Guid over the stored one at that offset. Id has no setter, and the
                // constructor that reads this element is the only way to give the copy a different
                // Id. A Guid encodes to the same length each time, so the elements after it keep
                // their positions.
                MessagePackSerializer.DefaultResolver.GetFormatter<Guid>()
                    .Serialize(ref binary, offset, Guid.NewGuid(),
                        MessagePackSerializer.DefaultResolver);
            }

            // Deserialization calls the serialization constructor with whatever Id the bytes now
            // hold.
            return MessagePackSerializer.Deserialize<ScanSettings>(binary);
        }

        [IgnoreMember]
        public bool IsStaticScanEnabled
        {
            get
            {
                // Works on a copy of the flags. Clearing the BlackBox bit leaves only the other
                // scan kinds, and any bit that remains means a static scan is enabled. For
                // example, BlackBox alone becomes None and gives false, while BlackBox combined
                // with any other flag gives true.
                var value = ScanAppType;
                value &= ~ScanAppType.BlackBox;
                return !value.Equals(ScanAppType.None);
            }
        }

        [IgnoreMember]
        public bool IsBlackBoxScanEnabled
            => (ScanAppType & ScanAppType.BlackBox) == ScanAppType.BlackBox;

        /// <summary>
        /// Serializes settings to JSON and fills this instance from it, so only members that
        /// Json.NET writes are copied. JsonIgnore members keep their current values, and the
        /// resolver skips Id so this instance keeps its identity. A null in the source is written
        /// as null and overwrites the current value.
        /// </summary>
        public void UpdateFrom(IScanSettings settings)
        {

            // ObjectCreationHandling.Replace makes Json.NET build new lists and objects instead of
            // filling the ones already held. Under the default setting, copied items would be
            // appended to the existing lists and mixed with the old entries.
            JsonConvert.PopulateObject(JsonConvert.SerializeObject(settings), this, new JsonSerializerSettings
            {
                ObjectCreationHandling = ObjectCreationHandling.Replace,
                ContractResolver = IgnorePopulatePropertiesContractResolver.Instance
            });
        }

        /// <summary>
        /// A Json.NET contract resolver that marks the names in its set as ignored, and only on
        /// ScanSettings. Its single shared instance lets Json.NET's per-resolver contract cache be
        /// built once.
        /// </summary>
        private sealed class IgnorePopulatePropertiesContractResolver : DefaultContractResolver
        {
            /// <summary>
            /// Holds CLR member names. Adding a name here stops UpdateFrom from overwriting that
            /// member.
            /// </summary>
            private static readonly HashSet<string> _ignorePopulateProperties = new HashSet<string>
            {
                nameof(Id)
            };

            private static readonly Lazy<IContractResolver> _instance = new Lazy<IContractResolver>(() =>
                new IgnorePopulatePropertiesContractResolver());

            private IgnorePopulatePropertiesContractResolver() { }

            public static IContractResolver Instance => _instance.Value;

            protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
            {
                var result = base.CreateProperties(type, memberSerialization);
                // Other types, such as nested settings objects, keep their normal contracts.
                if (type == typeof(ScanSettings))
                {
                    // Matches on UnderlyingName, the CLR name, because Id is written to JSON as
                    // "id". Matching on the JSON name would miss it.
                    foreach (var property in result.Where(x => _ignorePopulateProperties.Contains(x.UnderlyingName)))
                    {
                        // Ignored properties are skipped while populating, so the id value present
                        // in the serialized JSON is never read into this object.
                        property.Ignored = true;
                    }
                }

                return result;
            }
        }

        #endregion

        #region Comparer

        /// <summary>
        /// Folds members into a seeded HashCode value and hashes each string with the same kind of
        /// comparer that Equals uses. Values that Equals treats as equal, such as paths differing
        /// only in case, therefore hash alike. A member may be left out of the hash, but any member
        /// added here must also be compared in Equals with a matching comparer. Some members that
        /// Equals checks, such as BindAddress, AutocheckSite and the autocheck settings, are not
        /// hashed; this only lets more unequal objects share a hash.
        /// </summary>
        public override int GetHashCode()
        {
            // A null list leaves the hash unchanged. Otherwise each array is added in list order
            // with ordinal string hashing, matching the ordinal, position-by-position check in
            // HeadersEquals.
            HashCode AddHeadersHashCode(HashCode targetHashCode, List<string[]> headers)
            {
                if (headers is null)
                {
                    return targetHashCode;
                }

                for (var i = 0; i < headers.Count; i++)
                {
                    targetHashCode = targetHashCode.AddEnumerable(headers[i], StringComparer.Ordinal);
                }

                return targetHashCode;
            }

            var hashCode = new HashCode(-1687810030);
            hashCode = hashCode.Add(Name, StringComparer.Ordinal);
            hashCode = hashCode.Add(ReportMailSenderParameters);
            hashCode = hashCode.Add(Scope, StringComparer.Ordinal);
            hashCode = hashCode.Add(ProgrammingLanguage);
            hashCode = hashCode.Add((int) ScanAppType);
            hashCode = hashCode.Add(RootFolder, StringComparer.OrdinalIgnoreCase);
            hashCode = hashCode.Add(ScanTarget, StringComparer.OrdinalIgnoreCase);
            hashCode = hashCode.Add(ActualScanTarget, StringComparer.OrdinalIgnoreCase);
            hashCode = hashCode.Add(Site, StringComparer.OrdinalIgnoreCase);
            hashCode = hashCode.Add(JavaParameters, StringComparer.Ordinal);
            hashCode = hashCode.Add(IsUnpackUserPackages);
            hashCode = hashCode.Add(IsDownloadDependencies);
            hashCode = hashCode.Add(IsUsePublicAnalysisMethod);
            hashCode = hashCode.Add(IsUseEntryAnalysisPoint);
            hashCode = hashCode.Add(CustomParameters, StringComparer.Ordinal);
            hashCode = hashCode.Add(IsUseIssueScan);
            hashCode = hashCode.Add(IsUseTaintScan);
            hashCode = hashCode.Add(IsUsePatternmatchingScan);
            hashCode = hashCode.AddEnumerable(SkipFileFormats, StringComparer.OrdinalIgnoreCase);
            hashCode = hashCode.AddEnumerable(SkipFilesFolders, StringComparer.OrdinalIgnoreCase);
            hashCode = hashCode.AddEnumerable(ConfigurationFiles, StringComparer.OrdinalIgnoreCase);
            hashCode = hashCode.AddEnumerable(DisabledPatterns, StringComparer.Ordinal);
            hashCode = hashCode.AddEnumerable(EnabledPatterns, StringComparer.Ordinal);
            hashCode = hashCode.AddEnumerable(DisabledTypes, StringComparer.Ordinal);
            hashCode = hashCode.Add(CustomYaraRules, StringComparer.Ordinal);
            hashCode = hashCode.Add(UseDefaultFingerprints);
            hashCode = hashCode.Add(UseCustomYaraRules);
            hashCode = hashCode.Add(HideSuspectedVulnerabilities);
            hashCode = hashCode.Add((int) Level);
            hashCode = hashCode.Add((byte) ScanScope);
            hashCode = hashCode.Add(Authentication);
            hashCode = hashCode.Add(ConfigurationPath, StringComparer.OrdinalIgnoreCase);
            hashCode = hashCode.Add((int) ProjectType);
            hashCode = hashCode.Add(SolutionFile, StringComparer.OrdinalIgnoreCase);
            hashCode = hashCode.Add(WebSiteFolder, StringComparer.OrdinalIgnoreCase);
            hashCode = hashCode.Add(IsGraphEnabled);
            hashCode = hashCode.Add(ProxySettings);
            hashCode = hashCode.Add(SourceControlSettings);
            hashCode = hashCode.Add(PreprocessingTimeout);
            hashCode = hashCode.Add(SendEmailWithReportsAfterScan);
            hashCode = hashCode.Add(RunAutocheckAfterScan);
            hashCode = hashCode.Add(CompressReport);
            hashCode = hashCode.Add(ConsiderPreviousScan);
            hashCode = hashCode.Add(FullRescanOnNewFilesAdded);
            hashCode = hashCode.Add(UsePmAnalysis);
            hashCode = hashCode.Add(UseTaintAnalysis);
            hashCode = hashCode.Add((int) JavaVersion);
            hashCode = hashCode.Add(UseIssueTrackerIntegration);
            hashCode = AddHeadersHashCode(hashCode, CustomHeaders);
            return hashCode;
        }

        /// <summary>
        /// Only another ScanSettings can be equal; null or any other type gives false.
        /// </summary>
        public override bool Equals(object obj)
            => obj is ScanSettings settings && this.SafeEquals(settings);

        /// <summary>
        /// Forwards to the interface overload, so both overloads share one definition of equality.
        /// </summary>
        public bool Equals(ScanSettings other) => Equals((IScanSettings)other);

        /// <summary>
        /// Reads the other side through its per-area views, so any IScanSettings implementation can
        /// be compared, and returns false for null. Id, ThreadCount, ScanUnitTimeout, TempDir, the
        /// dependency-check members and the other unlisted members are left out, so differences in
        /// them never make two settings unequal.
        /// </summary>
        public bool Equals(IScanSettings other)
        {
            // In this helper, differs is set once a difference is found, and the result is its
            // negation. Two null lists are equal; a null list and a non-null list, or lists of
            // different length, are unequal.
            bool HeadersEquals(List<string[]> source, List<string[]> target)
            {
                // Differs when exactly one list is null, or when both exist with different counts.
                var differs = source is null && !(target is null)
                              || !(source is null) && target is null
                              || !(source is null) && !(target is null) && source.Count != target.Count;

                // A difference ends here with false, and two null lists end here with true.
                if (differs || source is null) { return !differs; }
                // The loop stops at the first differing entry. For example, [["A","b"]] against
                // [["A","B"]] passes the count and length checks, then the ordinal check at index
                // 1 finds "b" and "B" different, so the result is false.
                for (var i = 0; i < source.Count && !differs; i++)
                {
                    var firstEntry = source[i];
                    var secondEntry = target[i];
                    differs = firstEntry is null && !(secondEntry is null)
                              || !(firstEntry is null) && secondEntry is null
                              || !(firstEntry is null) && !(secondEntry is null) && firstEntry.Length != secondEntry.Length;
                    // Entries that differ in nullness or length are caught here. Two null entries
                    // are equal, and the loop moves on.
                    if (differs || firstEntry is null)
                    {
                        continue;
                    }

                    for (var j = 0; j < firstEntry.Length && !differs; j++)
                    {
                        differs = !firstEntry[j].OrdinalEquals(secondEntry[j]);
                    }

                }

                return !differs;
            }

            // Members are checked in sequence, and && stops at the first mismatch. RootFolder,
            // ScanTarget, ActualScanTarget, Site, ConfigurationPath, the .NET paths and
            // BindAddress are compared ignoring case. AutocheckSite, names, parameters, patterns
            // and rules must match exactly.
            if (!(other is null) && Name.OrdinalEquals(other.Name) && ReportMailSenderParameters.SafeEquals(other.ReportMailSenderParameters)
                && Scope.OrdinalEquals(other.Common.Scope)
                && ProgrammingLanguage == other.Common.ProgrammingLanguage
                && ScanAppType == other.Common.ScanAppType
                && RootFolder.OrdinalIgnoreCaseEquals(other.Common.RootFolder)
                && ScanTarget.OrdinalIgnoreCaseEquals(other.Common.ScanTarget)
                && ActualScanTarget.OrdinalIgnoreCaseEquals(other.Common.ActualScanTarget)
                && Site.OrdinalIgnoreCaseEquals(other.Common.Site)
                && SkipFileFormats.SafeSequenceEqual(other.Common.SkipFileFormats, StringComparer.OrdinalIgnoreCase)
                && SkipFilesFolders.SafeSequenceEqual(other.Common.SkipFilesFolders, StringComparer.OrdinalIgnoreCase, true)
                && HideSuspectedVulnerabilities == other.Common.HideSuspectedVulnerabilities
                && SourceControlSettings.SafeEquals(other.Common.SourceControlSettings)
                && PreprocessingTimeout == other.Common.PreprocessingTimeout
                && SendEmailWithReportsAfterScan == other.Common.SendEmailWithReportsAfterScan
                && RunAutocheckAfterScan == other.Common.RunAutocheckAfterScan
                && CompressReport == other.Common.CompressReport
                && ConsiderPreviousScan == other.Common.ConsiderPreviousScan
                && FullRescanOnNewFilesAdded == other.Common.FullRescanOnNewFilesAdded
                && UseIssueTrackerIntegration == other.Common.UseIssueTrackerIntegration
                && DisabledTypes.SafeSequenceEqual(other.Common.DisabledTypes, StringComparer.Ordinal)
                && IsUnpackUserPackages ==
                other.Source.IsUnpackUserPackages && IsDownloadDependencies ==
                other.Source.IsDownloadDependencies && IsUsePublicAnalysisMethod ==
                other.Source.IsUsePublicAnalysisMethod && IsUseEntryAnalysisPoint ==
                other.Source.IsUseEntryAnalysisPoint && CustomParameters.OrdinalEquals(other.Source.CustomParameters)
                && IsGraphEnabled == other.Source.IsGraphEnabled
                && JavaParameters.OrdinalEquals(other.Java.JavaParameters)
                && JavaVersion == other.Java.JavaVersion
                && IsUseIssueScan == other.Binary.IsUseIssueScan
                && IsUseTaintScan == other.Binary.IsUseTaintScan
                && IsUsePatternmatchingScan == other.Binary.IsUsePatternmatchingScan
                && ConfigurationFiles.SafeSequenceEqual(other.Configuration.ConfigurationFiles,
                    StringComparer.OrdinalIgnoreCase)
                && DisabledPatterns.SafeSequenceEqual(other.PmTaint.DisabledPatterns, StringComparer.Ordinal)
                && EnabledPatterns.SafeSequenceEqual(other.PmTaint.EnabledPatterns, StringComparer.Ordinal)
                && UsePmAnalysis.GetValueOrDefault() == other.PmTaint.UsePmAnalysis.GetValueOrDefault()
                && UseTaintAnalysis == other.PmTaint.UseTaintAnalysis
                && CustomYaraRules.OrdinalEquals(other.Fingerprint.CustomYaraRules)
                && UseDefaultFingerprints == other.Fingerprint.UseDefaultFingerprints
                && UseCustomYaraRules == other.Fingerprint.UseCustomYaraRules
                && Level == other.BlackBox.Level
                && ScanScope == other.BlackBox.ScanScope
                && HeadersEquals(CustomHeaders, other.BlackBox.CustomHeaders)
                && Authentication.SafeEquals(other.BlackBox.Authentication)
                && ConfigurationPath.OrdinalIgnoreCaseEquals(other.BlackBox.ConfigurationPath)
                && ProxySettings.SafeEquals(other.BlackBox.ProxySettings)
                && BindAddress.OrdinalIgnoreCaseEquals(other.BlackBox.BindAddress)
                && AutocheckSite.OrdinalEquals(other.BlackBox.AutocheckSite)
                && HeadersEquals(AutocheckCustomHeaders, other.BlackBox.AutocheckCustomHeaders)
                && AutocheckAuthentication.SafeEquals(other.BlackBox.AutocheckAuthentication)
                && AutocheckProxySettings.SafeEquals(other.BlackBox.AutocheckProxySettings)
                && ProjectType == other.DotNet.ProjectType
                && SolutionFile.OrdinalIgnoreCaseEquals(other.DotNet.SolutionFile)
                && WebSiteFolder.OrdinalIgnoreCaseEquals(other.DotNet.WebSiteFolder)
            )
            {
                return true;
            }

            return false;
        }

        #endregion

    }
}
