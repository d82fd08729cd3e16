/*
 * Round-trips every concrete MessagePack contract found by reflection in the queue and
 * infrastructure namespaces. It also checks the infrastructure configuration's defaults and a few
 * settings, and checks that SystemTypeFormatter writes a Type as its assembly-qualified name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MessagePack;
using MessagePack.Formatters;
using MessagePack.Resolvers;
using Messages.DataContracts.Queue;
using Messages.Formatters;
using Messages.Infrascture;
using Messages.Infrascture.Enums;
using Xunit;
using Xunit.Sdk;

namespace Messages.Tests
{
    public class MessageTests
    {
        /// <summary>
        /// Sends Type to SystemTypeFormatter and every other type to the standard resolver, so only
        /// Type uses the custom formatter in these calls.
        /// </summary>
        private sealed class TypeResolver : IFormatterResolver
        {
            public IMessagePackFormatter<T> GetFormatter<T>() =>
                typeof(T) == typeof(Type) ? (IMessagePackFormatter<T>)(object)new SystemTypeFormatter() : StandardResolver.Instance.GetFormatter<T>();
        }

        /// <summary>
        /// Takes the concrete, non-generic classes of the exact namespace that carry
        /// MessagePackObjectAttribute themselves; inherit is false, so a class marked only through
        /// its base class is left out.
        /// </summary>
        private static IEnumerable<Type> Contracts(string @namespace) => typeof(MessageBase).Assembly.GetTypes()
            .Where(x => x.Namespace == @namespace && x.IsClass && !x.IsAbstract && !x.IsGenericType && x.IsDefined(typeof(MessagePackObjectAttribute), false));

        public static IEnumerable<object[]> QueueMessages() =>
            Contracts(typeof(MessageBase).Namespace).Where(x => typeof(MessageBase).IsAssignableFrom(x)).Select(x => new object[] { x.Name });

        /// <summary>
        /// ProjectSourceUpdatingInfo is added by hand, and Distinct removes the duplicate if the
        /// namespace scan has already found it.
        /// </summary>
        public static IEnumerable<object[]> InfrastructurePayloads() =>
            Contracts(typeof(InfrasctureConfiguration).Namespace).Concat(new[] { typeof(ProjectSourceUpdatingInfo) }).Distinct().Select(x => new object[] { x.Name });

        [Theory]
        [MemberData(nameof(QueueMessages))]
        public void QueueMessage_RoundTrips(string name)
        {
            // Test cases carry type names, so each name must be unique within the namespace for
            // Single to succeed.
            var message = (MessageBase)Samples.Create(typeof(MessageBase).Assembly.GetTypes().Single(x => x.Name == name && x.Namespace == typeof(MessageBase).Namespace));
            Samples.AssertRoundTrips(message);
            var copy = (MessageBase)MessagePackSerializer.NonGeneric.Deserialize(message.GetType(), MessagePackSerializer.NonGeneric.Serialize(message.GetType(), message));
            Assert.Equal(message.Id, copy.Id);
            // SessionId, read through IMessageBase, must equal the restored Id.
            Assert.Equal(message.Id, ((IMessageBase)copy).SessionId);
        }

        [Theory]
        [MemberData(nameof(InfrastructurePayloads))]
        public void InfrastructurePayload_RoundTrips(string name)
        {
            var type = typeof(InfrasctureConfiguration).Assembly.GetTypes().Single(x => x.Name == name && x.Namespace == typeof(InfrasctureConfiguration).Namespace);
            Samples.AssertRoundTrips(Samples.Create(type));
        }

        [Fact]
        public void InfrastructureDefaults()
        {
            var configuration = new InfrasctureConfiguration();
            Assert.NotNull(configuration.Environment);
            Assert.NotNull(configuration.DataBaseConfiguration);
            Assert.NotNull(configuration.QueueCredentials);
            Assert.NotNull(configuration.LogOptions);
            Assert.Equal(3600, configuration.ScanEnvironment.PreprocessingTimeout);
            Assert.True(configuration.ScanEnvironment.IncrementOptions.RescanOnNewFilesAdded);
            configuration.Environment.LogDirectory = "logs";
            var packed = MessagePackSerializer.Serialize(configuration);
            // The JSON view shows LogDirectory as a property name, so the nested settings are
            // packed with string keys.
            Assert.Contains("\"LogDirectory\":\"logs\"", MessagePackSerializer.ToJson(packed));
            Assert.Equal("logs", MessagePackSerializer.Deserialize<InfrasctureConfiguration>(packed).Environment.LogDirectory);

            // The items are ordered before the comparison, so the test does not depend on the
            // order in which they are stored.
            Assert.Equal(new[] { MessageType.SaveGlobalSettings, MessageType.GlobalSettings }, CriticalMessageTypes.Items.OrderBy(x => x));
            Assert.Equal(2500, new ScanStartSettings("t").RunTimeout);
            Assert.Equal(2500, new AutocheckStartSettings("t").RunTimeout);
        }

        [Fact]
        public void SystemTypeFormatter_WritesTypesByName()
        {
            var resolver = new TypeResolver();
            var packed = MessagePackSerializer.Serialize(typeof(MessageBase), resolver);
            // The packed form is an ordinary string that holds the assembly-qualified name; a name
            // that matches no type and a packed null both read back as null.
            Assert.Equal(typeof(MessageBase).AssemblyQualifiedName, MessagePackSerializer.Deserialize<string>(packed));
            Assert.Equal(typeof(MessageBase), MessagePackSerializer.Deserialize<Type>(packed, resolver));
            Assert.Null(MessagePackSerializer.Deserialize<Type>(MessagePackSerializer.Serialize("No.Such.Type, Nowhere"), resolver));
            Assert.Null(MessagePackSerializer.Deserialize<Type>(MessagePackSerializer.Serialize<Type>(null, resolver), resolver));
        }
    }
}
