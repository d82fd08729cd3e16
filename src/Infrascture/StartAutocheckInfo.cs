/*
 * Immutable MessagePack message that carries a project id, a scan result, a scan target and a
 * dangerous-types flag. All four are set once by the serialization constructor and stored as an
 * array under keys 0 to 3.
 */
using MessagePack;
using Messages.DataContracts;
using System;

namespace Messages.Infrascture
{
    [MessagePackObject]
    public sealed class StartAutocheckInfo
    {
        [SerializationConstructor]
        public StartAutocheckInfo(Guid projectId, ScanResult scanResult, string scanTarget, bool includeDangerousTypes)
        {
            ScanResult = scanResult;
            ProjectId = projectId;
            ScanTarget = scanTarget;
            IncludeDangerousTypes = includeDangerousTypes;
        }

        [Key(0)]
        public Guid ProjectId { get; }

        [Key(1)]
        public ScanResult ScanResult { get; }

        [Key(2)]
        public string ScanTarget { get; }
        
        [Key(3)]
        public bool IncludeDangerousTypes { get; }
    }
}
