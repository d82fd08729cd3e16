using MessagePack;
using Newtonsoft.Json;

namespace Messages.DataContracts
{
    /// <summary>
    /// A ticket of an issue tracker that an issue is linked to.
    /// </summary>
    [MessagePackObject]
    public sealed class TicketLink
    {
        [JsonConstructor]
        [SerializationConstructor]
        public TicketLink(string ticketId, string url)
        {
            TicketId = ticketId;
            Url = url;
        }

        /// <summary>
        /// Gets the ticket's id in the tracker.
        /// </summary>
        [Key(0)]
        public string TicketId { get; }

        /// <summary>
        /// Gets the ticket's URL.
        /// </summary>
        [Key(1)]
        public string Url { get; }
    }
}
