using System;
using System.Collections.Generic;
using System.Linq;
using MessagePack;
using Messages.DataContracts;
using Messages.DataContracts.Enums;
using Messages.Extensions;
using Messages.Infrascture;
using Messages.JsonConverters;
using Messages.TrackerContracts;
using Newtonsoft.Json;
using Xunit;

namespace Messages.Tests
{
    public class IssueTests
    {
        private static IssueVulnerability Vulnerability() => new IssueVulnerability
        {
            Type = "Xss",
            PrimaryFile = "a.php",
            DataTrace = new[] { new TextSegment { Value = "in", File = "b.php" }, new TextSegment { Value = "out", File = "c.php" } },
        };

        private static IssueFingerprint Fingerprint() => new IssueFingerprint
        {
            Type = "lib",
            FingerprintIds = new[] { "f1", "f2" },
            ComponentName = "lib",
            ComponentVersion = "1.0",
        };

        /// <summary>
        /// An issue type with no packable class, used to check that such issues are dropped.
        /// </summary>
        private sealed class UnknownIssue : IssueBase
        {
            public override IssueType IssueType => IssueType.Unknown;
        }

        /// <summary>
        /// Packing returns a buffer that may be longer than the data, so it is cut to the reported
        /// length before unpacking.
        /// </summary>
        private static byte[] Trim((byte[] Data, long Length) packed) => packed.Data.Take((int)packed.Length).ToArray();

        [Fact]
        public void PackIssues_UnpacksEachIssueAsItsOwnClass()
        {
            var projectId = Guid.NewGuid();
            var issues = new List<IssueBase> { Vulnerability(), Fingerprint() };
            var withUnknown = new List<IssueBase>(issues) { new UnknownIssue() };
            // Lists and lazy sequences are both covered, with and without an unknown issue.
            foreach (var source in new IEnumerable<IssueBase>[] { issues, issues.Select(x => x), withUnknown, withUnknown.Select(x => x) })
            {
                var (unpacked, unpackedProjectId) = Trim(source.PackIssues(projectId)).UnpackIssues();
                Assert.Equal(projectId, unpackedProjectId);
                // The unknown issue is dropped, leaving the two known ones in order.
                Assert.Equal(2, unpacked.Count);
                var vulnerability = Assert.IsType<IssueVulnerability>(unpacked[0]);
                Assert.Equal("Xss", vulnerability.Type);
                Assert.Equal("c.php", vulnerability.DataTrace.Last().File);
                var fingerprint = Assert.IsType<IssueFingerprint>(unpacked[1]);
                Assert.Equal(new[] { "f1", "f2" }, fingerprint.FingerprintIds);
                Assert.Equal("1.0", fingerprint.ComponentVersion);
            }

            var (issue, id) = Trim(new IssueYaraMatch { RuleName = "r", PrimaryFile = "x.bin" }.PackIssue(projectId)).UnpackIssue();
            Assert.Equal(projectId, id);
            Assert.Equal("r", Assert.IsType<IssueYaraMatch>(issue).RuleName);
            // An unknown issue unpacks as null but keeps the project id.
            Assert.Equal((null, projectId), Trim(new UnknownIssue().PackIssue(projectId)).UnpackIssue());
        }

