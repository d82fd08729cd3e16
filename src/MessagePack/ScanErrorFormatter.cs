using System.Reflection;
using MessagePack;
using MessagePack.Formatters;
using Messages.DataContracts;

namespace Messages.Formatters
{
    /// <summary>
    /// Writes a scan error held as the abstract ScanError as its concrete ScanError&lt;T&gt;, chosen
    /// by its ErrorType, and reads it back by the ErrorType it finds in the data.
    /// </summary>
    public sealed class ScanErrorFormatter : IMessagePackFormatter<ScanError>
    {
        private static readonly MethodInfo SerializeTypedMethod = typeof(ScanErrorFormatter).GetMethod(nameof(SerializeTyped), BindingFlags.NonPublic | BindingFlags.Static);

        private static readonly MethodInfo DeserializeTypedMethod = typeof(ScanErrorFormatter).GetMethod(nameof(DeserializeTyped), BindingFlags.NonPublic | BindingFlags.Static);

        public int Serialize(ref byte[] bytes, int offset, ScanError value, IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return MessagePackBinary.WriteNil(ref bytes, offset);
            }

            // The concrete formatter writes into the caller's buffer; a nested
            // MessagePackSerializer call would reuse the buffer the caller is writing into.
            var arguments = new object[] { bytes, offset, value, formatterResolver };
            var written = (int)SerializeTypedMethod.MakeGenericMethod(ScanError.SealedHeirs[value.ErrorType]).Invoke(null, arguments);
            bytes = (byte[])arguments[0];
            return written;
        }

        public ScanError Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize)
        {
            if (MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            // ErrorType is the fourth element of the error's array (key 3).
            MessagePackBinary.ReadArrayHeader(bytes, offset, out var position);
            position += offset;
            for (var i = 0; i < 3; i++)
            {
                position += MessagePackBinary.ReadNext(bytes, position);
            }

            var type = ScanError.SealedHeirs[MessagePackBinary.ReadString(bytes, position, out _)];
            var arguments = new object[] { bytes, offset, formatterResolver, 0 };
            var error = (ScanError)DeserializeTypedMethod.MakeGenericMethod(type).Invoke(null, arguments);
            readSize = (int)arguments[3];
            return error;
        }

        private static int SerializeTyped<T>(ref byte[] bytes, int offset, ScanError value, IFormatterResolver formatterResolver) =>
            formatterResolver.GetFormatterWithVerify<T>().Serialize(ref bytes, offset, (T)(object)value, formatterResolver);

        private static ScanError DeserializeTyped<T>(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize) =>
            (ScanError)(object)formatterResolver.GetFormatterWithVerify<T>().Deserialize(bytes, offset, formatterResolver, out readSize);
    }
}
