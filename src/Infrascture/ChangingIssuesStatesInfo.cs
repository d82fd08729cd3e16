using System;
using MessagePack;

namespace Messages.Infrascture
{
    [MessagePackObject]
    public sealed class ChangingIssuesStatesInfo
    {
        /// <summary>
        /// The keys follow the constructor's parameters, 0 and 1, as MessagePack binds them by
        /// position.
        /// </summary>
        [SerializationConstructor]
        public ChangingIssuesStatesInfo(Guid projectId, Guid scanResultId)
        {
            ProjectId = projectId;
            ScanResultId = scanResultId;
        }

        [Key(0)] 
        public Guid ProjectId { get; }

        [Key(1)]
        public Guid ScanResultId { get; }
    }
}