        [Fact]
        public void GetPropertyOffset_FindsNestedValues()
        {
            var data = MessagePackSerializer.Serialize(new Dictionary<string, object>
            {
                ["Items"] = new object[] { new Dictionary<string, object> { ["Name"] = "first" }, new Dictionary<string, object> { ["Name"] = "second" } },
            });
            // The path uses dotted names and [n] indexes. For uncompressed data, the offset points
            // into the same array.
            var offset = data.GetPropertyOffset("Items.[1].Name", 0, out var buffer);
            Assert.Same(data, buffer);
            Assert.Equal("second", MessagePackBinary.ReadString(buffer, offset, out _));
            // An index out of range and a missing key both throw.
            Assert.Throws<InvalidOperationException>(() => data.GetPropertyOffset("Items.[2].Name", 0, out _));
            Assert.Throws<InvalidOperationException>(() => data.GetPropertyOffset("Missing", 0, out _));

            // 200 characters is long enough for LZ4 to wrap the data in its extension header.
            var compressed = LZ4MessagePackSerializer.Serialize(new Dictionary<string, string> { ["Name"] = new string('n', 200) });
            Assert.Equal(99, MessagePackBinary.ReadExtensionFormatHeader(compressed, 0, out _).TypeCode);
            // The returned buffer is the decompressed copy, and the offset refers to it, not to
            // the input.
            var compressedOffset = compressed.GetPropertyOffset("Name", 0, out var decompressed);
            Assert.Equal(new string('n', 200), MessagePackBinary.ReadString(decompressed, compressedOffset, out _));
        }

        [Fact]
        public void IssueHelpersAndKeys()
        {
            var vulnerability = Vulnerability();
            // The last DataTrace segment is the vulnerable code unless VulnerableExpression is
            // set.
            Assert.Equal("out", vulnerability.GetVulnerableCode().Value);
            Assert.Equal("c.php", vulnerability.GetVulnerableFile());
            // The source file is PrimaryFile; the vulnerable file comes from the trace.
            Assert.Equal("a.php", vulnerability.GetSourceFile());
            vulnerability.VulnerableExpression = new TextSegment { Value = "expr", File = "d.php" };
            Assert.Equal("expr", vulnerability.GetVulnerableCode().Value);
            // An issue with no trace yields null.
            Assert.Null(new IssueWeakness().GetVulnerableCode());

            var scanResult = new ScanResult(Guid.NewGuid(), Guid.NewGuid());
            // IsNew holds only when IsNewInScanResultId equals the scan result's id.
            Assert.True(new IssueWeakness { IsNewInScanResultId = scanResult.Id }.IsNew(scanResult));
            Assert.False(new IssueWeakness().IsNew(scanResult));

            // GroupId takes precedence over Type.
            Assert.Equal("g", new IssueWeakness { GroupId = "g", Type = "t" }.GetParentItem());
            Assert.Equal("t", new IssueBlackBox { Type = "t" }.GetParentItem());
            // Name and version are concatenated with no separator.
            Assert.Equal("lib1.0", Fingerprint().GetParentItem());
            Assert.Equal("rx.bin", new IssueYaraMatch { RuleName = "r", PrimaryFile = "x.bin" }.GetParentItem());
            var configuration = new IssueConfiguration { Type = "t", PrimaryFile = "f" }.GetParentItem();
            // Configuration parents are 32 upper-case characters that change with the file.
            Assert.Equal(32, configuration.Length);
            Assert.Equal(configuration.ToUpperInvariant(), configuration);
            Assert.NotEqual(configuration, new IssueConfiguration { Type = "t", PrimaryFile = "g" }.GetParentItem());

            // Keys take the form "<IssueType>-<id>", one per fingerprint id.
            Assert.Equal(new[] { "Fingerprint-f1", "Fingerprint-f2" }, IssueDescriptionBase.GetKeys(Fingerprint()));
            Assert.Equal(new[] { "YaraMatch-r" }, IssueDescriptionBase.GetKeys(new IssueYaraMatch { RuleName = "r" }));
            Assert.Equal(new[] { "Vulnerability-Xss" }, IssueDescriptionBase.GetKeys(Vulnerability()));
            Assert.Equal("Weakness-a", IssueDescriptionBase.GetKey(new IssueTypeKey("a", IssueType.Weakness)));
            // Only the text up to the first dash is removed: "Vulnerability-a-b" gives "a-b".
            Assert.Equal("a-b", IssueDescriptionBase.GetIssueKey("Vulnerability-a-b"));
            // Key comparison ignores case and treats Vulnerability and BlackBox alike, but not
            // Weakness.
            Assert.Equal(new IssueTypeKey("xss", IssueType.Vulnerability), new IssueTypeKey("Xss", IssueType.BlackBox));
            Assert.Equal(new IssueTypeKey("xss", IssueType.Vulnerability).GetHashCode(), new IssueTypeKey("Xss", IssueType.BlackBox).GetHashCode());
            Assert.NotEqual(new IssueTypeKey("xss", IssueType.Vulnerability), new IssueTypeKey("xss", IssueType.Weakness));
        }

