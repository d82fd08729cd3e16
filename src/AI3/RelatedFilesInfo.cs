/*
 * Immutable MessagePack message linking one file to a read-only collection of related file names.
 */
using System;
using System.Collections.Generic;

using MessagePack;

using Messages.Formatters;

namespace Messages.AI3
{
    [MessagePackObject]
    public sealed class RelatedFilesInfo
    {
        [SerializationConstructor]
        public RelatedFilesInfo(string file, IReadOnlyCollection<string> relatedFiles)
        {
            File = file;
            RelatedFiles = relatedFiles;
        }

        [Key(0)]
        public string File { get; }

        /// <summary>
        /// The collection is written and read by ReadOnlyHashSetFormatter, which receives
        /// StringComparison.OrdinalIgnoreCase as its formatter argument.
        /// </summary>
        [Key(1)]
        [MessagePackFormatter(typeof(ReadOnlyHashSetFormatter), StringComparison.OrdinalIgnoreCase)]
        public IReadOnlyCollection<string> RelatedFiles { get; }
    }
}
