using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using MessagePack;

using Utilities.Common.Extensions;

using Messages.DataContracts;

namespace Messages.Extensions
{
    public static class ScanErrorExtensions
    {
        /// <summary>
        /// Packs incoming scan errors into a byte array including project and scanResult ids.
        /// </summary>
        public static (byte[], long) PackScanErrors(this IEnumerable<ScanError> errors, Guid projectId, Guid scanResultId)
        {
            // Original array will contain [[projectId, scanResultId, [scan_error]]]
            var ms = new MemoryStream();
            // Outer array of three: projectId, scanResultId and the error array.
            MessagePackBinary.WriteArrayHeader(ms, 3);
            MessagePackSerializer.Serialize(ms, projectId);
            MessagePackSerializer.Serialize(ms, scanResultId);

            int totalScanErrors = 0;
            bool isNumberKnown = false;
            long position = ms.Position;

            // Only a collection gives its count up front. Any other sequence is buffered so the
            // header can be written after counting.
            if (errors is ICollection<ScanError> errorsCollection)
            {
                totalScanErrors = errorsCollection.Count(scanError => ScanError.SealedHeirs.ContainsKey(scanError.ErrorType));
                isNumberKnown = true;
            }

            MemoryStream actualStream;
            if (isNumberKnown)
            {
                // Header counts only the errors of known types, the ones the loop below writes.
                MessagePackBinary.WriteArrayHeader(ms, totalScanErrors);
                actualStream = ms;
            }
            else
            {
                // If the number of scan errors is unknown
                // then we will precalculate the number of items in the array later
                // For this reason we should shift the position on the number of bytes in the WriteArrayHeader method above
                ms.Seek(position + /*hexadecimal 3 byte length*/3, SeekOrigin.Begin);
                // Errors go to a separate stream because the header size is only known once they
                // are counted.
                actualStream = new MemoryStream();
            }

            foreach (var scanError in errors)
            {
                if (!ScanError.SealedHeirs.TryGetValue(scanError.ErrorType, out var type))
                {
                    continue; // Do not save if the unpack method does not process the error of this type.
                }

                totalScanErrors++;
                MessagePackSerializer.NonGeneric.Serialize(type, actualStream, scanError);
            }

            if (!isNumberKnown)
            {
                // Rewrite the header at its real size over the reserved bytes; the buffered errors
                // follow right after it, so the gap only matters if the header is shorter.
                ms.Seek(position, SeekOrigin.Begin);
                MessagePackBinary.WriteArrayHeader(ms, totalScanErrors);
                actualStream.WriteTo(ms);

                // Dispose the additionally created MemoryStream
                actualStream.Dispose();
            }

            // The buffer can be longer than the data, so callers must use the returned length, not
            // the array length.
            return (ms.GetInternalBuffer(out long bufferLength, true), bufferLength);
        }

        /// <summary>
        /// Unpack serialized array back to a tuple with project id, scan result id and array of scan errors.
        /// </summary>
        public static (IReadOnlyCollection<ScanError>, Guid, Guid) UnpackScanErrorsWithForeignIds(this byte[] data)
        {
            var offset = 0;

            // Header values are skipped; the layout is assumed to be the one PackScanErrors
            // writes.
            MessagePackBinary.ReadArrayHeader(data, offset, out int readSize);
            offset += readSize;

            var projectId = MessagePackSerializer.DefaultResolver.GetFormatter<Guid>()
                                                 .Deserialize(data, offset, 
                                                              MessagePackSerializer.DefaultResolver, out readSize);
            offset += readSize;

            var scanResultId = MessagePackSerializer.DefaultResolver.GetFormatter<Guid>()
                                                    .Deserialize(data, offset, 
                                                                 MessagePackSerializer.DefaultResolver, out readSize);
            offset += readSize;

            // Unpack array of [ScanError]
            var length = MessagePackBinary.ReadArrayHeader(data, offset, out readSize);
            offset += readSize;

            var scanErrors = ReadScanErrors(data, length, offset);
            return (scanErrors, projectId, scanResultId);
        }

        /// <summary>
        /// Unpack serialized array back to a list of scan errors.
        /// </summary>
        public static IReadOnlyCollection<ScanError> UnpackScanErrors(this byte[] data)
        {
            // Empty data always contains 0 items.
            if (data.Length == 0)
            {
                // A zero-length input gives an empty list instead of failing the header read.
                return Enumerable.Empty<ScanError>().ToReadOnlyCollection();
            }

            int offset = 0, readSize;

            int length = MessagePackBinary.ReadArrayHeader(data, offset, out readSize);
            offset += readSize;

            return ReadScanErrors(data, length, offset);
        }

        private static IReadOnlyCollection<ScanError> ReadScanErrors(this byte[] data, int length, int offset)
        {
            var scanErrors = new List<ScanError>();

            for (int i = 0; i < length; i++)
            {
                // Save local offset to track the errors errorType
                int localOffset = offset;
                // Peek ahead without moving offset: the ErrorType string is taken to be the fourth
                // element of each error array.
                MessagePackBinary.ReadArrayHeader(data, localOffset, out int readSize);
                localOffset += readSize;
                for (int j = 0; j < /*offset of the ErrorType from the beginning of the array*/3; j++)
                {
                    localOffset += MessagePackBinary.ReadNext(data, localOffset);
                }

                var errorType = MessagePackBinary.ReadString(data, localOffset, out readSize);
                if (ScanError.SealedHeirs.TryGetValue(errorType, out var type))
                {
                    // The whole block is passed to the concrete type so it reads its own header.
                    var bytesRead = MessagePackBinary.ReadNextBlock(data, offset); // block with ~each item in the array
                    var segment = new ArraySegment<byte>(data, offset, bytesRead);
                    var item = (ScanError)MessagePackSerializer.NonGeneric.Deserialize(
                        type, segment);
                    scanErrors.Add(item);
                    offset += bytesRead;
                }
                else
                {
                    // If we didn't find a processable class, then we need to skip unknown bytes
                    offset += MessagePackBinary.ReadNextBlock(data, offset);
                }
            }

            return scanErrors;
        }
    }
}