        [Fact]
        public void Issues_AreReadFromJsonAsTheirOwnClasses()
        {
            var issues = new List<IssueBase> { Vulnerability(), Fingerprint(), new IssueBlackBox { Type = "b" } };
            var json = JsonConvert.SerializeObject(issues);
            // JSON carries a Class discriminator. Reading concrete types from a plain list needs
            // IssueConverter.
            Assert.Contains("\"Class\":1", json);
            var read = JsonConvert.DeserializeObject<List<IssueBase>>(json, new JsonSerializerSettings { Converters = { new IssueConverter() } });
            Assert.Equal(new[] { typeof(IssueVulnerability), typeof(IssueFingerprint), typeof(IssueBlackBox) }, read.Select(x => x.GetType()));
            Assert.Equal("c.php", ((IssueVulnerability)read[0]).DataTrace.Last().File);

            var projectId = Guid.NewGuid();
            // The wrapper types restore concrete issue classes without extra settings.
            var many = JsonConvert.DeserializeObject<AddIssuesInfo>(JsonConvert.SerializeObject(new AddIssuesInfo(issues, projectId)));
            Assert.Equal(projectId, many.ProjectId);
            Assert.Equal(new[] { typeof(IssueVulnerability), typeof(IssueFingerprint), typeof(IssueBlackBox) }, many.Issues.Select(x => x.GetType()));
            var one = JsonConvert.DeserializeObject<AddIssueInfo>(JsonConvert.SerializeObject(new AddIssueInfo(Fingerprint(), projectId)));
            Assert.Equal("lib", Assert.IsType<IssueFingerprint>(one.Issue).ComponentName);
        }

        [Fact]
        public void DescriptionsAndMetadata_RoundTripAsTheirOwnClasses()
        {
            IssueDescriptionBase description = new IssueDescription("Vulnerability-Xss", IssueType.Vulnerability, new Dictionary<int, DescriptionValue>
            {
                [1049] = new DescriptionValue("ru", "d", "h"),
                [1033] = new DescriptionValue("en", "d", "h"),
            });
            IssueDescriptionBase fingerprint = new IssueFingerprintDescription("Fingerprint-f1", IssueType.Fingerprint, new Dictionary<int, FingerprintDescriptionValue>
            {
                [1049] = new FingerprintDescriptionValue("ru", "d", "l", "s", "sl"),
            });
            IssueBaseMetadata metadata = new IssueMetadata("Vulnerability-Xss", IssueType.Vulnerability, IssueLevel.High, "79", "A7", "6.5.7", "SI-10");
            IssueBaseMetadata fingerprintMetadata = new IssueFingerprintMetadata("Fingerprint-f1", IssueType.Unknown, IssueLevel.Medium, "lib", "CVE-1", "CWE-2", new CvssData("b", "1", "t", "2"));
            // The fingerprint metadata type is forced to Fingerprint whatever was passed.
            Assert.Equal(IssueType.Fingerprint, fingerprintMetadata.IssueType);

            T Packed<T>(T value) => MessagePackSerializer.Deserialize<T>(MessagePackSerializer.Serialize(value));
            T Json<T>(T value) => JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(value));

            foreach (var copy in new[] { Packed(description), Json(description) })
            {
                Assert.Equal("en", Assert.IsType<IssueDescription>(copy)[1033].Header);
                Assert.Equal("ru", copy[1049].Header);
                // Locale 1031 is absent and falls back to the 1033 entry.
                Assert.Equal("en", copy[1031].Header);
            }

