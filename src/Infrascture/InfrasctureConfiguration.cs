/*
 * Top-level infrastructure configuration that groups environment, database, scan environment,
 * queue credentials and log options under string keys. The constructor creates each section, so a
 * fresh instance exposes no null section unless a setter assigns null.
 */
using MessagePack;
using Messages.Common;
using Messages.DataContracts;

namespace Messages.Infrascture
{
    [MessagePackObject]
    public sealed class InfrasctureConfiguration : IInfrasctureConfiguration
    {
        /// <summary>
        /// When MessagePack deserialises through this constructor, any section missing from the
        /// payload keeps these defaults.
        /// </summary>
        public InfrasctureConfiguration()
        {
            Environment = new Environment();
            DataBaseConfiguration = new DataBaseConfiguration();
            ScanEnvironment = new ScanEnvironment();
            QueueCredentials = new QueueCredentials();
            LogOptions = new LogOptions();
        }

        [Key("Environment")]
        public Environment Environment { get; set; }

        [Key("DataBaseConfiguration")]
        public DataBaseConfiguration DataBaseConfiguration { get; set; }

        [Key("ScanEnvironment")]
        public ScanEnvironment ScanEnvironment { get; set; }

        [Key("QueueCredentials")]
        public QueueCredentials QueueCredentials { get; set; }

        [Key("LogOptions")]
        public LogOptions LogOptions { get; set; }
    }
}
