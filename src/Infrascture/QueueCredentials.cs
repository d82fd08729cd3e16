/*
 * Queue connection settings: user name, password, host and port, mapped by property-name keys.
 * Port is zero until it is set.
 */
using MessagePack;
using Messages.DataContracts;

namespace Messages.Infrascture
{
    [MessagePackObject]
    public sealed class QueueCredentials
    {
        [Key("Username")]
        public string Username { get; set; }

        [Key("Password")]
        public string Password { get; set; }

        [Key("Host")]
        public string Host { get; set; }

        [Key("Port")]
        public int Port { get; set; }
    }
}
