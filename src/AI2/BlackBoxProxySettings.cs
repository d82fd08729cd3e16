/*
 * Proxy configuration stored as a MessagePack object with value equality. Equals compares all
 * seven members, with strings compared ordinally, and GetHashCode folds in the same members from a
 * fixed seed. Clone serializes and deserializes, so the copy is independent of the original.
 */
using System;
using MessagePack;
using Utilities.Common;
using Utilities.Common.Extensions;

namespace Messages.AI2
{
    [MessagePackObject]
    public sealed class BlackBoxProxySettings : IEquatable<BlackBoxProxySettings>
    {
        /// <summary>
        /// Keys 0 to 6 set the MessagePack array layout, so renumbering them breaks reading data
        /// that was already serialized.
        /// </summary>
        [Key(0)]
        public bool IsEnabled { get; set; }

        [Key(1)]
        public string Host { get; set; }

        [Key(2)]
        public int? Port { get; set; }

        [Key(3)]
        public ProxyType Type { get; set; }

        [Key(4)]
        public string Username { get; set; }

        [Key(5)]
        public string Password { get; set; }

        [Key(6)]
        public Guid? CredentialsId { get; set; }

        public BlackBoxProxySettings Clone()
        {
            return MessagePackSerializer.Deserialize<BlackBoxProxySettings>(MessagePackSerializer.Serialize(this));
        }

        public override int GetHashCode()
        {
            return (int)new HashCode(0x758B2207).Add(Host, StringComparer.Ordinal).Add(IsEnabled).Add(Port).Add((int)Type).Add(Username, StringComparer.Ordinal).Add(Password, StringComparer.Ordinal).Add(CredentialsId);
        }

        public bool Equals(BlackBoxProxySettings other)
        {
            return other != null &&
                   IsEnabled == other.IsEnabled &&
                   Host.OrdinalEquals(other.Host) &&
                   Port == other.Port &&
                   Type == other.Type &&
                   Username.OrdinalEquals(other.Username) &&
                   Password.OrdinalEquals(other.Password) &&
                   CredentialsId == other.CredentialsId;
        }
    }
}
