/*
 * Builds the XML authentication block of a scanner configuration from a nested object graph, in
 * which BlackBoxAuthentication wraps one AuthenticationItem, that item holds
 * AuthenticationCredentials, and the credentials hold a login and a password as
 * MappedAuthenticationObject. Rendering runs top-down through ToString: each level fills a format
 * template and passes its child object as a format argument, so string.Format calls the child's
 * ToString and nests its XML fragment. User-supplied strings are escaped with
 * SecurityElement.Escape by the level that writes them. All four classes are MessagePack objects
 * with value equality, and BlackBoxAuthentication copies itself through a
 * serialize-then-deserialize round trip.
 */
using System;
using MessagePack;
using Utilities.Common;
using Utilities.Common.Extensions;
using Newtonsoft.Json;

namespace Messages.AI2
{
    [MessagePackObject]
    public sealed class BlackBoxAuthentication : IEquatable<BlackBoxAuthentication>
    {
        /// <summary>
        /// The method and decentralized_cookies values are fixed, and {0} receives the rendered
        /// AuthenticationItem as the one session entry inside the nested lists.
        /// </summary>
        private const string AuthConfV4 =
@"
    <auth>
        <method>auth_only</method>
        <decentralized_cookies>0</decentralized_cookies>
        <sessions>
            <list>
                <item>
                    <list>
						{0}
                    </list>
                </item>
            </list>
        </sessions>
    </auth>";

        private const string AuthConfV3 =
@"
    <auth.conf>
        <sessions>
            <list>
                <item>
                    <list>
						{0}
                    </list>
                </item>
            </list>
        </sessions>
    </auth.conf>";

        /// <summary>
        /// Key(0) is a position in the MessagePack array, so renumbering it breaks reading data
        /// serialized earlier. The property starts as a fresh item, so ToString on a new instance
        /// can read AuthItem.Credentials without a null check.
        /// </summary>
        [Key(0)]
        [JsonProperty("auth_item")]
        public AuthenticationItem AuthItem { get; set; } = new AuthenticationItem();

        public override string ToString()
        {
            // Type None yields no auth block at all, rather than a block with an empty session
            // list.
            if (AuthItem.Credentials.Type == AuthType.None)
                return string.Empty;

            // AuthItem is rendered through its own ToString, and a credential type that ToString
            // does not handle leaves the session list empty inside an emitted block.
            return string.Format(AuthConfV4, AuthItem);
        }

        public BlackBoxAuthentication Clone()
        {
            // The round trip builds a new graph, so the copy shares no item, credentials or login
            // objects with the original.
            return MessagePackSerializer.Deserialize<BlackBoxAuthentication>(MessagePackSerializer.Serialize(this));
        }

        public override int GetHashCode()
        {
            // Only AuthItem is hashed, matching Equals, which compares only that member.
            return this.AuthItem.GetHashCode();
        }

        public bool Equals(BlackBoxAuthentication other)
        {
            return other != null &&
                   AuthItem.SafeEquals(other.AuthItem);
        }
    }

    [MessagePackObject]
    public sealed class AuthenticationItem : IEquatable<AuthenticationItem>
    {
        /// <summary>
        /// Http entry, where {0} is the domain, {1} the test URL and {2} the username and password
        /// fragment from the credentials.
        /// </summary>
        private const string HttpTypeV4 =
@"
                        <item>
                             <type>http</type>
                             <domain>{0}</domain>
                             <test_url>{1}</test_url>						
							 {2}
                        </item>";

        private const string HttpTypeV3 =
@"
                        <item>
                            <map>
                                <type value=""http"" />
                                <domain value=""{0}"" />
                                <test_url value=""{1}"" />								
								{2}
                            </map>
                        </item>";

        /// <summary>
        /// Form entry, where {0} to {2} are the form URL, form XPath and success regexp, and {3} is
        /// the field_values block from the credentials.
        /// </summary>
        private const string FormTypeV4 =
@"
                        <item>                            
                            <type>form</type>
                            <form_url>{0}</form_url>
                            <form_xpath>{1}</form_xpath>
                            <regexp_of_success>{2}</regexp_of_success>
                            {3}                            
                        </item>";

        private const string FormTypeV3 =
@"
                        <item>
                            <map>
                                <type value=""form"" />
                                <form_url value=""{0}"" />
                                <form_xpath value=""{1}"" />
                                <regexp_of_success value=""{2}"" />
                                {3}
                            </map>
                        </item>";

