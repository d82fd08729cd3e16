/*
 * Navigates raw MessagePack bytes without deserializing them. GetPropertyOffset takes a dotted
 * path of map keys and bracketed array indexes, such as "Items.[1].Name", and walks forward from
 * offset one segment at a time, skipping unwanted values. It returns the start offset of the value
 * the path names. Both methods first unwrap an LZ4 extension found at offset 0 and hand back the
 * decompressed bytes through buffer, so offsets returned by GetPropertyOffset refer to that buffer
 * rather than to data. A path segment that matches nothing throws InvalidOperationException.
 */
using System;
using System.Linq;
using MessagePack;
using MessagePack.LZ4;

namespace Messages.Extensions
{
    public static class MessagePackBinaryEx
    {
        public static int GetPropertyOffset(this byte[] data, string propertyPath, int offset, out byte[] buffer)
        {
            var position = offset;
            var properties = propertyPath.Split('.');
            buffer = data;
            // Compressed data is only recognised at offset 0. An extension with the LZ4 type code
            // (99) holds a 32-bit uncompressed length followed by LZ4 data.
            if (offset == 0 && MessagePackBinary.GetMessagePackType(data, 0) == MessagePackType.Extension)
            {
                var info = MessagePackBinary.ReadExtensionFormatHeader(data, 0, out var readSize);
                var rOffset = readSize;
                if (info.TypeCode == LZ4MessagePackSerializer.ExtensionTypeCode)
                {
                    // The uncompressed length sizes the output array, and decompression reads the
                    // rest of data after this length field.
                    var length = MessagePackBinary.ReadInt32(data, readSize, out readSize);
                    rOffset += readSize;
                    buffer = new byte[length];
                    LZ4Codec.Decode(data, rOffset, data.Length - rOffset, buffer, 0, length);
                }
            }

            for (var propertyIndex = 0; propertyIndex < properties.Length; propertyIndex++)
            {
                string currentProperty = properties[propertyIndex];
                // A segment like "[2]" selects an array element. Any other segment, including a
                // bracketed one that is not an integer, is looked up as a map key.
                if (currentProperty[0] == '[' &&
                    currentProperty[currentProperty.Length - 1] == ']' &&
                    int.TryParse(currentProperty.Substring(1, currentProperty.Length - 2), out var index))
                {
                    var messagePackType = MessagePackBinary.GetMessagePackType(buffer, position);
                    if (messagePackType != MessagePackType.Array)
                        throw new InvalidOperationException(
                            $"Can't find property \"{string.Join(".", properties.Take(propertyIndex + 1))}\" because type of object on offset {position} is not Array type.");
                    var arrayHeader = MessagePackBinary.ReadArrayHeader(buffer, position, out var readSize);
                    // The index must be below the element count; for a 3-element array, "[3]"
                    // throws.
                    if (index >= arrayHeader)
                    {
                        throw new InvalidOperationException(
                            $"Can't find property \"{string.Join(".", properties.Take(propertyIndex + 1))}\".");
                    }

                    position += readSize;
                    // Skips the elements before the wanted one, treating arrays and maps as whole
                    // blocks so their nested elements are not counted; for "[1]", one element is
                    // skipped.
                    for (int i = 0; i < index; i++)
                    {
                        var currentType = MessagePackBinary.GetMessagePackType(buffer, position);
                        position += currentType == MessagePackType.Array || currentType == MessagePackType.Map
                            ? MessagePackBinary.ReadNextBlock(buffer, position)
                            : MessagePackBinary.ReadNext(buffer, position);
                    }
                }
                else
                {
                    var messagePackType = MessagePackBinary.GetMessagePackType(buffer, position);
                    if (messagePackType != MessagePackType.Map)
                        throw new InvalidOperationException(
                            $"Can't find property \"{string.Join(".", properties.Take(propertyIndex + 1))}\" because type of object on offset {position} is not Map type.");
                    var mapHeader = MessagePackBinary.ReadMapHeader(buffer, position, out var readSize);
                    position += readSize;
                    var name = string.Empty;
                    int i = 0;
                    // Keys are compared in order. On a match, position stays at the key and
                    // readSize still holds the key's length.
                    for (; i < mapHeader; i++)
                    {
                        name = MessagePackBinary.ReadString(buffer, position, out readSize);
                        if (name == currentProperty)
                        {
                            break;
                        }

                        // Skips the key and then its value to reach the next key.
                        position += readSize;
                        var currentType = MessagePackBinary.GetMessagePackType(buffer, position);
                        position += currentType == MessagePackType.Array || currentType == MessagePackType.Map
                            ? MessagePackBinary.ReadNextBlock(buffer, position)
                            : MessagePackBinary.ReadNext(buffer, position);
                    }

                    // Reached when no key matched; an empty map (header 0) throws for any segment.
                    if (i == mapHeader && !name.Equals(currentProperty, StringComparison.Ordinal))
                        throw new InvalidOperationException(
                            $"Can't find property \"{string.Join(".", properties.Take(propertyIndex + 1))}\".");
                    // Steps over the matched key so that position points at its value, where the
                    // next segment or the caller continues.
                    position += readSize;
                }
            }

            return position;
        }

        /// <summary>
        /// Does only the LZ4 unwrapping step of GetPropertyOffset: buffer is data itself unless
        /// data begins with an LZ4 extension at offset 0.
        /// </summary>
        public static void Unpack(byte[] data, int offset, out byte[] buffer)
        {
            buffer = data;
            if (offset == 0 && MessagePackBinary.GetMessagePackType(data, 0) == MessagePackType.Extension)
            {
                var info = MessagePackBinary.ReadExtensionFormatHeader(data, 0, out var readSize);
                var rOffset = readSize;
                if (info.TypeCode == LZ4MessagePackSerializer.ExtensionTypeCode)
                {
                    var length = MessagePackBinary.ReadInt32(data, readSize, out readSize);
                    rOffset += readSize;
                    buffer = new byte[length];
                    LZ4Codec.Decode(data, rOffset, data.Length - rOffset, buffer, 0, length);
                }
            }
        }
    }
}
