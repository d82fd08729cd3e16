/*
 * Immutable MessagePack message holding a read-only collection of physical paths under key 0, kept
 * as the reference passed in.
 */
using System.Collections.Generic;

using MessagePack;

namespace Messages.AI3
{
    [MessagePackObject]
    public sealed class IgnoredNodes
    {
        [SerializationConstructor]
        public IgnoredNodes(IReadOnlyCollection<string> physicalPaths)
        {
            PhysicalPaths = physicalPaths;
        }

        [Key(0)]
        public IReadOnlyCollection<string> PhysicalPaths { get; }
    }
}