        /// <summary>
        /// Raw cookie entry, which takes the cookie list first ({0}) and then the success URL and
        /// success regexp.
        /// </summary>
        private const string RawCookieTypeV4 =
@"
                     <item>
                         <type>rawcookie</type>
                         {0}
                         <success_url>{1}</success_url>
                         <regexp_of_success>{2}</regexp_of_success>                         
                     </item>";

        private const string RawCookieTypeV3 =
@"
                     <item>
                         <map>
                             <type value=""rawcookie"" />
                             {0}
                             <success_url value=""{1}"" />
                             <regexp_of_success value=""{2}"" />
                         </map>
                     </item>";

        /// <summary>
        /// Only the Http rendering reads Domain.
        /// </summary>
        [Key(0)]
        [JsonProperty("domain")]
        public string Domain { get; set; }

        [Key(1)]
        [JsonProperty("credentials")]
        public AuthenticationCredentials Credentials { get; set; } = new AuthenticationCredentials();

        /// <summary>
        /// The Http rendering writes TestUrl as test_url, and the RawCookie rendering writes it as
        /// success_url.
        /// </summary>
        [Key(3)]
        [JsonProperty("test_url")]
        public string TestUrl { get; set; }

        [Key(4)]
        [JsonProperty("form_url")]
        public string FormUrl { get; set; }

        /// <summary>
        /// The default XPath matches form elements anywhere below the context node.
        /// </summary>
        [Key(5)]
        [JsonProperty("form_xpath")]
        public string FormXpath { get; set; } = ".//form";

        /// <summary>
        /// The Form and RawCookie renderings read this value, and the Http rendering ignores it.
        /// </summary>
        [Key(6)]
        [JsonProperty("regexp_of_success")]
        public string RegexpOfSuccess { get; set; }

        public override string ToString()
        {
            // The credential type picks the template. Plain strings are escaped here, but
            // Credentials is passed unescaped because its ToString escapes its own values.
            switch (Credentials.Type)
            {
                case AuthType.Http:
                    return string.Format(HttpTypeV4,
                        System.Security.SecurityElement.Escape(Domain),
                        System.Security.SecurityElement.Escape(TestUrl),
                        Credentials);

                case AuthType.Form:
                    return string.Format(FormTypeV4,
                        System.Security.SecurityElement.Escape(FormUrl),
                        System.Security.SecurityElement.Escape(FormXpath),
                        System.Security.SecurityElement.Escape(RegexpOfSuccess),
                        Credentials);

                case AuthType.RawCookie:
                    // The arguments follow the template order (cookies, then URL, then regexp),
                    // and TestUrl serves as the success URL.
                    return string.Format(RawCookieTypeV4, Credentials,
                      System.Security.SecurityElement.Escape(TestUrl),
                      System.Security.SecurityElement.Escape(RegexpOfSuccess));

                default:
                    // Any other type, None included, renders as an empty string.
                    return string.Empty;
            }
        }

        public override int GetHashCode()
        {
            // The hash covers the same six fields that Equals compares, with strings hashed
            // ordinally, so equal items hash alike.
            return (int)new HashCode(-1057830731)
               .Add(Domain, StringComparer.Ordinal)
               .Add(Credentials)
               .Add(TestUrl, StringComparer.Ordinal)
               .Add(FormUrl, StringComparer.Ordinal)
               .Add(FormXpath, StringComparer.Ordinal)
               .Add(RegexpOfSuccess, StringComparer.Ordinal);
        }

        public bool Equals(AuthenticationItem other)
        {
            return other != null &&
               Domain.OrdinalEquals(other.Domain) &&
               Credentials.SafeEquals(other.Credentials) &&
               TestUrl.OrdinalEquals(other.TestUrl) &&
               FormUrl.OrdinalEquals(other.FormUrl) &&
               FormXpath.OrdinalEquals(other.FormXpath) &&
               RegexpOfSuccess.OrdinalEquals(other.RegexpOfSuccess);
        }
    }

    [MessagePackObject]
    public sealed class AuthenticationCredentials : IEquatable<AuthenticationCredentials>
    {
        /// <summary>
        /// {0} and {1} receive the login and password objects, and each renders its own escaped
        /// XML.
        /// </summary>
        private const string FormTypeV4 =
@"
                                <field_values>
                                    <username>{0}</username>
                                    <password>{1}</password>                                    
                                </field_values>";

        private const string FormTypeV3 =
@"
                                <field_values>
                                    <map>
                                        {0}
                                        {1}
                                    </map>
                                </field_values>";

        /// <summary>
        /// {0} receives the item elements built by ParseCookie.
        /// </summary>
        private const string RawCookieTypeV4 =
@"
                            <cookies>
                                <list>
                                    {0}
                                </list>
                            </cookies>";

