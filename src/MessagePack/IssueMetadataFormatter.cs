/*
 * MessagePack formatter for IssueBaseMetadata that routes to the attribute-driven formatter for
 * IssueMetadata or IssueFingerprintMetadata according to IssueType. Deserialize reads the type
 * from the second element of the serialized array without moving the real offset, then lets the
 * concrete formatter consume the entire value. Serialize picks by the value's own IssueType. The
 * static table is filled once and shared by every instance.
 */
using MessagePack;
using MessagePack.Formatters;
using MessagePack.Resolvers;
using Messages.DataContracts;
using Messages.DataContracts.Enums;
using System;
using System.Collections.Generic;

namespace Messages.Formatters
{
    public sealed class IssueMetadataFormatter
        : IMessagePackFormatter<IssueBaseMetadata>
    {
        /// <summary>
        /// Vulnerability, Weakness, Configuration, BlackBox and YaraMatch share one IssueMetadata
        /// formatter; Fingerprint gets the IssueFingerprintMetadata formatter.
        /// </summary>
        private static Dictionary<IssueType, IMessagePackFormatter> _formatters;

        static IssueMetadataFormatter()
        {
            // These formatters are taken from DynamicObjectResolver directly, independent of the
            // formatterResolver argument.
            var metadataFormatter = DynamicObjectResolver.Instance.GetFormatter<IssueMetadata>();
            _formatters = new Dictionary<IssueType, IMessagePackFormatter>
            {
                { IssueType.Vulnerability, metadataFormatter },
                { IssueType.Weakness, metadataFormatter },
                { IssueType.Configuration, metadataFormatter },
                { IssueType.BlackBox, metadataFormatter },
                { IssueType.YaraMatch, metadataFormatter },
                { IssueType.Fingerprint, DynamicObjectResolver.Instance.GetFormatter<IssueFingerprintMetadata>() }
            };
        }

        public IssueBaseMetadata Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize)
        {
            if (MessagePackBinary.IsNil(bytes, offset))
            {
                // A nil marker is one byte long.
                readSize = 1;
                return null;
            }

            // The peek works on a copy of the offset, so the concrete formatter can later start at
            // the array header.
            var startOffset = offset;

            // Only the header's byte length matters here; the element count is not checked.
            MessagePackBinary.ReadArrayHeader(bytes, startOffset, out var headerSize);
            startOffset += headerSize;

            // The first element is skipped whatever it holds; the IssueType is expected as an
            // integer at index 1.
            startOffset += MessagePackBinary.ReadNext(bytes, startOffset);
            // The bytes read are ignored since the concrete formatter rereads the whole array.
            var issueType = (IssueType)MessagePackBinary.ReadInt32(bytes, startOffset, out _);

            // An IssueType missing from the table, or not covered by the switch, ends in the
            // exception below.
            if (_formatters.TryGetValue(issueType, out IMessagePackFormatter formatter))
            {
                switch (issueType)
                {
                    case IssueType.Vulnerability:
                    case IssueType.Weakness:
                    case IssueType.Configuration:
                    case IssueType.BlackBox:
                    case IssueType.YaraMatch:
                        // readSize comes from the concrete formatter and covers the full
                        // serialized value.
                        return ((IMessagePackFormatter<IssueMetadata>)formatter).
                            Deserialize(bytes, offset, formatterResolver, out readSize);
                    case IssueType.Fingerprint:
                        return ((IMessagePackFormatter<IssueFingerprintMetadata>)formatter).
                            Deserialize(bytes, offset, formatterResolver, out readSize);
                    default:
                        break;
                }
            }

            throw new Exception($"Can't find formatter for \"{issueType}\" description.");
        }

        public int Serialize(ref byte[] bytes, int offset, IssueBaseMetadata value, IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return MessagePackBinary.WriteNil(ref bytes, offset);
            }

            if (_formatters.TryGetValue(value.IssueType, out IMessagePackFormatter formatter))
            {
                switch (value.IssueType)
                {
                    case IssueType.Vulnerability:
                    case IssueType.Weakness:
                    case IssueType.Configuration:
                    case IssueType.BlackBox:
                    case IssueType.YaraMatch:
                        // This cast throws InvalidCastException when the value's IssueType points
                        // to a class other than its runtime type.
                        return ((IMessagePackFormatter<IssueMetadata>)formatter).
                            Serialize(ref bytes, offset, (IssueMetadata)value, formatterResolver);
                    case IssueType.Fingerprint:
                        return ((IMessagePackFormatter<IssueFingerprintMetadata>)formatter).
                            Serialize(ref bytes, offset, (IssueFingerprintMetadata)value, formatterResolver);
                    default:
                        break;
                }
            }

            throw new Exception($"Can't find formatter for \"{value.IssueType}\" description.");
        }
    }
}
