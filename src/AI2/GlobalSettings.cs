using System;
using MessagePack;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Utilities.Common;
using Utilities.Common.Extensions;

namespace Messages.AI2
{
    /// <summary>
    /// A global settings, that stored per <see cref="Guid"/> because they are not tied with <see cref="T:User"/> or anything else.
    /// </summary>
    [MessagePackObject]
    public sealed class GlobalSettings : IEquatable<GlobalSettings>
    {
        /// <summary>
        /// A new instance always gets a fresh Id; the Guid constructor is the one that serializers
        /// use to restore a stored Id.
        /// </summary>
        public GlobalSettings()
        {
            this.Id = Guid.NewGuid();
        }

        [SerializationConstructor]
        [JsonConstructor]
        public GlobalSettings(Guid id)
        {
            this.Id = id;
        }

        /// <summary>
        /// The system id. <see cref="Guid.Empty" /> to be default user application settings.
        /// </summary>
        [Key(0)]
        public Guid Id { get; }

        /// <summary>
        /// Represents the selected language.
        /// </summary>
        [Key(1)]
        public string LanguageId { get; set; }

        /// <summary>
        /// The notification mail credentials.
        /// </summary>
        [Key(3)]
        public ReportMailSenderParameters ReportMailSenderParameters { get; set; }

        /// <summary>
        /// The proxy credentials <see cref="Messages.AI2.ProxyCredentals" />
        /// </summary>
        /// <value>
        /// The proxy credentials.
        /// </value>
        [Key(5)]
        public ProxyCredentals ProxyCredentals { get; set; }

        /// <summary>
        /// By default the copy gets a new Id; asCopy set to true keeps the original Id.
        /// </summary>
        public GlobalSettings Clone(bool asCopy = false)
        {
            var result = MessagePackSerializer.Serialize(this);
            if (!asCopy)
            {
                // The object is a MessagePack array, so the first element after the header is Id
                // (Key 0), and offset points at it.
                MessagePackBinary.ReadArrayHeader(result, 0, out var offset);

                // A Guid is written over the old Id bytes in place; this only works while Id stays
                // Key 0 and the new value takes the same number of bytes.
                MessagePackSerializer.DefaultResolver.GetFormatter<Guid>().Serialize(ref result, offset, Guid.NewGuid(), MessagePackSerializer.DefaultResolver);
            }

            return MessagePackSerializer.Deserialize<GlobalSettings>(result);
        }

        /// <summary>
        /// Id is left out of both Equals and GetHashCode, so a clone with a new Id still compares
        /// equal to its source.
        /// </summary>
        public bool Equals(GlobalSettings other)
        {
            return other != null &&
                   LanguageId == other.LanguageId &&
                   ReportMailSenderParameters.SafeEquals(other.ReportMailSenderParameters) &&
                   ProxyCredentals.SafeEquals(other.ProxyCredentals);
        }

        public override int GetHashCode()
        {
            return (int)new HashCode(0x26C9DFE4)
               .Add(LanguageId, StringComparer.Ordinal)
               .Add(ReportMailSenderParameters)
               .Add(ProxyCredentals);
        }
    }
}
