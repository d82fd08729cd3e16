using System.IO;

namespace Utilities.Common.Extensions
{
    /// <summary>
    /// Extension methods on memory streams.
    /// </summary>
    public static class StreamExtensions
    {
        /// <summary>
        /// Gives the stream's own buffer without a copy and the length written; the buffer may be
        /// longer than that. Without <paramref name="allowLongerBuffer"/> the written part is copied out.
        /// </summary>
        public static byte[] GetInternalBuffer(this MemoryStream stream, out long length, bool allowLongerBuffer)
        {
            length = stream.Length;
            return allowLongerBuffer && stream.TryGetBuffer(out var buffer) ? buffer.Array : stream.ToArray();
        }
    }
}