            foreach (var copy in new[] { Packed(fingerprint), Json(fingerprint) })
            {
                // 1033 is absent, yet the lookup still returns the one stored value.
                Assert.Equal("sl", ((FingerprintDescriptionValue)Assert.IsType<IssueFingerprintDescription>(copy)[1033]).SolutionLink);
            }

            foreach (var copy in new[] { Packed(metadata), Json(metadata) })
            {
                Assert.Equal("A7", Assert.IsType<IssueMetadata>(copy).OwaspId);
                Assert.Equal(IssueLevel.High, copy.Level);
            }

            foreach (var copy in new[] { Packed(fingerprintMetadata), Json(fingerprintMetadata) })
            {
                var typed = Assert.IsType<IssueFingerprintMetadata>(copy);
                Assert.Equal("lib", typed.ComponentName);
                Assert.Equal("2", typed.Cvss.TempScore);
            }

            var unknown = new IssueDescription("k", IssueType.Unknown, null);
            // The Unknown type cannot be written in either format, and its indexer returns null.
            Assert.ThrowsAny<Exception>(() => JsonConvert.SerializeObject((IssueDescriptionBase)unknown));
            Assert.ThrowsAny<Exception>(() => MessagePackSerializer.Serialize((IssueDescriptionBase)unknown));
            Assert.Null(unknown[1033]);
        }

        [Fact]
        public void TrackerConnectionSettings_RoundTripWithTheirCredentials()
        {
            var basic = new ConnectionSettings { Host = "http://tracker", Credentials = new BasicCredentials { UserName = "u", Password = "p" } };
            var oauth = new ConnectionSettings { Host = "http://tracker", Credentials = new OAuth1ACredentials { Token = "t", TokenSecret = "s", AuthData = new AuthData { ConsumerKey = "c" } } };

            var json = JsonConvert.SerializeObject(basic);
            // JSON carries an authType field naming the credential class.
            Assert.Contains("\"authType\":\"Basic\"", json);
            var basicJson = JsonConvert.DeserializeObject<ConnectionSettings>(json);
            var basicPacked = MessagePackSerializer.Deserialize<ConnectionSettings>(MessagePackSerializer.Serialize(basic));
            foreach (var copy in new[] { basicJson, basicPacked })
            {
                // The Id survives both formats.
                Assert.Equal(basic.Id, copy.Id);
                Assert.Equal("u", Assert.IsType<BasicCredentials>(copy.Credentials).UserName);
            }

            var oauthJson = JsonConvert.DeserializeObject<ConnectionSettings>(JsonConvert.SerializeObject(oauth));
            var oauthPacked = MessagePackSerializer.Deserialize<ConnectionSettings>(MessagePackSerializer.Serialize(oauth));
            foreach (var copy in new[] { oauthJson, oauthPacked })
            {
                var credentials = Assert.IsType<OAuth1ACredentials>(copy.Credentials);
                Assert.Equal("s", credentials.TokenSecret);
                Assert.Equal("c", credentials.AuthData.ConsumerKey);
            }
        }

        [Fact]
        public void YaraMetadata_RoundTripsByItsUnion()
        {
            var values = new IYaraMetadata[] { new YaraMetadataBool(true), new YaraMetadataInt32(5), new YaraMetadataString("s"), new YaraMetadataObject("o") };
            var read = MessagePackSerializer.Deserialize<IYaraMetadata[]>(MessagePackSerializer.Serialize(values));
            // Each metadata kind comes back as its own class through the union.
            Assert.Equal(new[] { MetadataType.Bool, MetadataType.Int32, MetadataType.String, MetadataType.Object }, read.Select(x => x.Type));
            Assert.True(((YaraMetadataBool)read[0]).Value);
            Assert.Equal(5, ((YaraMetadataInt32)read[1]).Value);
            Assert.Equal("s", ((YaraMetadataString)read[2]).Value);
            Assert.Equal("o", ((YaraMetadataObject)read[3]).Value);
        }
    }
}
