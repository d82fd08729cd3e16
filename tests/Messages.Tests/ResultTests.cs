/*
 * Checks the result-side contracts of a scan. It covers how typed scan errors are built, hashed
 * and carried through MessagePack, JSON and the packed error stream, and how progress and stage
 * helpers classify a scan. It also covers how a statistic object reports only its changed fields
 * as a JSON delta, and how environments, projects and warnings compare and round-trip. Every error
 * made by the Timeout helper shares the one ScanResultId, and the packing test expects that id
 * back after unpacking. The nested Named class exists only to exercise delta tracking on a string
 * property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MessagePack;
using Messages.AI3;
using Messages.DataContracts;
using Messages.DataContracts.Common;
using Messages.DataContracts.Enums;
using Messages.Errors;
using Messages.Extensions;
using Messages.Infrascture.Enums;
using Messages.JsonConverters;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Messages.Tests
{
    public class ResultTests
    {
        /// <summary>
        /// Shared by every error the tests build, so the packed-stream test can compare the result
        /// id that UnpackScanErrorsWithForeignIds returns against a single known value.
        /// </summary>
        private static readonly Guid ScanResultId = Guid.NewGuid();

        /// <summary>
        /// Smallest DeltaBase subtype whose setter goes through TrackExchangeValue. It is used at
        /// the end of Statistic_TracksDeltas to show that a tracked change to null is written into
        /// the delta.
        /// </summary>
        private sealed class Named : DeltaBase
        {
            private string _name;

            public string Name
            {
                get => _name;
                set => TrackExchangeValue(ref _name, value);
            }
        }

        /// <summary>
        /// The message defaults to "m", so callers can vary just the file name or just the message
        /// and compare the resulting hashes.
        /// </summary>
        private static ScanError Timeout(string file, string message = "m") =>
            ScanError.Create(typeof(ScanTimeout), new ScanTimeout(file), ScanResultId, message, Stage.Scan, WorkType.Scan, "p");

        [Fact]
        public void ScanErrorCreate_HashesContentAndMakesTheTypedError()
        {
            var error = Timeout("A.cs");
            // The non-generic factory returns the generic subclass for the payload type it is
            // given, with a 20-byte hash and the payload type's short name as ErrorType.
            Assert.IsType<ScanError<ScanTimeout>>(error);
            Assert.Equal(20, error.Hash.Length);
            Assert.Equal("ScanTimeout", error.ErrorType);

            // Each instance gets a fresh Id. The hash is expected to match when only the file
            // name's letter case differs ("A.cs" against "a.cs"), but a message that differs only
            // in case ("m" against "M") changes it.
            var sameContent = Timeout("a.cs");
            Assert.NotEqual(error.Id, sameContent.Id);
            Assert.Equal(error.Hash, sameContent.Hash);
            Assert.NotEqual(error.Hash, Timeout("A.cs", "M").Hash);

            // An ErrorInfo whose type name is "Unknown" instead of the payload's type makes Create
            // throw ArgumentException. One built through ErrorInfo.Create from the same payload,
            // message and "p" is accepted and hashes like the direct factory call above.
            var info = new ErrorInfo<ScanTimeout>("Unknown", new ScanTimeout("a.cs"), "m", false);
            Assert.Throws<ArgumentException>(() => ScanError.Create(info, ScanResultId, Stage.Scan, WorkType.Scan));
            var fromInfo = ScanError.Create(ErrorInfo.Create(typeof(ScanTimeout), new ScanTimeout("a.cs"), "m", false, "p"), ScanResultId, Stage.Scan, WorkType.Scan);
            Assert.Equal(error.Hash, fromInfo.Hash);

            // The {fileName} placeholder in the message template is filled from the payload, so
            // the template with file "A.cs" formats to "Timeout in A.cs".
            Assert.Equal("Timeout in A.cs", ScanError.Create(typeof(ScanTimeout), new ScanTimeout("A.cs"), ScanResultId, "Timeout in {fileName}", Stage.Scan, WorkType.Scan, "p").FormattedErrorMessage);
        }

        [Fact]
        public void ErrorInfo_IsCreatedByType_RoundTrips_AndComparesByValue()
        {
            // ErrorInfo.Create picks ErrorInfo<T> from the runtime type it is given and rejects a
            // type that is not an error payload, such as string.
            var info = ErrorInfo.Create(typeof(ScanTimeout), new ScanTimeout("a.cs"), "msg", true);
            Assert.IsType<ErrorInfo<ScanTimeout>>(info);
            Assert.Throws<ArgumentException>(() => ErrorInfo.Create(typeof(string), "x", "msg", true));

            // Three copies are compared against the original: one read back from MessagePack, one
            // read back from JSON and one created afresh. Each must be equal through both equality
            // interfaces and share the hash code.
            var packed = (ErrorInfo)MessagePackSerializer.NonGeneric.Deserialize(info.GetType(), MessagePackSerializer.NonGeneric.Serialize(info.GetType(), info));
            var json = JsonConvert.SerializeObject(info);
            Assert.Equal("msg", (string)JObject.Parse(json)["ErrorMessage"]);
            var read = (ErrorInfo)JsonConvert.DeserializeObject(json, info.GetType());
            var other = ErrorInfo.Create(typeof(ScanTimeout), new ScanTimeout("a.cs"), "msg", true);
            foreach (var copy in new[] { packed, read, other })
            {
                Assert.True(((IEquatable<IErrorInfo<ErrorBase>>)info).Equals(copy));
                Assert.True(((IEquatable<ErrorInfo>)info).Equals(copy));
                Assert.Equal(info.GetHashCode(), copy.GetHashCode());
            }

            // Only the payload's file name differs here, so the payload takes part in equality.
            Assert.False(((IEquatable<IErrorInfo<ErrorBase>>)info).Equals(ErrorInfo.Create(typeof(ScanTimeout), new ScanTimeout("b.cs"), "msg", true)));
        }

        [Fact]
        public void PackScanErrors_UnpacksEachConcreteType()
        {
            var projectId = Guid.NewGuid();
            var errors = new List<ScanError>
            {
                Timeout("a.cs"),
                ScanError.Create(typeof(JdkNotFound), new JdkNotFound("C:\\jdk", "1.8"), ScanResultId, "m", Stage.Precheck, WorkType.Scan, "p"),
            };

            // An error of a type missing from SealedHeirs is left out, in the header's count too.
            var unknown = new ScanError<ScanTimeout>(Guid.NewGuid(), null, ScanResultId, "OwnError", new ScanTimeout("b.cs"), "m", Stage.Scan, WorkType.Scan, "p", false, ErrorLevel.Error);
            // The same two errors are packed from a list, from a lazy LINQ sequence and from a
            // list with the extra unknown-type error. Each must unpack to the two known errors in
            // their original order, with the project and result ids carried alongside.
            foreach (var source in new IEnumerable<ScanError>[] { errors, errors.Select(x => x), errors.Append(unknown).ToList() })
            {
                // Only the first length bytes of data belong to the packed stream, so the buffer
                // is cut to that length before unpacking.
                var (data, length) = source.PackScanErrors(projectId, ScanResultId);
                var (unpacked, unpackedProjectId, unpackedScanResultId) = data.Take((int)length).ToArray().UnpackScanErrorsWithForeignIds();
                Assert.Equal(projectId, unpackedProjectId);
                Assert.Equal(ScanResultId, unpackedScanResultId);
                Assert.Equal(new[] { typeof(ScanError<ScanTimeout>), typeof(ScanError<JdkNotFound>) }, unpacked.Select(x => x.GetType()));
                Assert.Equal(errors.Select(x => x.Id), unpacked.Select(x => x.Id));
                Assert.Equal("C:\\jdk", ((ScanError<JdkNotFound>)unpacked.Last()).Error.ExpectedPath);
            }

            // An empty byte array unpacks to an empty collection rather than throwing.
            Assert.Empty(new byte[0].UnpackScanErrors());
        }

        [Fact]
        public void ScanErrors_AreReadFromJsonWithTheConverter()
        {
            // The second error passes null where Timeout passes "p", so the converter must also
            // cope with that field being null.
            var errors = new List<ScanError> { Timeout("a.cs"), ScanError.Create(typeof(UnknownError), new UnknownError(), ScanResultId, "m", Stage.Scan, WorkType.Scan, null) };
            // With ScanErrorConverter registered, a List<ScanError> reads back as the concrete
            // generic subclasses, keeping the payload's FileName and the hash.
            var settings = new JsonSerializerSettings { Converters = { new ScanErrorConverter() } };
            var read = JsonConvert.DeserializeObject<List<ScanError>>(JsonConvert.SerializeObject(errors), settings);
            Assert.Equal(new[] { typeof(ScanError<ScanTimeout>), typeof(ScanError<UnknownError>) }, read.Select(x => x.GetType()));
            Assert.Equal("a.cs", ((ScanError<ScanTimeout>)read[0]).Error.FileName);
            Assert.Equal(errors[0].Hash, read[0].Hash);
        }

        [Fact]
        public void ScanResultAndProgress()
        {
            var settings = new ScanSettings();
            var result = new ScanResult(Guid.NewGuid(), settings) { Progress = new ScanProgress(Stage.Scan, "s", 40) };
            var packed = MessagePackSerializer.Serialize(result);
            // The packed form carries property names, so its ToJson view contains "ProjectId".
            Assert.Contains("\"ProjectId\"", MessagePackSerializer.ToJson(packed));
            var read = MessagePackSerializer.Deserialize<ScanResult>(packed);
            Assert.Equal(result.Id, read.Id);
            // After the round trip, SettingsId holds the Id of the settings object passed to the
            // constructor.
            Assert.Equal(settings.Id, read.SettingsId);
            Assert.Equal(result.Progress, read.Progress);
            Assert.Equal(result.Id, JsonConvert.DeserializeObject<ScanResult>(JsonConvert.SerializeObject(result)).Id);

            // ScanProgress compares by value, and the sub-stage text is compared case-sensitively
            // ("s" against "S").
            Assert.Equal(new ScanProgress(Stage.Scan, "s", 1), new ScanProgress(Stage.Scan, "s", 1));
            Assert.Equal(new ScanProgress(Stage.Scan, "s", 1).GetHashCode(), new ScanProgress(Stage.Scan, "s", 1).GetHashCode());
            Assert.NotEqual(new ScanProgress(Stage.Scan, "s", 1), new ScanProgress(Stage.Scan, "S", 1));
            // HaveValue is true for the Scan stage with 10. It is false for the two known
            // sub-stages given 0, and for Done.
            Assert.True(new ScanProgress(Stage.Scan, 10).HaveValue());
            Assert.False(new ScanProgress(Stage.VFSSetup, KnownScanProgressSubStages.VFSSetup_ProjectPreparation, 0).HaveValue());
            Assert.False(new ScanProgress(Stage.Precheck, KnownScanProgressSubStages.Precheck_DependenciesDownloading, 0).HaveValue());
            Assert.False(ScanProgress.Done.HaveValue());
            // Aborted counts as finished while Scan does not; Enqueued counts as processing while
            // Done does not.
            Assert.True(Stage.Aborted.IsFinished());
            Assert.False(Stage.Scan.IsFinished());
            Assert.True(Stage.Enqueued.IsProcessing());
            Assert.False(Stage.Done.IsProcessing());
        }

        [Fact]
        public void Statistic_TracksDeltas()
        {
            var statistic = new ScanResultStatistic();
            // Before EnableTracker an increment is not recorded, so the delta is the empty object.
            statistic.HighLevelVulnerabilityCountIncrement();
            Assert.Equal("{}", statistic.GetDelta(true));

            statistic.EnableTracker();
            statistic.HighLevelVulnerabilityCountIncrement();
            statistic.State = ScanResultState.Inaccurate;
            statistic.ScanDuration = TimeSpan.FromSeconds(5);
            // Only the three changed fields appear. The count reads 2 because the untracked
            // increment still raised the value before tracking began.
            var delta = statistic.GetDelta(true);
            Assert.Equal(JObject.Parse("{\"HighLevelVulnerabilityCount\":2,\"State\":1,\"ScanDuration\":\"00:00:05\"}"), JObject.Parse(delta), JToken.EqualityComparer);
            // GetDelta(true) clears what it reported, so a second call returns {}. Setting the
            // same values again then records nothing, even as seen through GetDelta(false).
            Assert.Equal("{}", statistic.GetDelta(true));
            statistic.State = ScanResultState.Inaccurate;
            statistic.ScanDuration = TimeSpan.FromSeconds(5);
            Assert.Equal("{}", statistic.GetDelta(false));

            var other = new ScanResultStatistic();
            // PopulateDelta applies such a JSON delta to another instance, restoring all three
            // values.
            other.PopulateDelta(delta);
            Assert.Equal(2, other.HighLevelVulnerabilityCount);
            Assert.Equal(ScanResultState.Inaccurate, other.State);
            Assert.Equal(TimeSpan.FromSeconds(5), other.ScanDuration);

            var target = new ScanResultStatistic();
            // DeltaItem.PopulateData applies its JSON payload to a target in the same way. With a
            // default DeltaType and an empty Guid, EventType reads as Scan.
            new DeltaItem(Guid.NewGuid(), default(DeltaType), "{\"TotalFileCount\":7}").PopulateData(target);
            Assert.Equal(7, target.TotalFileCount);
            Assert.Equal(DeltaEventType.Scan, new DeltaItem(Guid.Empty, default(DeltaType), "{}").EventType);

            var named = new Named { Name = "n" };
            named.EnableTracker();
            // A change to null is written as an explicit null and is not dropped from the delta.
            named.Name = null;
            Assert.Equal("{\"Name\":null}", named.GetDelta(true));
        }

        [Fact]
        public void ScanEnvironment_Project_AndWarning()
        {
            // Builds environments that differ only in their SAST hashes, which are given as
            // key/value pairs in any order.
            ScanEnvironment Make(params KeyValuePair<ScanAppType, byte[]>[] hashes) => new ScanEnvironment
            {
                InfrastructureVersion = new ComponentVersion("infra", "1"),
                ComponentVersions = new[] { new ComponentVersion("core", "2") },
                YaraHash = new byte[] { 1, 2 },
                SastHashes = hashes.ToDictionary(x => x.Key, x => x.Value),
                ExtraOptions = new ScanExtraOptions { FullRescanOnNewFilesAdded = true },
            };

            var java = new KeyValuePair<ScanAppType, byte[]>(ScanAppType.Java, new byte[] { 3 });
            var php = new KeyValuePair<ScanAppType, byte[]>(ScanAppType.PHP, new byte[] { 4 });
            var environment = Make(java, php);
            var same = Make(php, java);
            // The order in which SastHashes entries are added does not matter: both environments
            // are equal and share a hash code. A different PHP byte array breaks equality, so the
            // arrays compare by content.
            Assert.True(environment.Equals(same));
            Assert.Equal(environment.GetHashCode(), same.GetHashCode());
            Assert.False(environment.Equals(Make(java, new KeyValuePair<ScanAppType, byte[]>(ScanAppType.PHP, new byte[] { 5 }))));
            Assert.True(environment.Equals(JsonConvert.DeserializeObject<ScanEnvironment>(JsonConvert.SerializeObject(environment))));
            // Changing only YaraHash's bytes breaks equality as well.
            same.YaraHash = new byte[] { 1 };
            Assert.False(environment.Equals(same));

            var project = new Project(new ScanSettings()) { Name = "p" };
            // Clone gives a new Id unless true is passed, and the other values such as Name are
            // copied.
            Assert.NotEqual(project.Id, project.Clone().Id);
            Assert.Equal("p", project.Clone().Name);
            Assert.Equal(project.Id, project.Clone(true).Id);

            // Warning's Type is written to JSON as WarningType. Both the JSON copy and the
            // MessagePack copy read back the type, the message and the parameters.
            var warning = new Warning("Type", "message", new[] { 1, 2 });
            var json = JsonConvert.SerializeObject(warning);
            Assert.Equal("Type", (string)JObject.Parse(json)["WarningType"]);
            foreach (var copy in new[] { JsonConvert.DeserializeObject<Warning>(json), MessagePackSerializer.Deserialize<Warning>(MessagePackSerializer.Serialize(warning)) })
            {
                Assert.Equal("Type", copy.Type);
                Assert.Equal("message", copy.Message);
                Assert.Equal(new[] { 1, 2 }, copy.Parameters);
            }
        }
    }
}
