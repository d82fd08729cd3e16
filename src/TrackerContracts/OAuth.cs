/*
 * Holds the data shapes for an OAuth exchange: an access token with its secret, the key set used
 * to authenticate, and a request token with the address where access is granted. Only AuthData is
 * a MessagePack object, and its string keys make it a map written by name; the two token types are
 * JSON-only.
 */
using MessagePack;
using Newtonsoft.Json;

namespace Messages.TrackerContracts
{
    /// <summary>
    ///     Represents an access token.
    /// </summary>
    [JsonObject]
    public class AccessToken
    {
        #region Properties

        [JsonProperty("token")]
        public string Token { get; set; }

        [JsonProperty("secret")]
        public string Secret { get; set; }
        #endregion 
    }

    /// <summary>
    ///     Represents the authentication data.
    /// </summary>
    [JsonObject(MemberSerialization.OptOut)]
    [MessagePackObject]
    public class AuthData
    {
        #region Properties

        [JsonProperty("privateKey")]
        [Key("privateKey")]
        public string PrivateKey { get; set; }

        [JsonProperty("publicKey")]
        [Key("publicKey")]
        public string PublicKey { get; set; }

        [JsonProperty("consumerKey")]
        [Key("consumerKey")]
        public string ConsumerKey { get; set; }
        #endregion
    }

    /// <summary>
    ///     Represents the request token.
    /// </summary>
    [JsonObject]
    public class RequestToken
    {
        [JsonProperty("token")]
        public string Token { get; set; }

        [JsonProperty("grantUrl")]
        public string GrantUrl { get; set; }
    }
}
