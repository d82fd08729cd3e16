/*
 * Declares the enums and string constants of the AI2 message contract: proxy kinds, authentication
 * kinds, data formats, message-type codes, and known property keys and values. ProxyType and
 * MessageType give every member an explicit byte, so those codes survive reordering. AuthType and
 * DataFormat number their members by declaration order, so inserting a member shifts every member
 * after it.
 */
namespace Messages.AI2
{
    public enum ProxyType : byte
    {
        Http = 0,
        HttpNoConnect = 1,
        Socks4 = 2,
        Socks5 = 3
    }

    /// <summary>
    /// Implicit values are Form 0, Http 1, None 2 and RawCookie 3, so default(AuthType) is Form,
    /// not None.
    /// </summary>
    public enum AuthType : byte
    {
        Form,
        Http,
        None,
        RawCookie
    }

    /// <summary>
    /// DataFormat is int-backed, unlike its byte-backed neighbours. Json = 0 is its default.
    /// </summary>
    public enum DataFormat
    {
        Json,
        Dsl
    }

    /// <summary>
    /// Codes 19, 20, 22 and 26 to 30 are unassigned. Casting such a byte still succeeds but yields
    /// an unnamed value.
    /// </summary>
    public enum MessageType : byte
    {
        //required
        Unknown = 0,
        //common scan items
        OnStart = 1,
        OnStop = 2,
        OnAbort = 3,
        OnVulnerDetected = 4,
        OnCoreError = 5,
        Graph = 6,
        OnPause = 7,
        TransportError = 8,
        SandBox = 9,
        PreprocessingOnStart = 10,
        PreprocessingOnStateChanged = 11,
        OnFileUnpack = 12,
        PreprocessingOnStop = 13,
        OnPatternMatchingDetected = 14,
        OnFileDecompiled = 15,
        OnFingerprintDetected = 16,
        OnTaintDetected = 17,
        OnParametersRequested = 18,

        OnCommonVulnerabilityDetected = 21,
        OnFilesPriorityRecieved = 23,
        OnRelatedFilesRecieved = 24,
        OnFullRescanIfChanged = 25,
        SastRulesMetadaRecieved = 31
    }

    /// <summary>
    /// Keys are literal property names grouped by prefix (Default, Csrf, Session, finger, serv).
    /// Casing and wording differ between groups, for example "Default url" beside "finger id".
    /// </summary>
    public static class SandItemKnownPropKey
    {
        /// <summary>
        /// Default-prefixed values abbreviate freely, for example "Default key plat" for
        /// DEFAULT_KEY_PLATFORM, so a constant's name and its value cannot be derived from each
        /// other.
        /// </summary>
        public const string DEFAULT_OUTPUT_REQUEST = "Default output request";
        public const string DEFAULT_RAW_REQUEST = "Default raw request";
        public const string DEFAULT_SCRIPT_PATH = "Default script path";
        public const string DEFAULT_KEY_PLATFORM = "Default key plat";
        public const string DEFAULT_ERROR_PLATFORM = "Default err plat";
        public const string DEFAULT_KEY_LANGUAGE = "Default key lang";
        public const string DEFAULT_ERROR_LANGUAGE = "Default err lang";
        public const string DEFAULT_SQL_TYPE = "Default sql type";
        public const string DEFAULT_PLATFORM = "Default platform";
        public const string DEFAULT_DATABASE = "Default database";
        public const string DEFAULT_LANGUAGE = "Default language";
        public const string DEFAULT_REASON = "Default reason";
        public const string DEFAULT_REFLECTED = "Default reflected";
        public const string DEFAULT_RESPONSE_STATUS = "Default resp status";
        public const string DEFAULT_RESPONSE_TIME = "Default resp time";
        public const string DEFAULT_IS_EXECUTABLE = "Default is exec";
        public const string DEFAULT_MARKER = "Default marker";
        public const string DEFAULT_METHOD = "Default method";
        public const string DEFAULT_URL = "Default url";
        public const string DEFAULT_VECTOR = "Default vector";
        public const string DEFAULT_HEADER = "Default header";
        public const string DEFAULT_PARAM = "Default param";
        public const string DEFAULT_COOKIE = "Default cookie";
        public const string DEFAULT_SCANNED_URL = "Default scanned url";

        public const string CSRF_DETAILS = "Csrf details";
        public const string CSRF_TAGS = "Csrf tags";

        public const string SESSION_COOKIE_DOMAIN = "Session cookie domain";
        public const string SESSION_SCRIPT_DOMAIN = "Session script domain";
        public const string SESSION_COOKIE_PATH = "Session cookie path";
        public const string SESSION_SCRIPT_PATH = "Session script path";
        public const string SESSION_PROBLEM = "Session problem";
        public const string SESSION_IS_AUTH_PAGE = "Session is auth page";
        public const string SESSION_COOKIE_NAME = "Session cookie name";

        public const string FINGERPRINT_VERSIONS = "finger versions";
        public const string FINGERPRINT_DESCRIPTION = "finger description";
        public const string FINGERPRINT_CVSS = "finger cvss";
        public const string FINGERPRINT_ID = "finger id";
        public const string FINGERPRINT_COMPONENT = "finger component";

        public const string SERV_PROBABILITY = "serv probability";
        public const string SERV_OS = "serv os";
        public const string SERV_GUESSED_SERVER = "serv guessed_server";
        public const string SERV_BANNER = "serv banner";

        public const string DISCOVERED_LINKS = "Discovered links";
        /// <summary>
        /// This key uses an underscore and lower case, unlike its neighbouring keys.
        /// </summary>
        public const string BRUTED_LINK = "bruted_link";
        /// <summary>
        /// Unlike the other keys, this value is in Russian and ends with a colon.
        /// </summary>
        public const string FORM_ATTRIBUTES = "Атрибуты формы:";
        public const string COMMENT = "Comment";
        public const string HOST = "Host";
    }
    /// <summary>
    /// Holds known property values. Its one constant is named for the CSRF_DETAILS key.
    /// </summary>
    public static class SandItemKnownPropValue
    {
        public const string CSRF_DETAILS_HAS_HIDDEN_PARAMETERS = "has hidden parameters (possibly not vulnerable)";
    }
}
