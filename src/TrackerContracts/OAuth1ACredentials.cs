/*
 * Credentials subtype holding a token, its secret and nested AuthData, written by name both in
 * JSON and as a string-keyed MessagePack map.
 */
using MessagePack;
using Newtonsoft.Json;

namespace Messages.TrackerContracts
{
    /// <summary>
    ///     Represents the credentials used when a OAuth1A authentication is used.
    /// </summary>
    [JsonObject(MemberSerialization.OptOut)]
    [MessagePackObject]
    public sealed class OAuth1ACredentials : Credentials
    {
        #region Constructors

        /// <summary>
        /// For new instances: sets the type to OAuth1A and creates AuthData, so callers can set
        /// keys straight away.
        /// </summary>
        public OAuth1ACredentials() : base(AuthType.OAuth1A)
        {
            AuthData = new AuthData();
        }

        /// <summary>
        /// Used when reading: the type comes from the payload, and AuthData stays null until the
        /// serializer assigns it.
        /// </summary>
        [JsonConstructor]
        [SerializationConstructor]
        public OAuth1ACredentials(AuthType type) : base(type)
        {
        }

        #endregion

        #region Properties

        [JsonProperty("token")]
        [Key("token")]
        public string Token { get; set; }

        [JsonProperty("tokenSecret")]
        [Key("tokenSecret")]
        public string TokenSecret { get; set; }

        [JsonProperty("authData")]
        [Key("authData")]
        public AuthData AuthData { get; set; }
        #endregion
    }
}
