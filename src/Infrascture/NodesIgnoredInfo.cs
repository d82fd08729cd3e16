/*
 * Lists the node paths ignored by one scan application type. The collection is stored as passed,
 * not copied, so any change the caller makes before serialisation shows up in the payload.
 */
using System.Collections.Generic;
using MessagePack;
using Messages.DataContracts.Enums;

namespace Messages.Infrascture
{
    [MessagePackObject]
    public sealed class NodesIgnoredInfo
    {
        [SerializationConstructor]
        public NodesIgnoredInfo(ScanAppType scanAppType, IReadOnlyCollection<string> nodePaths)
        {
            ScanAppType = scanAppType;
            NodePaths = nodePaths;
        }

        [Key(0)]
        public ScanAppType ScanAppType { get; }

        [Key(1)]
        public IReadOnlyCollection<string> NodePaths { get; }
    }
}
