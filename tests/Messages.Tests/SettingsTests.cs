/*
 * Checks the scan-settings contracts and their neighbours: defaults with the pattern and type
 * helpers, scan-target checks against the file system, and pruning of skip lists. It also covers
 * cloning, UpdateFrom and value equality, MessagePack and JSON forms, and the black-box
 * authentication XML. Further tests cover global, mail and source-control settings, report
 * templates and defaults, plug-in views of core parameters, and fingerprint signatures. Tests that
 * need settings start from NewSettings, a freshly defaulted instance, so one test's edits cannot
 * reach another.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MessagePack;
using Messages.AI2;
using Messages.DataContracts;
using Messages.DataContracts.Enums;
using Messages.DataContracts.Report;
using Messages.DataContracts.ScanParameters;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Messages.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// A new defaulted instance on every call.
        /// </summary>
        private static IScanSettings NewSettings() => new ScanSettings().SetDefaults();

        [Fact]
        public void Defaults_AndPatternHelpers()
        {
            var settings = NewSettings();
            Assert.Equal(ScanAppType.Configuration | ScanAppType.Fingerprint | ScanAppType.PmTaint, settings.Common.ScanAppType);
            Assert.Equal(3600, settings.Source.PreprocessingTimeout);
            Assert.Equal("http://localhost", settings.Common.Site);
            Assert.Equal("http://localhost", settings.BlackBox.AutocheckSite);
            // The default disabled list has 31 entries. The settings hold their own list instance
            // rather than the shared defaults list, so edits to the settings leave the defaults
            // untouched.
            Assert.Equal(31, settings.PmTaint.DisabledPatterns.Count);
            Assert.NotSame(ScanSettingsDefaults.DisabledPatterns, settings.PmTaint.DisabledPatterns);

            // Both setters sort their input and drop empty entries, and an available pattern that
            // is disabled is not enabled. The available list c, a, "", b minus the disabled a and
            // b leaves only c.
            settings.SetDisabledPatterns(new[] { "b", "a" }).SetAvailablePatterns(new[] { "c", "a", "", "b" });
            Assert.Equal(new[] { "a", "b" }, settings.PmTaint.DisabledPatterns);
            Assert.Equal(new[] { "c" }, settings.PmTaint.EnabledPatterns);
            // Disabling c afterwards also removes it from the enabled list, leaving that list
            // empty.
            settings.SetDisabledPatterns(new[] { "c" });
            Assert.Empty(settings.PmTaint.EnabledPatterns);
            // Disabled types are sorted the same way, with the empty entry dropped.
            settings.SetDisabledTypes(new[] { "z", "", "y" });
            Assert.Equal(new[] { "y", "z" }, settings.Common.DisabledTypes);

            settings.Common.ProgrammingLanguage = ProgrammingLanguage.Php;
            settings.DotNet.ProjectType = DotNetProjectType.Solution;
            settings.DotNet.SolutionFile = "a.sln";
            settings.Java.JavaParameters = "-x";
            // With PHP selected, cleanup resets the .NET project type to None and clears the .NET
            // solution file and the Java parameters.
            settings.CleanUpForCurrentProgrammingLanguage();
            Assert.Equal(DotNetProjectType.None, settings.DotNet.ProjectType);
            Assert.Null(settings.DotNet.SolutionFile);
            Assert.Null(settings.Java.JavaParameters);

            settings.Common.ProgrammingLanguage = ProgrammingLanguage.CSharp;
            settings.DotNet.ProjectType = DotNetProjectType.Solution;
            settings.DotNet.SolutionFile = "a.sln";
            settings.DotNet.WebSiteFolder = "web";
            // With C# and a Solution project, cleanup keeps the solution file but clears the
            // web-site folder.
            settings.CleanUpForCurrentProgrammingLanguage();
            Assert.Equal("a.sln", settings.DotNet.SolutionFile);
            Assert.Null(settings.DotNet.WebSiteFolder);
        }

        [Fact]
        public void SetScanTargetWithExistsCheck_StoresFoldersWithATrailingSlash()
        {
            // TempFolder is disposed at the end of the block.
            using (var folder = new TempFolder())
            {
                var settings = NewSettings();
                // A folder target is stored with a directory separator appended; a file target is
                // stored unchanged.
                settings.SetScanTargetWithExistsCheck(folder.Path);
                Assert.Equal(folder.Path + Path.DirectorySeparatorChar, settings.Common.ScanTarget);

                var file = folder.File("a.cs");
                settings.SetScanTargetWithExistsCheck(file);
                Assert.Equal(file, settings.Common.ScanTarget);

                // A path that does not exist makes the setter throw IOException.
                Assert.Throws<IOException>(() => settings.SetScanTargetWithExistsCheck(folder.Path + "/missing"));
            }
        }

        [Fact]
        public void OptimizeSkipFilesFolders_KeepsTheParentAndDropsWhatLiesUnderIt()
        {
            // An entry that lies under another entry is dropped.
            Assert.Equal(new[] { "a" }, ScanSettingsHelper.OptimizeSkipFilesFolders(new[] { "a", "a/b" }));
            // Trailing slashes are trimmed and duplicates removed: "a/b/", "c", "a/", "a/d", "c"
            // becomes "a", "c".
            Assert.Equal(new[] { "a", "c" }, ScanSettingsHelper.OptimizeSkipFilesFolders(new[] { "a/b/", "c", "a/", "a/d", "c" }));
            // A null list yields an empty result, and an empty string entry is dropped.
            Assert.Empty(ScanSettingsHelper.OptimizeSkipFilesFolders(null));
            Assert.Equal(new[] { "a", "b/c" }, ScanSettingsHelper.OptimizeSkipFilesFolders(new[] { "", "a", "b/c" }));
            // Only true path prefixes count, with either slash as the separator. "ab/c" falls
            // under "ab", and "a\\b" and "a/b" fall under "a", but "a.x" and "ab" are kept beside
            // "a". The result comes out sorted, not in input order.
            Assert.Equal(new[] { "a", "a.x", "ab" }, ScanSettingsHelper.OptimizeSkipFilesFolders(new[] { "ab/c", "a.x", "a", "ab", "a\\b", "a/b" }));
        }

        [Fact]
        public void Clone_UpdateFrom_AndEquality()
        {
            var settings = NewSettings();
            ((ScanSettings)settings).Name = "n";
            settings.Common.SkipFilesFolders = new List<string> { "x" };

            // A clone gets a new Id but compares equal, so Equals ignores Id. The clone has its
            // own skip list, and Clone(true) keeps the Id.
            var clone = settings.Clone();
            Assert.NotEqual(settings.Id, clone.Id);
            Assert.True(settings.Equals(clone));
            Assert.NotSame(settings.Common.SkipFilesFolders, clone.Common.SkipFilesFolders);
            Assert.Equal(settings.Id, settings.Clone(true).Id);

            var source = (ScanSettings)NewSettings();
            source.Name = "source";
            source.ScanTarget = "C:\\p\\";
            source.ProgrammingLanguage = ProgrammingLanguage.Java;
            source.ThreadCount = 7;
            // UpdateFrom copies content into the target but keeps the target's Id and ThreadCount.
            // Because the source then equals the target although ThreadCount is 7 against 3,
            // ThreadCount plays no part in equality.
            var target = new ScanSettings { ThreadCount = 3 };
            var id = target.Id;
            target.UpdateFrom(source);
            Assert.Equal(id, target.Id);
            Assert.Equal(3, target.ThreadCount);
            Assert.Equal("source", target.Name);
            Assert.Equal(ProgrammingLanguage.Java, target.ProgrammingLanguage);
            Assert.True(source.Equals((IScanSettings)target));

            var first = (ScanSettings)NewSettings();
            var second = (ScanSettings)NewSettings();
            Assert.True(first.Equals(second));
            // Equality and the hash code ignore letter case in ScanTarget and Site, treat a null
            // skip list like an empty one, and ignore DisableInterpretCores. A changed Name still
            // breaks equality.
            first.ScanTarget = "C:\\A";
            second.ScanTarget = "c:\\a";
            first.SkipFilesFolders = null;
            second.SkipFilesFolders = new List<string>();
            first.Site = "http://A";
            second.Site = "http://a";
            first.DisableInterpretCores = true;
            Assert.True(first.Equals(second));
            Assert.Equal(first.GetHashCode(), second.GetHashCode());
            second.Name = "N";
            Assert.False(first.Equals(second));
        }

        [Fact]
        public void ScanSettings_RoundTripThroughMessagePackAndJson()
        {
            IScanSettings settings = NewSettings();
            settings.Common.ProgrammingLanguage = ProgrammingLanguage.Python;
            ((ScanSettings)settings).Name = "n";

            var packed = MessagePackSerializer.Serialize(settings);
            // The packed settings begin with a two-element array header.
            Assert.Equal(2, MessagePackBinary.ReadArrayHeader(packed, 0, out _));
            var unpacked = MessagePackSerializer.Deserialize<IScanSettings>(packed);
            Assert.Equal(settings.Id, unpacked.Id);
            Assert.True(settings.Equals(unpacked));

            var json = JsonConvert.SerializeObject(settings);
            var token = JObject.Parse(json);
            // Enums are written by name, and the flags value becomes a comma-separated list of
            // names.
            Assert.Equal("Python", (string)token["ProgrammingLanguage"]);
            Assert.Equal("Configuration, Fingerprint, PmTaint", (string)token["ScanAppType"]);
            var read = JsonConvert.DeserializeObject<ScanSettings>(json);
            Assert.Equal(settings.Id, read.Id);
            Assert.True(settings.Equals(read));

            // A missing ProgrammingLanguage reads as None, and a numeric ScanAppType is accepted
            // in place of the names.
            token.Remove("ProgrammingLanguage");
            token["ScanAppType"] = (int)ScanAppType.Java;
            var partial = token.ToObject<ScanSettings>();
            Assert.Equal(ProgrammingLanguage.None, partial.ProgrammingLanguage);
            Assert.Equal(ScanAppType.Java, partial.ScanAppType);
        }

        [Fact]
        public void BlackBoxLogin_WritesAuthXml_AndComparesByValue()
        {
            // Authentication with no type set renders as an empty string.
            Assert.Equal("", new BlackBoxAuthentication().ToString());

            var http = new BlackBoxAuthentication();
            http.AuthItem.Credentials.Type = AuthType.Http;
            http.AuthItem.Domain = "d";
            http.AuthItem.TestUrl = "http://t/?a=1&b=<2>";
            http.AuthItem.Credentials.Login.Value = "user";
            http.AuthItem.Credentials.Password.Value = "p&w";
            // The HTTP variant renders an auth element and escapes &, < and > in the URL and in
            // the credentials.
            var httpXml = http.ToString();
            Assert.Contains("<auth", httpXml);
            Assert.Contains("http://t/?a=1&amp;b=&lt;2&gt;", httpXml);
            Assert.Contains("<username>user</username>", httpXml);
            Assert.Contains("<password>p&amp;w</password>", httpXml);

            var form = new BlackBoxAuthentication();
            form.AuthItem.Credentials.Type = AuthType.Form;
            form.AuthItem.FormUrl = "http://f";
            // The form variant includes the form URL, the login regexp and the password field
            // name.
            form.AuthItem.Credentials.Login = new MappedAuthenticationObject { Name = "login", Value = "u", Regexp = "u.*", IsRegexp = true };
            form.AuthItem.Credentials.Password = new MappedAuthenticationObject { Name = "pass", Value = "p" };
            var formXml = form.ToString();
            Assert.Contains("http://f", formXml);
            Assert.Contains("u.*", formXml);
            Assert.Contains("pass", formXml);

            var cookie = new BlackBoxAuthentication();
            cookie.AuthItem.Credentials.Type = AuthType.RawCookie;
            cookie.AuthItem.Credentials.Cookie = "c1=v1; c2=<v2>";
            // A raw cookie string is split into one item per cookie, the separating semicolon
            // stays with the cookie before it, and each item's text is escaped.
            Assert.Contains("<item>c1=v1;</item><item>c2=&lt;v2&gt;</item>", cookie.ToString());

            // The clone compares equal with the same hash code. Changing the clone's login
            // afterwards breaks equality, so the clone's Login is a separate object, not shared
            // with the original.
            var clone = form.Clone();
            Assert.True(form.Equals(clone));
            Assert.Equal(form.GetHashCode(), clone.GetHashCode());
            clone.AuthItem.Credentials.Login.Value = "other";
            Assert.False(form.Equals(clone));

            // Proxy settings compare by value, including the port.
            var proxy = new BlackBoxProxySettings { IsEnabled = true, Host = "h", Port = 8080, Username = "u" };
            Assert.True(proxy.Equals(proxy.Clone()));
            Assert.Equal(proxy.GetHashCode(), proxy.Clone().GetHashCode());
            Assert.False(proxy.Equals(new BlackBoxProxySettings { IsEnabled = true, Host = "h", Port = 8081, Username = "u" }));
        }

        [Fact]
        public void GlobalMailAndSourceControlSettings()
        {
            var global = new GlobalSettings
            {
                LanguageId = "en",
                ReportMailSenderParameters = new ReportMailSenderParameters { SmtpServerAddress = "smtp", EmailRecipients = "r", SenderEmail = "s" },
                ProxyCredentals = new ProxyCredentals { User = "u", Password = "p" },
            };
            // Clone gives a new Id unless true is passed, and the copy compares equal.
            var copy = global.Clone();
            Assert.NotEqual(global.Id, copy.Id);
            Assert.True(global.Equals(copy));
            Assert.Equal(global.Id, global.Clone(true).Id);

            var mail = global.ReportMailSenderParameters;
            // The mail settings pass validation here. They fail when the sender is missing and the
            // recipients are only whitespace.
            Assert.True(mail.IsEmailSettingsValid());
            Assert.False(new ReportMailSenderParameters { SmtpServerAddress = "smtp", EmailRecipients = " " }.IsEmailSettingsValid());
            var target = new ReportMailSenderParameters();
            var reference = target;
            // Populate fills the existing target instance; the ref variable still points at that
            // same object afterwards.
            mail.Populate(ref target);
            Assert.Same(reference, target);
            Assert.True(mail.Equals(target));

            var source = new SourceControlSettings { CheckoutDir = "C:\\Src", User = "user", RepositoryUrl = "git://r", CredentialsId = Guid.NewGuid() };
            var sourceCopy = source.Clone();
            Assert.True(source.Equals(sourceCopy));
            // CheckoutDir compares without regard to case, and the hash code agrees, but User is
            // case-sensitive.
            sourceCopy.CheckoutDir = "c:\\src";
            Assert.True(source.Equals(sourceCopy));
            Assert.Equal(source.GetHashCode(), sourceCopy.GetHashCode());
            sourceCopy.User = "USER";
            Assert.False(source.Equals(sourceCopy));
        }

        [Fact]
        public void ReportTemplatesAndParameters()
        {
            // Unpack reverses Pack, and both pass null through unchanged.
            Assert.Equal("<report/>", ReportTemplate.Unpack(ReportTemplate.Pack("<report/>")));
            Assert.Null(ReportTemplate.Pack(null));
            Assert.Null(ReportTemplate.Unpack(null));

            var template = new ReportTemplate { Name = "t", Data = "<data/>" };
            var json = JObject.Parse(JsonConvert.SerializeObject(template));
            // JSON leaves Data out, while MessagePack keeps it.
            Assert.Null(json["Data"]);
            var read = MessagePackSerializer.Deserialize<ReportTemplate>(MessagePackSerializer.Serialize(template));
            Assert.Equal(template.Id, read.Id);
            Assert.Equal("<data/>", read.Data);

            var favourite = new ReportTemplate { IsFavorite = true };
            // GetDefault picks the favourite template, or the first one when none is marked as
            // favourite. A blank output path makes it throw ArgumentNullException.
            var defaults = UserReportParameters.GetDefault("out", new[] { new ReportTemplate(), favourite });
            Assert.Equal(favourite.Id, defaults.ReportTemplateId);
            var first = new ReportTemplate();
            Assert.Equal(first.Id, UserReportParameters.GetDefault("out", new[] { first, new ReportTemplate() }).ReportTemplateId);
            Assert.Throws<ArgumentNullException>(() => UserReportParameters.GetDefault(" ", new[] { first }));
            var clone = defaults.Clone();
            Assert.True(defaults.Equals(clone));
            Assert.Equal(defaults.GetHashCode(), clone.GetHashCode());
            // IncludeDFD takes part in equality.
            clone.IncludeDFD = false;
            Assert.False(defaults.Equals(clone));
        }

        [Fact]
        public void ScanCoreParameters_AreReadByThePlugInSide()
        {
            var parameters = new FingerprintScanParameters
            {
                AnalysisType = AnalysisType.StartFromInputPoints | AnalysisType.StartFromVulnerableFunctions,
                SysResourcesConsumption = SysResourcesConsumption.High,
                CustomYaraRules = "rule",
                SkipFileFormats = new[] { "*.txt" },
            };
            var json = JsonConvert.SerializeObject(parameters);
            // The plug-in-side FingerprintParameters reads the same JSON differently. The
            // AnalysisType flags become the bool array true, false, true, and the resource level
            // becomes its name. The core-side type still reads the original flags back.
            var plugIn = JsonConvert.DeserializeObject<FingerprintParameters>(json);
            Assert.Equal(new[] { true, false, true }, plugIn.AnalysisType);
            Assert.Equal("High", plugIn.SysResourcesConsumption);
            Assert.Equal("rule", plugIn.CustomYaraRules);
            Assert.Equal(parameters.AnalysisType, JsonConvert.DeserializeObject<FingerprintScanParameters>(json).AnalysisType);

            var packed = MessagePackSerializer.Serialize(parameters);
            // The packed form carries property names.
            Assert.Contains("AnalysisType", MessagePackSerializer.ToJson(packed));
            var unpacked = MessagePackSerializer.Deserialize<FingerprintScanParameters>(packed);
            Assert.Equal(parameters.AnalysisType, unpacked.AnalysisType);
            Assert.Equal("rule", unpacked.CustomYaraRules);

            var pattern = new PmPatternInfo { Key = "k", Languages = ProgrammingLanguages.Java, FilenameWildcard = "*.java", Value = "v" };
            // ToString joins key, languages, wildcard and value with "; ".
            Assert.Equal("k; Java; *.java; v", pattern.ToString());

            // The value holds an embedded null character, and both copies must keep it along with
            // the two flags.
            var item = new SandListItem("k", "v\0x", false, true);
            var itemJson = JsonConvert.DeserializeObject<SandListItem>(JsonConvert.SerializeObject(item));
            var itemPacked = MessagePackSerializer.Deserialize<SandListItem>(MessagePackSerializer.Serialize(item));
            foreach (var copy in new[] { itemJson, itemPacked })
            {
                Assert.Equal("v\0x", copy.Value);
                Assert.False(copy.UseLocalization);
                Assert.True(copy.IsUrl);
            }
        }

        [Fact]
        public void FingerprintSignatures_CompareByContent_AndRoundTrip()
        {
            // Builds a fingerprint from a unit order and a list of versions, with every other part
            // fixed.
            Fingerprint Make(string unitOrder, params string[] versions) => new Fingerprint(
                "lib",
                new[] { new FileInformation(new[] { new RegexInfo("a.*", "f") }, new RegexInfo[0], new[] { new HashData("h", "1.0") }, "lib.jar", null) },
                new[] { new ComponentVersionMap("id", versions.Select(v => new VersionData(v, null, true, null, false)).ToArray()) },
                unitOrder);

            var fingerprint = Make("u1", "1.0", "2.0");
            // The unit order is ignored by equality and the hash code, but the order of the
            // versions is not.
            Assert.True(fingerprint.Equals(Make("u2", "1.0", "2.0")));
            Assert.Equal(fingerprint.GetHashCode(), Make("u2", "1.0", "2.0").GetHashCode());
            Assert.False(fingerprint.Equals(Make("u1", "2.0", "1.0")));
            // An empty pattern leaves CompiledRegex null; a non-empty one compiles to a working
            // regex.
            Assert.Null(new RegexInfo("", "f").CompiledRegex);
            Assert.Matches(new RegexInfo("a.*", "f").CompiledRegex, "abc");

            var packed = MessagePackSerializer.Deserialize<Fingerprint>(MessagePackSerializer.Serialize(fingerprint));
            var json = JsonConvert.DeserializeObject<Fingerprint>(JsonConvert.SerializeObject(fingerprint));
            Assert.True(fingerprint.Equals(packed));
            Assert.True(fingerprint.Equals(json));
            Assert.Equal("lib", json.ComponentName);

            var pmPattern = new PmPattern("k", "p", "*.js", ProgrammingLanguages.JavaScript, DataFormat.Json);
            // PmPattern compares the pattern text case-sensitively, and ComponentVersion compares
            // the component name case-sensitively.
            Assert.True(pmPattern.Equals(new PmPattern("k", "p", "*.js", ProgrammingLanguages.JavaScript, DataFormat.Json)));
            Assert.False(pmPattern.Equals(new PmPattern("k", "P", "*.js", ProgrammingLanguages.JavaScript, DataFormat.Json)));
            Assert.True(new ComponentVersion("core", "1").Equals(new ComponentVersion("core", "1")));
            Assert.False(new ComponentVersion("core", "1").Equals(new ComponentVersion("Core", "1")));
        }
    }
}
