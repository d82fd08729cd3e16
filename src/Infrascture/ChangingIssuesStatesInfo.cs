using System;
using MessagePack;

namespace Messages.Infrascture
{
    [MessagePackObject]
    public sealed class ChangingIssuesStatesInfo
    {
        /// <summary>
        /// The keys start at 1, not 0, and these indices have to stay fixed for peers that already
        /// read them.
        /// </summary>
        [SerializationConstructor]
        public ChangingIssuesStatesInfo(Guid projectId, Guid scanResultId)
        {
            ProjectId = projectId;
            ScanResultId = scanResultId;
        }

        [Key(1)] 
        public Guid ProjectId { get; }

        [Key(2)]
        public Guid ScanResultId { get; }
    }
}
