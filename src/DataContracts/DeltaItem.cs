/*
 * Carries a change to one item, identified by a Guid and a DeltaType, as a JSON string in Delta,
 * and can apply that JSON onto an existing object.
 */
using MessagePack;
using Newtonsoft.Json;
using System;
using Messages.Infrascture.Enums;

namespace Messages.DataContracts
{
    [MessagePackObject]
    public sealed class DeltaItem
    {
        /// <summary>
        /// EventType is Scan unless the caller passes another value.
        /// </summary>
        [SerializationConstructor]
        public DeltaItem(Guid itemId, DeltaType itemType, string delta, DeltaEventType eventType = DeltaEventType.Scan)
        {
            this.ItemId = itemId;
            this.ItemType = itemType;
            this.Delta = delta;
            this.EventType = eventType;
        }

        [Key(0)]
        public Guid ItemId { get; set; }

        [Key(1)]
        public DeltaType ItemType { get; set; }

        [Key(2)]
        public string Delta { get; set; }

        [Key(3)]
        public DeltaEventType EventType { get; set; }

        /// <summary>
        /// Json.NET copies the Delta values onto data in place; with Replace, a list in data
        /// holding [1,2] becomes [3] after populating from [3], rather than [1,2,3].
        /// </summary>
        public void PopulateData(object data)
        {
            JsonConvert.PopulateObject(this.Delta,
                data,
                new JsonSerializerSettings()
                {
                    ObjectCreationHandling = ObjectCreationHandling.Replace
                });
        }
    }
}
