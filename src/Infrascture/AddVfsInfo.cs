/*
 * Ties a VFS snapshot to a project id. Both values can only be set through the constructor,
 * because the properties have no setters.
 */
using System;
using MessagePack;
using Messages.DataContracts.VFS;

namespace Messages.Infrascture
{
    [MessagePackObject]
    public sealed class AddVfsInfo
    {
        [SerializationConstructor]
        public AddVfsInfo(Vfs vfs, Guid projectId)
        {
            VFS = vfs;
            ProjectId = projectId;
        }

        [Key(0)]
        public Vfs VFS { get; }

        [Key(1)]
        public Guid ProjectId { get; }
    }
}
