/*
 * Logging settings: two separate log levels and one flag, serialised as a map keyed by property
 * names.
 */
using MessagePack;

namespace Messages.Infrascture
{
    [MessagePackObject]
    public sealed class LogOptions
    {
        [Key("LogLevel")]
        public LogLevel LogLevel { get; set; }

        [Key("ProxyCLogLevel")]
        public LogLevel ProxyCLogLevel { get; set; }

        [Key("IsExtensively")]
        public bool IsExtensively { get; set; }
    }
}
