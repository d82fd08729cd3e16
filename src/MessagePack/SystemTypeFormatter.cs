/*
 * Writes a Type as its assembly-qualified name string and reads it back with Type.GetType; nil
 * stands for a null Type.
 */
using System;
using MessagePack;
using MessagePack.Formatters;

namespace Messages.Formatters
{
    public sealed class SystemTypeFormatter : IMessagePackFormatter<Type>
    {
        public Type Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize)
        {
            if (MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            // Type.GetType returns null when the name cannot be resolved in the reading process,
            // so a type whose assembly cannot be loaded reads back as null.
            return Type.GetType(MessagePackBinary.ReadString(bytes, offset, out readSize));
        }

        public int Serialize(ref byte[] bytes, int offset, Type value, IFormatterResolver formatterResolver) =>
            value == null ? 
                MessagePackBinary.WriteNil(ref bytes, offset) : 
                MessagePackBinary.WriteString(ref bytes, offset, value.AssemblyQualifiedName);
    }
}
