/*
 * Project record serialized by MessagePack and JSON through one constructor, which swaps an empty
 * id for a new Guid. The settings constructor stamps a new id, the current UTC time and the
 * settings' Id. Clone round-trips through MessagePack, so the copy gets its own FilePatterns
 * collection.
 */
#region 5.0.0.0+

using System;
using System.Collections.Generic;
using MessagePack;
using Newtonsoft.Json;

namespace Messages.DataContracts
{
    [MessagePackObject]
    [System.Diagnostics.DebuggerDisplay("Name = {Name}")]
    public sealed class Project {

        [JsonConstructor, SerializationConstructor]
        public Project(Guid id, DateTime creationDate, Guid settingsId)
        {
            Id = id == Guid.Empty ? Guid.NewGuid() : id;
            CreationDate = creationDate;
            SettingsId = settingsId;
        }

        public Project(IScanSettings settings) : this(Guid.NewGuid(), DateTime.UtcNow, settings.Id)
        {
        }

        [Key(0)]
        public Guid Id { get; }

        [Key(1)]
        public DateTime CreationDate { get; set; }
        
        [Key(2)]
        public Guid SettingsId { get; }

        [Key(3)]
        public string Name { get; set; }
        
        [Key(4)]
        public DateTime LastScanDate { get; set; }
        
        [Key(5)]
        public IReadOnlyCollection<string> FilePatterns { get; set; }

        /// <summary>
        /// By default the copy gets a fresh Id written over key 0 in the serialized bytes; passing
        /// asCopy as true keeps the original Id.
        /// </summary>
        public Project Clone(bool asCopy = false)
        {
            var serialized = MessagePackSerializer.Serialize(this);
            if (!asCopy)
            {
                int read;
                // read is the size of the array header, which is the offset where key 0, the Id,
                // begins. The new Guid is written there, relying on its encoding taking the same
                // number of bytes as the old one.
                MessagePackBinary.ReadArrayHeader(serialized, 0, out read);
                MessagePackSerializer.DefaultResolver.GetFormatter<Guid>()
                    .Serialize(ref serialized, read, Guid.NewGuid(), MessagePackSerializer.DefaultResolver);
            }

            return MessagePackSerializer.Deserialize<Project>(serialized);
        }
    }
}
#endregion
