/*
 * Immutable warning with a type, a message and integer parameters. Json.NET reads and writes these
 * under WarningType, WarningMessage and WarningParameters, while MessagePack uses keys 0 to 2.
 * Parameters holds the same enumerable instance the caller passed in.
 */
using System;
using System.Collections.Generic;
using Messages.DataContracts.Enums;
using MessagePack;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Immutable;

namespace Messages.DataContracts
{
    [MessagePackObject]
    public sealed class Warning
    {
        [SerializationConstructor]
        [JsonConstructor]
        public Warning(string type, string message, IEnumerable<int> parameters)
        {
            this.Type = type;
            this.Message = message;
            this.Parameters = parameters;
        }

        [JsonProperty("WarningType")]
        [Key(0)]
        public string Type { get; }

        [JsonProperty("WarningMessage")]
        [Key(1)]
        public string Message { get; }

        [JsonProperty("WarningParameters")]
        [Key(2)]
        public IEnumerable<int> Parameters { get; }
    }
}
