/*
 * Holds a proxy user name and password as a MessagePack object with value equality.
 */
using System;
using Utilities.Common;
using Utilities.Common.Extensions;
using MessagePack;

namespace Messages.AI2
{
    [MessagePackObject]
    public class ProxyCredentals : IEquatable<ProxyCredentals>
    {
        [Key(0)]
        public string User { get; set; }

        [Key(1)]
        public string Password { get; set; }

        /// <summary>
        /// Both fields are compared through OrdinalEquals with caseSensitive: false.
        /// </summary>
        public bool Equals(ProxyCredentals other)
        {
            return other != null &&
                   User.OrdinalEquals(other.User, caseSensitive: false) &&
                   Password.OrdinalEquals(other.Password, caseSensitive: false);
        }

        public override int GetHashCode()
        {
            return (int)new HashCode(0x5C080C0D).Add(User, StringComparer.Ordinal).Add(Password, StringComparer.Ordinal);
        }
    }
}
