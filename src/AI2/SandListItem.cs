/*
 * A key/value entry with display flags. MessagePack serializes it by key number, and JSON sends
 * Value through EscapeNullByteConverter.
 */
using MessagePack;
using Messages.Converters;
using Newtonsoft.Json;

namespace Messages.AI2
{
    [MessagePackObject]
    public sealed class SandListItem
    {
        public SandListItem()
        {
            // Every other constructor chains to this one, so UseLocalization starts true unless an
            // overload taking useLocalization overrides it. IsUrl and LocalizeValue stay false
            // unless they are passed in.
            UseLocalization = true;
        }

        public SandListItem(string key, string value) : this()
        {
            this.Key = key;
            this.Value = value;
        }

        public SandListItem(string key, string value, bool useLocalization) : this(key, value)
        {
            this.UseLocalization = useLocalization;
        }

        public SandListItem(string key, string value, bool useLocalization, bool isUrl) : this(key, value, useLocalization)
        {
            this.IsUrl = isUrl;
        }

        public SandListItem(string key, string value, bool useLocalization, bool isUrl, bool localizeValue) : this(key, value, useLocalization, isUrl)
        {
            this.LocalizeValue = localizeValue;
        }

        /// <summary>
        /// The value.
        /// </summary>
        [Key(0)]
        [JsonConverter(typeof(EscapeNullByteConverter))]
        public string Value { get; set; }

        /// <summary>
        /// The key.
        /// </summary>
        [Key(1)]
        public string Key { get; set; }

        /// <summary>
        /// Value has key 0 and Key has key 1, which reverses the constructor order, and changing
        /// these numbers breaks reading earlier serialized data.
        /// </summary>
        [Key(2)]
        public bool UseLocalization { get; set; }

        [Key(3)]
        public bool IsUrl { get; set; }

        /// <summary>
        /// Determines whether value will be localized or not (works only if <see cref="UseLocalization"/> == true).
        /// </summary>
        [Key(4)]
        public bool LocalizeValue { get; set; }
    }
}
