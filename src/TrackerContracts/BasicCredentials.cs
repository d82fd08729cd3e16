/*
 * Username and password credentials, written under "userName" and "password" in both JSON and
 * MessagePack. New instances default to Basic.
 */
using MessagePack;

using Newtonsoft.Json;

namespace Messages.TrackerContracts
{
    [JsonObject(MemberSerialization.OptOut)]
    [MessagePackObject(false)]
    public sealed class BasicCredentials : Credentials
    {
        public BasicCredentials() : base(AuthType.Basic)
        {
            
        }

        /// <summary>
        /// Deserializers pass the stored type through this constructor, so it is not forced to
        /// Basic.
        /// </summary>
        [JsonConstructor]
        [SerializationConstructor]
        public BasicCredentials(AuthType type) : base(type)
        {
        }

        [JsonProperty("userName")]
        [Key("userName")]
        public string UserName { get; set; }

        [JsonProperty("password")]
        [Key("password")]
        public string Password { get; set; }
    }
}
