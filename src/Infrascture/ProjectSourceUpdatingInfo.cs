using System;
using MessagePack;
using Messages.Common;

namespace Messages.Infrascture
{
    [MessagePackObject]
    public readonly struct ProjectSourceUpdatingInfo
    {
        /// <summary>
        /// The keys follow the constructor's parameters, 0 and 1; as a readonly struct it is
        /// copied by value.
        /// </summary>
        [SerializationConstructor]
        public ProjectSourceUpdatingInfo(Guid projectId, Progress progress)
        {
            ProjectId = projectId;
            Progress = progress;
        }

        [Key(0)]
        public Guid ProjectId { get; }

        [Key(1)]
        public Progress Progress { get; }
    }
}
