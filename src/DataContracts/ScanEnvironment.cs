/*
 * Scan environment record for MessagePack and JSON. It holds component versions, a Yara hash,
 * per-scan-type SAST hashes and extra options. Equality and hashing cover all seven serialized
 * properties. The constructor pre-seeds SastHashes with null entries for four scan types.
 */
#region 5.0.0.0+
using System;
using System.Collections.Generic;
using MessagePack;
using Newtonsoft.Json;
using Messages.DataContracts.Enums;
using Utilities.Common;
using Utilities.Common.Extensions;
namespace Messages.DataContracts
{    
    [MessagePackObject]
    public sealed class ScanEnvironment : IEquatable<ScanEnvironment>
    {
        [SerializationConstructor]
        public ScanEnvironment()
        {
            // CSharp gets no entry here, and reading an absent key through the Dictionary indexer
            // throws, while the seeded keys return null.
            SastHashes = new Dictionary<ScanAppType, byte[]>
            {
                {ScanAppType.Java, null},
                {ScanAppType.JavaScript, null},
                {ScanAppType.PHP, null},
                {ScanAppType.PmTaint, null}
            };
        }

        [Key(0)]
        public ComponentVersion InfrastructureVersion { get; set; }

        [Key(1)]
        public IReadOnlyCollection<ComponentVersion> ComponentVersions { get; set; }

        [Key(2)]
        public ComponentVersion InstallatorVersion { get; set; }

        [Key(3)]
        public ComponentVersion ClientVersion { get; set; }

        [Key(4)]
        public byte[] YaraHash { get; set; }

        /// <summary>
        /// Replace makes Json.NET assign a new dictionary instead of adding into the one the
        /// constructor seeded, so after JSON reading only the keys present in the JSON remain.
        /// </summary>
        [Key(5)]
        [JsonProperty(ObjectCreationHandling = ObjectCreationHandling.Replace)]
        public Dictionary<ScanAppType, byte[]> SastHashes {get;set;}

        [Key(6)]
        public ScanExtraOptions ExtraOptions { get; set; }

        /// <summary>
        /// Starts from a fixed seed and mixes the same seven properties that Equals compares, in
        /// the same order.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = new HashCode(939964760);
            hash = hash.Add(this.InfrastructureVersion);
            hash = hash.AddEnumerable(this.ComponentVersions);
            hash = hash.Add(this.InstallatorVersion);
            hash = hash.Add(this.ClientVersion);
            hash = hash.AddArray(this.YaraHash);
            hash = hash.AddDictionary(this.SastHashes);
            hash = hash.Add(this.ExtraOptions);
            return hash;
        }

        /// <summary>
        /// Update this together with GetHashCode when adding a property. SastHashes values are
        /// compared through BinaryEqualityComparer.Instance, and a null other gives false.
        /// </summary>
        public bool Equals(ScanEnvironment other)
        {
            return other != null &&
                   InfrastructureVersion.SafeEquals(other.InfrastructureVersion) && 
                   ComponentVersions.SafeSequenceEqual(other.ComponentVersions) && 
                   InstallatorVersion.SafeEquals(other.InstallatorVersion) && 
                   ClientVersion.SafeEquals(other.ClientVersion) && 
                   YaraHash.UnsafeEquals(other.YaraHash) && 
                   SastHashes.SafeDictionaryEqual(other.SastHashes, BinaryEqualityComparer.Instance) &&
                   ExtraOptions.SafeEquals(other.ExtraOptions);
        }
    }

}
#endregion
