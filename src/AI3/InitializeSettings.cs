/*
 * Generic immutable MessagePack message bundling scan parameters of a ScanParametersBase type with
 * a root node, further nodes, and flags for a run after a crash and for an incremental scan. Keys
 * 0 to 4 fix the wire layout. Nodes keeps the passed sequence itself, which is enumerated only
 * when something reads it.
 */
using System.Collections.Generic;

using MessagePack;

using Messages.DataContracts.ScanParameters;

namespace Messages.AI3
{
    [MessagePackObject]
    public sealed class InitializeSettings<T, TNode> where T : ScanParametersBase
    {
        [SerializationConstructor]
        public InitializeSettings(T parameters, TNode root, IEnumerable<TNode> nodes, bool afterCrash, bool isIncrementalScan)
        {
            Parameters = parameters;
            AfterCrash = afterCrash;
            IsIncrementalScan = isIncrementalScan;
            Root = root;
            Nodes = nodes;
        }

        [Key(0)]
        public T Parameters { get; }

        [Key(1)]
        public TNode Root { get; }

        [Key(2)]
        public IEnumerable<TNode> Nodes { get; }

        [Key(3)]
        public bool AfterCrash { get; }

        [Key(4)]
        public bool IsIncrementalScan { get; }
    }
}
