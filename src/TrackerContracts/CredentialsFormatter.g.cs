using System;
using MessagePack;
using MessagePack.Formatters;
using Messages.Extensions;
using System.Collections.Generic;

namespace Messages.TrackerContracts
{
    public sealed class CredentialsFormatter : IMessagePackFormatter<global::Messages.TrackerContracts.Credentials>
    {
        private static Dictionary<global::Messages.TrackerContracts.AuthType, IMessagePackFormatter> _formatters = new Dictionary<global::Messages.TrackerContracts.AuthType, IMessagePackFormatter>()
        {
            { (global::Messages.TrackerContracts.AuthType)global::Messages.TrackerContracts.AuthType.Basic, MessagePack.Resolvers.DynamicObjectResolver.Instance.GetFormatter<global::Messages.TrackerContracts.BasicCredentials>() },
            { (global::Messages.TrackerContracts.AuthType)global::Messages.TrackerContracts.AuthType.OAuth1A, MessagePack.Resolvers.DynamicObjectResolver.Instance.GetFormatter<global::Messages.TrackerContracts.OAuth1ACredentials>() },
        };

        public global::Messages.TrackerContracts.Credentials Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (MessagePackBinary.IsNil(bytes, offset)) { readSize = 1; return null; }

            byte[] propValue;
            int readSizeType = bytes.GetPropertyOffset("type", offset, out propValue);

            var authTypeType = (byte)MessagePack.MessagePackBinary.ReadInt32(bytes, readSizeType, out var _);
            var authType = (global::Messages.TrackerContracts.AuthType)authTypeType;

            if (_formatters.TryGetValue(authType, out var formatter))
            {
                switch (authType)
                {
                    case global::Messages.TrackerContracts.AuthType.Basic:
                        return ((IMessagePackFormatter<global::Messages.TrackerContracts.BasicCredentials>)formatter).Deserialize(bytes, offset, formatterResolver, out readSize);
                    case global::Messages.TrackerContracts.AuthType.OAuth1A:
                        return ((IMessagePackFormatter<global::Messages.TrackerContracts.OAuth1ACredentials>)formatter).Deserialize(bytes, offset, formatterResolver, out readSize);
                }
            }

            throw new Exception($"Can't find formatter for \"{authType}\" credentials.");
        }

        public int Serialize(ref byte[] bytes, int offset, global::Messages.TrackerContracts.Credentials value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null) { return MessagePackBinary.WriteNil(ref bytes, offset); }

            if (_formatters.TryGetValue(value.Type, out IMessagePackFormatter formatter))
            {
                switch (value.Type)
                {
                    case global::Messages.TrackerContracts.AuthType.Basic:
                        return ((IMessagePackFormatter<global::Messages.TrackerContracts.BasicCredentials>)formatter).Serialize(ref bytes, offset, (global::Messages.TrackerContracts.BasicCredentials)value, formatterResolver);
                    case global::Messages.TrackerContracts.AuthType.OAuth1A:
                        return ((IMessagePackFormatter<global::Messages.TrackerContracts.OAuth1ACredentials>)formatter).Serialize(ref bytes, offset, (global::Messages.TrackerContracts.OAuth1ACredentials)value, formatterResolver);
                }
            }

            throw new Exception($"Can't find formatter for \"{value.Type}\" credentials.");
        }
    }
}
