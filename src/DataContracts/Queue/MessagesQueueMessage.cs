/*
 * Defines queue messages for starting a scan and for running a project worker, plus a broadcast
 * that stops an agent. They follow the same pattern: a short constructor generates a new id, and a
 * full constructor takes that id for deserialization.
 */
using System;
using Messages.Converters;
using Newtonsoft.Json;
using MessagePack;
using Messages.DataContracts.Enums;

namespace Messages.DataContracts.Queue
{
    [MessagePackObject]
    public sealed class StartScanMessage : QueueMessage
    {
        /// <summary>
        /// Leaves the politics string null when none is given.
        /// </summary>
        public StartScanMessage(ScanResult scanResult, IScanSettings settings) : this(scanResult, settings, null)
        {
        }

        public StartScanMessage(ScanResult scanResult, IScanSettings settings, string polititcs) : this(Guid.NewGuid(), scanResult, settings, polititcs)
        {
        }

        /// <summary>
        /// Parameter order differs from key order here. The politics string is the last parameter,
        /// yet Settings holds key 2 and Polititcs holds key 3.
        /// </summary>
        [JsonConstructor]
        [SerializationConstructor]
        public StartScanMessage(Guid id, ScanResult scanResult, IScanSettings settings, string polititcs) : base(id)
        {
            ScanResult = scanResult;
            Polititcs = polititcs;
            Settings = settings;
        }

        [Key(1)]
        public ScanResult ScanResult { get; }

        [Key(2)]
        public IScanSettings Settings { get; }

        [Key(3)]
        public string Polititcs { get; }
    }

    [MessagePackObject]
    public sealed class RunProjectWorkerMessage : QueueMessage
    {
        /// <summary>
        /// Stamps a new message id. The project name and politics strings are passed on unchecked,
        /// so null is accepted.
        /// </summary>
        public RunProjectWorkerMessage(string projectName, string politics):this(Guid.NewGuid(), projectName, politics)
        {
            
        }

        /// <summary>
        /// Both serializers read the message through this constructor.
        /// </summary>
        [JsonConstructor]
        [SerializationConstructor]
        public RunProjectWorkerMessage(Guid id, string projectName, string politics):base(id)
        {
            ProjectName = projectName;
            Politics = politics;
        }
        
        [Key(1)]
        public string ProjectName { get; }

        [Key(2)]
        public string Politics { get; }
    }

    /// <summary>
    /// Unlike the two classes above, this derives from BroadcastMessage rather than QueueMessage.
    /// </summary>
    [MessagePackObject]
    public sealed class StopAgentMessage : BroadcastMessage
    {
        /// <summary>
        /// The parameterless form sets ScanResultId to Guid.Empty while still generating a new
        /// message id.
        /// </summary>
        public StopAgentMessage() : this(Guid.Empty)
        {
        }
        public StopAgentMessage(Guid scanResultId) : this(Guid.NewGuid(), scanResultId)
        {
        }
        [JsonConstructor]
        [SerializationConstructor]
        public StopAgentMessage(Guid id, Guid scanResultId) : base(id)
        {
            ScanResultId = scanResultId;
        }

        [Key(1)]
        public Guid ScanResultId { get; }
    }
}
