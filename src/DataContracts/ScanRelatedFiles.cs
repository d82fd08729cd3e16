/*
 * Immutable MessagePack and JSON contract that maps string keys to collections of strings, tagged
 * with its own Id and a ProjectId.
 */
using System;
using System.Collections.Generic;

using MessagePack;
using Newtonsoft.Json;

namespace Messages.DataContracts
{
    [MessagePackObject]
    public sealed class ScanRelatedFiles
    {
        [JsonConstructor]
        [SerializationConstructor]
        public ScanRelatedFiles(
            Guid id,
            Guid projectId,
            IReadOnlyDictionary<string, IReadOnlyCollection<string>> relatedFilesSet
        )
        {
            Id = id;
            ProjectId = projectId;
            RelatedFilesSet = relatedFilesSet;
        }

        /// <summary>
        /// Generates a fresh Id and stores the passed scanResultId as ProjectId.
        /// </summary>
        public ScanRelatedFiles(
            Guid scanResultId,
            IReadOnlyDictionary<string, IReadOnlyCollection<string>> relatedFiles
        ) : this(Guid.NewGuid(), scanResultId, relatedFiles)
        {
        }

        [Key(0)]
        public Guid Id { get; }

        [Key(1)]
        public Guid ProjectId { get; }


        /// <summary>
        /// The formatter receives StringComparison.OrdinalIgnoreCase as its constructor argument.
        /// </summary>
        [Key(2)]
        [MessagePackFormatter(typeof(Messages.Formatters.RelatedFilesSetFormatter), StringComparison.OrdinalIgnoreCase)]
        public IReadOnlyDictionary<string, IReadOnlyCollection<string>> RelatedFilesSet { get; }
    }
}
