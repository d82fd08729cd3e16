/*
 * MessagePack formatter for IssueDescriptionBase that chooses between the attribute-driven
 * formatters for IssueDescription and IssueFingerprintDescription by IssueType. Reading peeks at
 * the second array element to learn the type, then lets the chosen formatter read the whole value
 * from the original offset. Writing switches on the value's IssueType. The lookup table is built
 * once in the static constructor and shared by all instances.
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
    public sealed class IssueDescriptionFormatter
        : IMessagePackFormatter<IssueDescriptionBase>
    {
        /// <summary>
        /// Five issue types map to the same IssueDescription formatter; only Fingerprint has a
        /// separate one.
        /// </summary>
        private static Dictionary<IssueType, IMessagePackFormatter> _formatters;

        static IssueDescriptionFormatter()
        {
            // Formatters come straight from DynamicObjectResolver, not from the resolver passed to
            // Serialize or Deserialize.
            var descriptionFormatter = DynamicObjectResolver.Instance.GetFormatter<IssueDescription>();
            _formatters = new Dictionary<IssueType, IMessagePackFormatter>
            {
                { IssueType.Vulnerability, descriptionFormatter },
                { IssueType.Weakness, descriptionFormatter },
                { IssueType.Configuration, descriptionFormatter },
                { IssueType.BlackBox, descriptionFormatter },
                { IssueType.YaraMatch, descriptionFormatter },
                { IssueType.Fingerprint, DynamicObjectResolver.Instance.GetFormatter<IssueFingerprintDescription>() }
            };
        }

        public IssueDescriptionBase Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize)
        {
            if (MessagePackBinary.IsNil(bytes, offset))
            {
                // Nil takes a single byte, so exactly one byte is consumed.
                readSize = 1;
                return null;
            }

            // startOffset is only a peek cursor; offset stays at the value's start so the real
            // read covers the whole array.
            var startOffset = offset;

            // The value must be a MessagePack array; the header's element count is ignored and
            // only its byte size is used to step past it.
            MessagePackBinary.ReadArrayHeader(bytes, startOffset, out var headerSize);
            startOffset += headerSize;

            // ReadNext skips element 0 whatever its type, so the IssueType must sit at array index
            // 1; for example, an array whose second element is 3 is read as IssueType 3.
            startOffset += MessagePackBinary.ReadNext(bytes, startOffset);
            // The read size is discarded because this read is only a peek.
            var issueType = (IssueType)MessagePackBinary.ReadInt32(bytes, startOffset, out _);

            // An IssueType missing from the table, or not listed in the switch, falls through to
            // the exception below.
            if (_formatters.TryGetValue(issueType, out IMessagePackFormatter formatter))
            {
                switch (issueType)
                {
                    case IssueType.Vulnerability:
                    case IssueType.Weakness:
                    case IssueType.Configuration:
                    case IssueType.BlackBox:
                    case IssueType.YaraMatch:
                        // The concrete formatter reports the byte length of the whole array, and
                        // that becomes this formatter's readSize.
                        return ((IMessagePackFormatter<IssueDescription>)formatter).
                            Deserialize(bytes, offset, formatterResolver, out readSize);
                    case IssueType.Fingerprint:
                        return ((IMessagePackFormatter<IssueFingerprintDescription>)formatter).
                            Deserialize(bytes, offset, formatterResolver, out readSize);
                    default:
                        break;
                }
            }

            throw new Exception($"Can't find formatter for \"{issueType}\" description.");
        }

        public int Serialize(ref byte[] bytes, int offset, IssueDescriptionBase value, IFormatterResolver formatterResolver)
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
                        // The cast throws InvalidCastException if a value's IssueType does not
                        // match its runtime class, for example a Fingerprint type on a plain
                        // IssueDescription.
                        return ((IMessagePackFormatter<IssueDescription>)formatter).
                            Serialize(ref bytes, offset, (IssueDescription)value, formatterResolver);
                    case IssueType.Fingerprint:
                        return ((IMessagePackFormatter<IssueFingerprintDescription>)formatter).
                            Serialize(ref bytes, offset, (IssueFingerprintDescription)value, formatterResolver);
                    default:
                        break;
                }
            }

            // Null values never reach this point; only an unmapped IssueType does.
            throw new Exception($"Can't find formatter for \"{value.IssueType}\" description.");
        }
    }
}
