/*
 * Byte-backed levels numbered from Error = 0 to Trace = 4, so default(ErrorLevel) is Error.
 */
namespace Messages.DataContracts
{
    public enum ErrorLevel : byte
    {
        Error,
        Warn,
        Info,
        Debug,
        Trace
    }
}