        private const string RawCookieTypeV3 =
@"
                            <cookies>
                                <list>
                                    {0}
                                </list>
                            </cookies>";

        /// <summary>
        /// Holds semicolon-separated name=value pairs, and ToString renders them only for
        /// RawCookie.
        /// </summary>
        [Key(0)]
        [JsonProperty("cookie")]
        public string Cookie { get; set; }

        /// <summary>
        /// ToString never reads this jagged array; only Equals and GetHashCode use it.
        /// </summary>
        [Key(1)]
        [JsonProperty("cookies")]
        public string[][] CookiesArray { get; set; }

        [Key(2)]
        [JsonProperty("type")]
        public AuthType Type { get; set; } = AuthType.None;

        [Key(5)]
        [JsonProperty("credentials_id")]
        public Guid? CredentialsId { get; set; }

        /// <summary>
        /// Login and Password start non-null, so ToString can dereference them on a new instance.
        /// </summary>
        [Key(3)]
        [JsonProperty("login")]
        public MappedAuthenticationObject Login { get; set; } = new MappedAuthenticationObject();

        [Key(4)]
        [JsonProperty("password")]
        public MappedAuthenticationObject Password { get; set; } = new MappedAuthenticationObject();

        /// <summary>
        /// Http writes only the Value of Login and Password, ignoring their Name and regexp.
        /// </summary>
        private const string HttpTypeV4 = @"
                                <username>{0}</username>
                                <password>{1}</password>";

        private const string HttpTypeV3 =
@"
                                <username value=""{0}"" />
                                <password value=""{1}"" />";

