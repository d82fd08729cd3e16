/*
 * Immutable pair of a type string and a version string, written by MessagePack at keys 0 and 1 and
 * read back through the attributed constructor by both MessagePack and Json.NET.
 */
using System;
using MessagePack;
using System.Diagnostics;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Utilities.Common;
using Utilities.Common.Extensions;

namespace Messages.DataContracts
{
    [DebuggerDisplay("{Type}: {Version}")]
    [MessagePackObject]
    public sealed class ComponentVersion : IEquatable<ComponentVersion>
    {
        [SerializationConstructor]
        [JsonConstructor]
        public ComponentVersion(
                    string type,
            string version)
        {
            this.Type = type;
            this.Version = version;
        }

        [Key(0)]
        public string Type { get; }

        [Key(1)]
        public string Version { get; }

        public override int GetHashCode()
        {
            // The hash feeds both strings through the ordinal comparer, so case counts, as it does
            // in Equals.
            return new HashCode(-436524599)
                .Add(this.Type, StringComparer.Ordinal)
                .Add(this.Version, StringComparer.Ordinal);
        }

        public bool Equals(ComponentVersion other)
        {
            // A null other gives false, so "Node"/"1.0" and "node"/"1.0" are different values.
            return other != null
                && this.Type.OrdinalEquals(other.Type)
                && this.Version.OrdinalEquals(other.Version);
        }
    }
}
