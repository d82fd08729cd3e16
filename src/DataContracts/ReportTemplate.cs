/*
 * Report template whose body is kept gzip-compressed and Base64-encoded in CompressedData. The
 * Data property packs on set and unpacks on get, and both serializers are told to ignore it, so
 * only the compressed form is written. Each template gets a Guid, and an empty Guid is replaced
 * with a fresh one.
 */
using MessagePack;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.IO;
using System.IO.Compression;
using System.Runtime.CompilerServices;

namespace Messages.DataContracts
{
    [MessagePackObject]
    public class ReportTemplate
    {
        [SerializationConstructor]
        [JsonConstructor]
        public ReportTemplate(Guid id)
        {
            // An empty Guid, such as one from a payload with no id, becomes a new one, so no
            // template keeps Guid.Empty.
            this.Id = id == Guid.Empty ? Guid.NewGuid() : id;
        }

        public ReportTemplate() : this(Guid.NewGuid())
        {
        }

        [Key("id")]
        public Guid Id { get; }

        [Key("name")]
        public string Name { get; set; }

        [Key("data")]
        [JsonIgnore]
        [IgnoreMember]
        public string Data
        {
            get
            {
                // Decompresses on every read; a null CompressedData gives null.
                return Unpack(this.CompressedData);
            }
            set
            {
                // A null value stores null instead of compressing.
                this.CompressedData = Pack(value);
            }
        }

        [Key("compressedData")]
        public string CompressedData { get; set; }

        [Key("isReadOnly")]
        public bool IsReadOnly { get; set; }

        [Key("isFavorite")]
        public bool IsFavorite { get; set; }

        [Key("type")]
        [JsonConverter(typeof(StringEnumConverter))]
        public ReportType Type { get; set; }

        [Key("outputFileName")]
        public string OutputFileName { get; set; }

        [Key("userCreator")]
        public string UserCreator { get; set; }

        [Key("creationDate")]
        public DateTime CreationDate { get; set; }

        #region Compression
        /// <summary>
        /// Encodes to UTF-8 bytes, gzips them, then encodes the result as Base64 so it is a plain
        /// string; an empty string still yields a non-empty result, because gzip writes a header
        /// and trailer.
        /// </summary>
        public static string Pack(string dataToZip)
        {
            if (dataToZip == null)
            {
                return null;
            }

            var dataBuffer = System.Text.Encoding.UTF8.GetBytes(dataToZip);
            using (var resultStream = new MemoryStream())
            {
                // The gzip stream must be disposed before ToArray so that its final block and
                // trailer are flushed into resultStream.
                using (var compressionStream = new GZipStream(resultStream, CompressionMode.Compress))
                {
                    compressionStream.Write(dataBuffer, 0, dataBuffer.Length);
                }

                return Convert.ToBase64String(resultStream.ToArray());
            }
        }

        /// <summary>
        /// Reverses Pack by Base64 decoding, gunzipping and UTF-8 decoding; input that is not valid
        /// Base64 throws FormatException.
        /// </summary>
        public static string Unpack(string data)
        {
            if (data == null)
            {
                return null;
            }

            using (MemoryStream packedData = new MemoryStream(Convert.FromBase64String(data)))
            {
                using (MemoryStream resultStream = new MemoryStream())
                {
                    using (var compressionStream = new GZipStream(packedData, CompressionMode.Decompress))
                    {
                        CopyTo(compressionStream, resultStream);
                    }

                    return System.Text.Encoding.UTF8.GetString(resultStream.ToArray());
                }
            }
        }

        /// <summary>
        /// Copies in 4096-byte chunks until Read returns 0, which marks the end of the stream.
        /// </summary>
        private static void CopyTo(Stream src, Stream dest)
        {
            var bytes = new byte[4096];
            int cnt;
            while ((cnt = src.Read(bytes, 0, bytes.Length)) != 0)
            {
                dest.Write(bytes, 0, cnt);
            }
        }
        #endregion
    }
}