        public override string ToString()
        {
            switch (Type)
            {
                case AuthType.Form:
                    // Login and Password are rendered by MappedAuthenticationObject.ToString,
                    // which does the escaping.
                    return string.Format(FormTypeV4, Login, Password);

                case AuthType.Http:
                    return string.Format(HttpTypeV4,
                        System.Security.SecurityElement.Escape(Login.Value),
                        System.Security.SecurityElement.Escape(Password.Value));

                case AuthType.RawCookie:
                    return string.Format(RawCookieTypeV4,
                       string.Join(Environment.NewLine, ParseCookie()));

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Creates item xml-tags for each cookie pair
        /// </summary>
        /// <returns>this.Cookie = "c1=v1; c2 = v2" transform to "&lt;item&gt;c1=v1&lt;item&gt; &lt;item&gt;c2 = v2&lt;item&gt;" </returns>
        private string ParseCookie()
        {
            // A null Cookie is treated as empty, and splitting an empty string gives one element,
            // so the output is a single empty item. The example "c1=v1; c2 = v2" becomes
            // "<item>c1=v1;</item><item>c2 = v2</item>".
            var cookies = (Cookie ?? string.Empty).Split(';');
            var builder = new System.Text.StringBuilder();
            for (int i = 0; i < cookies.Length; i++)
            {
                builder.Append("<item>");
                var item = cookies[i].Trim();
                // Only the first '=' separates name from value, so "a=b=c" gives name "a" and
                // value "b=c".
                var equalSignIndex = item.IndexOf("=", StringComparison.InvariantCulture);
                // With no '=' (index -1) or a leading '=' (index 0), the whole trimmed item is
                // escaped as one piece.
                if (equalSignIndex > 0 && equalSignIndex < item.Length)
                {
                    var name = item.Substring(0, equalSignIndex);
                    var value = item.Substring(equalSignIndex + 1);
                    builder.Append(System.Security.SecurityElement.Escape(name));
                    builder.Append("=");
                    // Name and value are escaped separately, so the '=' between them is written
                    // literally.
                    builder.Append(System.Security.SecurityElement.Escape(value));
                }
                else
                {
                    builder.Append(System.Security.SecurityElement.Escape(item));
                }
                // A semicolon is kept inside every item except the last one.
                if (i + 1 < cookies.Length)
                    builder.Append(";");
                builder.Append("</item>");
            }

            return builder.ToString();
        }

        public override int GetHashCode()
        {
            // The scalar members are hashed first, and the jagged CookiesArray is then folded in
            // by shape and content.
            var hash = new HashCode(-221557904)
               .Add(Cookie, StringComparer.Ordinal)
               .Add((int)Type)
               .Add(Cookie, StringComparer.Ordinal)
               .Add(Login)
               .Add(Password)
               .Add(CredentialsId);
            if (CookiesArray != null)
            {
                // Adding the lengths makes [["a","b"]] and [["a"],["b"]] hash differently even
                // though their strings are the same.
                hash.Add(CookiesArray.Length);
                for (int i = 0; i < CookiesArray.Length; i++)
                {
                    var array = CookiesArray[i];
                    // A null inner array adds nothing, while an empty one still adds its length 0.
                    if (array == null)
                        continue;
                    hash.Add(array.Length);
                    for (int j = 0; j < array.Length; j++)
                    {
                        hash.Add(array[j], StringComparer.Ordinal);
                    }
                }
            }

            return (int)hash;
        }

        public bool Equals(AuthenticationCredentials other)
        {
            // Scalar fields and the outer shape of CookiesArray are checked first, so the element
            // loop runs only when both arrays exist with the same length.
            var result = other != null &&
               Type == other.Type &&
               Cookie.OrdinalEquals(other.Cookie) &&
               Login.SafeEquals(other.Login) &&
               Password.SafeEquals(other.Password) &&
               ((CookiesArray == null && other.CookiesArray == null) || (CookiesArray != null && other.CookiesArray != null && CookiesArray.Length == other.CookiesArray.Length)) &&
               CredentialsId == other.CredentialsId;

            if (result && CookiesArray != null)
                for (int i = 0; i < CookiesArray.Length && result; i++)
                {
                    var firstArray = CookiesArray[i];
                    var secondArray = other.CookiesArray[i];
                    // Inner arrays must both be null or have equal lengths before their strings
                    // are compared. Both loops stop at the first mismatch, so [["a"]] against
                    // [["A"]] is false because the comparison is ordinal.
                    result &= (firstArray == null && secondArray == null) || (firstArray != null && secondArray != null && firstArray.Length == secondArray.Length);
                    if (result && firstArray != null)
                        for (int j = 0; j < firstArray.Length && result; j++)
                        {
                            result &= firstArray[j].OrdinalEquals(secondArray[j]);
                        }
                }

            return result;
        }
    }

    /// <summary>
    /// Describes one form field, either as a literal field name with its value or as a regexp that
    /// matches the field name.
    /// </summary>
    [MessagePackObject]
    public sealed class MappedAuthenticationObject : IEquatable<MappedAuthenticationObject>
    {
        /// <summary>
        /// The plain form writes the field name and value as sibling elements.
        /// </summary>
        private const string NotRegexV4 = "<field>{0}</field><value>{1}</value>";
        private const string NotRegexV3 = "<item key=\"{0}\" value=\"{1}\" />";

        /// <summary>
        /// {0} is the Name used as the element tag, {1} is the value and {2} is the regexp. The
        /// argument order differs from the order of the tags.
        /// </summary>
        private const string RegexV4 =
@"
                                        <{0}>
                                            <field_regexp>{2}</field_regexp>
                                            <value>{1}</value>                                            
                                        </{0}>";

        private const string RegexV3 =
@"
                                        <{0}>
                                            <map>
                                                <field_regexp value=""{2}"" />
                                                <value value=""{1}"" />
                                            </map>
                                        </{0}>";
        [Key(0)]
        [JsonProperty("name")]
        public string Name { get; set; }

        [Key(1)]
        [JsonProperty("value")]
        public string Value { get; set; }

        [Key(2)]
        [JsonProperty("regexp")]
        public string Regexp { get; set; }

        [Key(3)]
        [JsonProperty("is_regexp")]
        public bool IsRegexp { get; set; }

        public override string ToString()
        {
            // For Name "login", Value "x" and Regexp "user.*", the result is a login element that
            // contains field_regexp user.* and value x.
            if (IsRegexp)
            {
                return string.Format(RegexV4,
                    System.Security.SecurityElement.Escape(Name),
                    System.Security.SecurityElement.Escape(Value),
                    System.Security.SecurityElement.Escape(Regexp));
            }
            // Without IsRegexp, Regexp is ignored, and the same input gives
            // "<field>login</field><value>x</value>".
            return string.Format(NotRegexV4, System.Security.SecurityElement.Escape(Name), System.Security.SecurityElement.Escape(Value));
        }

        public override int GetHashCode()
        {
            // All four members that Equals compares are hashed, with strings hashed ordinally.
            return (int)new HashCode(-2003626366)
               .Add(Name, StringComparer.Ordinal)
               .Add(Value, StringComparer.Ordinal)
               .Add(Regexp, StringComparer.Ordinal)
               .Add(IsRegexp);
        }

        public bool Equals(MappedAuthenticationObject other)
        {
            return other != null &&
               Name.OrdinalEquals(other.Name) &&
               Value.OrdinalEquals(other.Value) &&
               Regexp.OrdinalEquals(other.Regexp) &&
               IsRegexp == other.IsRegexp;
        }
    }

}
