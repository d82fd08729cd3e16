/*
 * Builds populated instances of contract types by reflection and checks that their values survive
 * MessagePack and JSON. Create walks a type recursively. Primitives take values from a shared
 * counter, a few listed contract types get hand-built instances, and collections become
 * one-element arrays. Any other class is constructed and then has each public settable property
 * filled. AssertRoundTrips compares serialized text rather than objects, so it does not depend on
 * each contract's own Equals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MessagePack;
using Messages.DataContracts;
using Messages.DataContracts.Enums;
using Messages.Errors;
using Newtonsoft.Json;

namespace Messages.Tests
{
    /// <summary>
    /// Builds an instance of a contract with a distinct value in every constructor parameter and
    /// settable property, so a value that a round trip loses or misplaces shows.
    /// </summary>
    public static class Samples
    {
        /// <summary>
        /// Shared by all calls and never reset, so generated values depend on how many calls came
        /// before.
        /// </summary>
        private static int counter;

        public static object Create(Type type, int depth = 0)
        {
            // Incremented on every call, even for types that ignore it. On a fresh counter, a
            // string followed by an int yields "s1" and then 2.
            var next = ++counter;
            if (type == typeof(string)) return "s" + next;
            if (type == typeof(Guid)) return Guid.NewGuid();
            if (type == typeof(int)) return next;
            if (type == typeof(long)) return (long)next;
            if (type == typeof(bool)) return true;
            if (type == typeof(byte)) return (byte)next;
            // The seconds are next mod 60 so they stay in range; next = 75 gives 15 seconds.
            if (type == typeof(DateTime)) return new DateTime(2020, 1, 2, 3, 4, next % 60, DateTimeKind.Utc);
            // Takes the last value GetValues returns, so a non-default member is chosen whenever
            // there are several. An enum with no members yields 0.
            if (type.IsEnum) return Enum.GetValues(type).Cast<object>().DefaultIfEmpty(Enum.ToObject(type, 0)).Last();
            // The types listed from here on get hand-built values instead of going through the
            // reflective path below.
            if (type == typeof(IScanSettings)) return new ScanSettings().SetDefaults();
            if (type == typeof(ScanError)) return ScanError.Create(typeof(ScanTimeout), new ScanTimeout("a.cs"), Guid.NewGuid(), "m", Stage.Scan, WorkType.Scan, "p");
            if (type == typeof(IssueDescriptionBase)) return new IssueDescription("k", IssueType.Weakness, new Dictionary<int, DescriptionValue> { [1033] = new DescriptionValue("h", "d", "x") });
            if (type == typeof(IssueBaseMetadata)) return new IssueMetadata("k", IssueType.Weakness, IssueLevel.Low, "c", "o", "p", "n");
            if (type == typeof(ScanProgress)) return new ScanProgress(Stage.Scan, "sub", next);
            if (type == typeof(ScanResult)) return new ScanResult(Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid()) { Progress = new ScanProgress(Stage.Scan, next), ScanDate = (DateTime)Create(typeof(DateTime)) };
            // Arrays and IEnumerable<T> become one-element arrays. IDictionary<,> always yields a
            // Dictionary<string, string>, whatever its type arguments.
            if (type.IsArray) return MakeArray(type.GetElementType(), depth);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IDictionary<,>)) return new Dictionary<string, string> { ["k"] = "v" + next };
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IEnumerable<>)) return MakeArray(type.GetGenericArguments()[0], depth);
            // A nullable type is filled with a value of its underlying type.
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>)) return Create(type.GetGenericArguments()[0], depth);
            // Past depth 3 the result is null, which stops recursion through types that contain
            // themselves. Unlisted abstract types and interfaces also get null. The primitive
            // checks above still fill leaves at any depth.
            if (depth > 3 || type.IsAbstract || type.IsInterface) return null;

            // Prefers the constructor marked with MessagePack's SerializationConstructor
            // attribute, otherwise the public constructor with the fewest parameters. First throws
            // if the type has no public constructor.
            var constructor = type.GetConstructors().FirstOrDefault(x => x.IsDefined(typeof(SerializationConstructorAttribute)))
                ?? type.GetConstructors().OrderBy(x => x.GetParameters().Length).First();
            var instance = constructor.Invoke(constructor.GetParameters().Select(x => Create(x.ParameterType, depth + 1)).ToArray());
            // Every public, non-indexed, settable property is then overwritten, so a value passed
            // to the constructor may be replaced by a fresh one.
            foreach (var property in type.GetProperties().Where(x => x.CanWrite && x.SetMethod.IsPublic && x.GetIndexParameters().Length == 0))
            {
                property.SetValue(instance, Create(property.PropertyType, depth + 1));
            }

            return instance;
        }

        private static Array MakeArray(Type elementType, int depth)
        {
            var array = Array.CreateInstance(elementType, 1);
            array.SetValue(Create(elementType, depth + 1), 0);
            return array;
        }

        /// <summary>
        /// Registers the settings and scan-error converters, so the JSON written and read in
        /// AssertRoundTrips handles those members the same way in both directions.
        /// </summary>
        public static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings
        {
            Converters = { new JsonConverters.ScanSettingsConverter(), new JsonConverters.ScanErrorConverter() },
        };

        /// <summary>
        /// Round-trips the value through MessagePack and through JSON, by its own type, and checks
        /// that each copy writes the same as the original in both forms.
        /// </summary>
        public static void AssertRoundTrips(object value, bool json = true)
        {
            var type = value.GetType();
            var packed = MessagePackSerializer.NonGeneric.Serialize(type, value);
            var expectedJson = JsonConvert.SerializeObject(value, JsonSettings);
            var fromPack = MessagePackSerializer.NonGeneric.Deserialize(type, packed);
            // The MessagePack copy is checked by writing it as JSON and comparing that text with
            // the original's JSON.
            Xunit.Assert.Equal(expectedJson, JsonConvert.SerializeObject(fromPack, JsonSettings));
            if (json)
            {
                // The JSON copy is checked the other way round, by packing it again and comparing
                // the ToJson views of both packed forms. This step is skipped when json is false.
                var fromJson = JsonConvert.DeserializeObject(expectedJson, type, JsonSettings);
                Xunit.Assert.Equal(MessagePackSerializer.ToJson(packed), MessagePackSerializer.ToJson(MessagePackSerializer.NonGeneric.Serialize(type, fromJson)));
            }
        }
    }
}
